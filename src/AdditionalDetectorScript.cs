using UnityEngine;

public class AdditionalDetectorScript : MonoBehaviour {

	public OpponentScript opponentScriptRef;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Fires only when the ball leaves this trigger moving left (negative x), so the opponent
	/// starts chasing only on balls travelling toward its side.
	/// </summary>
	void OnTriggerExit2D(Collider2D other)
	{
		if(other.transform.name.Equals("Ball"))
		{
			if(other.rigidbody2D.velocity.x<0)
			{
				opponentScriptRef.startFollowingBall();
			}
		}
	}
}
