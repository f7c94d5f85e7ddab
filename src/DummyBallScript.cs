/*
 * Stops the dummy ball on its first contact with anything not tagged Ball, reports its velocity,
 * and parks it at x = 110.
 */
using UnityEngine;

public class DummyBallScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter2D (Collider2D colliderInfo)
	{
		if (!colliderInfo.transform.CompareTag ("Ball")) 
		{
			PlayerScript.instance.setDummyBallVelocity(rigidbody2D.velocity);
			gameObject.SetActive (false);
			rigidbody2D.velocity = Vector2.zero;
			transform.position = new Vector3 (110, 0, 0);
		}
	}
}
