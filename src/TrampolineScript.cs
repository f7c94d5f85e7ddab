using UnityEngine;

/// <summary>
/// On the player's trampoline. While it is up, the ground does not end the rally (BallScript), and a
/// ball landing on it is thrown back up; that takes it down again, so each activation serves once.
/// </summary>
public class TrampolineScript : MonoBehaviour {

	public static bool isTrampolineActive;

	public float bounceSpeed = 40f;

	void OnCollisionEnter2D(Collision2D coll)
	{
		if(isTrampolineActive && coll.transform.CompareTag("Ball"))
		{
			Rigidbody2D ballBody = coll.gameObject.rigidbody2D;
			ballBody.velocity = new Vector2(ballBody.velocity.x, bounceSpeed);
			PlayerScript.instance.deActivateTrampoline();
		}
	}
}
