/*
 * Places a coin at a random spot each time it is enabled or reset, and awards 5 coins when a ball
 * is allowed to collect it.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {

	public static CoinScript instance;

	public Animator animatorRef;
	// Use this for initialization
	void Start () {
		instance = this;
	}

	void OnEnable ()
	{
		initializeCoint ();
	}

	public void initializeCoint()
	{
		// Integer ranges exclude the max: x runs from -10 to 9 and y from 0 to 4.
		transform.position = new Vector3 (Random.Range (-10, 10), Random.Range (0, 5), transform.position.z);
		GetComponent<CircleCollider2D>().enabled = true;
		// Toggling the Animator restarts its animation.
		animatorRef.enabled = false;
		animatorRef.enabled = true;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other == null) 
		{
			return;
		}
		if (other.gameObject.CompareTag ("Ball") && other.gameObject.GetComponent<BallScript> ().isAllowedToCollectCoin) 
		{
			animatorRef.SetInteger("AnimationState",1);
			GameManagerScript.instance.addCoins(5);
			Constants.currentTournamentCoins += 5;
			// The collider is disabled so one pass collects only once.
			GetComponent<CircleCollider2D>().enabled = false; 
			SoundManager.instance.playCoinCollectSound();
		}
	}
}
