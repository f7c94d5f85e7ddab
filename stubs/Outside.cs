// Stand-ins for the outside code that can't be had here: 2D Toolkit's text mesh, the Chartboost
// and Mobilecore ad SDKs (they print what they would show), and the store's billing call.
using UnityEngine;

/// <summary>2D Toolkit's text mesh, reduced to its text (empty at first).</summary>
public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;
}

/// <summary>The store's billing: it answers unpaid; only a test's own call sets <see cref="answersPaid"/>.</summary>
public static class StoreBilling
{
	public static bool answersPaid;

	/// <summary>Asks the store to buy the product; true when the store says it was paid for.</summary>
	public static bool Purchase(string productId)
	{
		Engine.Log("store: purchase " + productId + (answersPaid ? ", paid" : ", unpaid"));
		return answersPaid;
	}
}

namespace ChartboostSDK
{
	public enum CBLocation { Default }

	public static class Chartboost
	{
		public static void cacheInterstitial(CBLocation location) { Engine.Log("ad: interstitial cached (" + location + ")"); }

		public static void showInterstitial(CBLocation location) { Engine.Log("ad: interstitial shown (" + location + ")"); }
	}
}

namespace UnityAndroid
{
	public class MobilecoreAndroid
	{
		public MobilecoreAndroid(GameObject owner) { }

		public void ShowOfferwall() { Engine.Log("ad: offerwall shown"); }
	}
}
