using UnityEngine;

/// <summary>
/// The coins shop's script, on each Buy_Coins button: it asks the store for a product and adds its
/// coins only when the store answers paid.
/// </summary>
public class IAPComboUI : MonoBehaviour {

	public string[] productIds;
	public int[] coinAmounts;
	public tk2dTextMesh coinsText;
	public GameObject coinsShopPanel;

	public void requestForProduct(int index)
	{
		if(StoreBilling.Purchase(productIds[index]))
		{
			DataManagerScript.AddToCurrentCoin(coinAmounts[index]);
			coinsText.text = string.Empty + DataManagerScript.getCurrentCoin();
		}
	}

	public void refreshPanel()
	{
		coinsText.text = string.Empty + DataManagerScript.getCurrentCoin();
		coinsShopPanel.SetActive(false);
	}
}
