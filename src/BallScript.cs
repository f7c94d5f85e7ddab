/*
 * Runs the ball through each rally. initializeBall serves it from storedInitialPosition, mirrored
 * in x by positionIdentifier. OnCollisionEnter2D counts touches for each side and ends the rally
 * on a ground hit or a fourth touch. BallFallOnTheGround scores the rally, sets positionIdentifier
 * for the next serve, and chains deactivateBall and startCoroutineToInitializeBall to serve again
 * after 1.5 s. While the slow-down powerup is on, Update glides the ball along followPositionList,
 * with gravity off, by lerping toward targetPosition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BallScript : MonoBehaviour {

	public GameObject playerWall;
	public GameObject opponentWall;
	public GameObject coinObject;
	public GameObject dummyBall;
	public CircleCollider2D playerBase;
	public CircleCollider2D opponeneBase;
	public OpponentScript opponentScriptRef;
	public tk2dTextMesh playerText;
	public tk2dTextMesh opponentText;
	public bool isCollisionAllowed;
	public bool isHittedByPlayer;
	public bool isAllowedToCollectCoin;
	public bool isProjectilePowerupActive;
	public tk2dTextMesh scoredInfo;

	Vector3 initialPosition;
	Vector3 storedInitialPosition; 
	int positionIdentifier = 1;
	bool isBallFallen;
	bool isSlowDownPowerupActive;
	bool slowDownBallAllowed;
	int touchCounter;
	int followPositionIndex;
	Vector3 targetPosition = Vector3.zero;
	List<Vector3> followPositionList;
	Vector3 newTargetPosition;
	Vector3 positionToCompare;

	// Use this for initialization
	void Start ()
	{
		// Layer 8 is where a fallen ball goes, so from then on it stops colliding with
		// default-layer objects until initializeBall moves it back to layer 0.
		Physics2D.IgnoreLayerCollision(0,8);
		storedInitialPosition = transform.position;
		initialPosition = transform.position;
		// The ball stays frozen until initializeBall makes it dynamic.
		rigidbody2D.isKinematic = true;
		followPositionList = new List<Vector3> ();

		isCollisionAllowed = true;
	}

	void displayMessage(string stringToDisplay)
	{
		scoredInfo.text = stringToDisplay;
	}
	
	public void initializeBall()
	{
		displayMessage (string.Empty);
		// The walls start as triggers so the served ball can pass through them. OnTriggerExit2D
		// turns them solid once the ball has left one.
		playerWall.collider2D.isTrigger = true;
		opponentWall.collider2D.isTrigger = true;
		gameObject.layer = 0;
		rigidbody2D.isKinematic = false;
		rigidbody2D.WakeUp ();
		isBallFallen = false;
		transform.GetComponent<SpriteRenderer> ().color = Color.white;
		GetComponent<SpriteRenderer> ().enabled = true;
		initialPosition = storedInitialPosition;
		// For example, a stored x of 20 with positionIdentifier -1 gives a serve from x = -20.
		initialPosition.x = initialPosition.x * positionIdentifier;
		transform.position = initialPosition;
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.angularVelocity = 0f;
		rigidbody2D.gravityScale = 1f;
		if (positionIdentifier > 0)
		{
			transform.eulerAngles = Vector3.zero;
			// Integer Random.Range excludes its maximum, so the x speed is 35 to 42 and the y
			// speed is 35 to 39.
			rigidbody2D.velocity = new Vector2 (-Random.Range(35,43), Random.Range(35,40));
			slowDownBallAllowed = false;
			if(isProjectilePowerupActive)
			{
				PlayerScript.instance.UpdateTrajectory();
			}
			opponentScriptRef.startFollowingBall();
		}
		else
		{
			transform.eulerAngles = Vector3.zero;
			rigidbody2D.velocity = new Vector2 (Random.Range(35,43), Random.Range(35,40));
			targetPosition = Vector3.zero;
			opponentScriptRef.UpdateTrajectory();
			if(isSlowDownPowerupActive)
			{
				slowDownBallAllowed = true;
			}
		}
		playerBase.isTrigger = false;
		opponeneBase.isTrigger = false;
		touchCounter = 0;
		playerText.text = opponentText.text = string.Empty;

		// This checks the placed position rather than the branch above, so the opponent follows
		// any serve that starts at positive x.
		if (transform.position.x > 0) 
		{
			opponentScriptRef.startFollowingBall();
		}

		// The coin sets instance only in its own Start, so it can still be null here.
		if(CoinScript.instance)
		{
			CoinScript.instance.initializeCoint ();
		}
		coinObject.SetActive (true);
		isHittedByPlayer = isAllowedToCollectCoin = false;
		opponentScriptRef.playSimpleAnimation();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!isSlowDownPowerupActive || isBallFallen)
		{
			return;
		}
		// The int cast truncates toward zero, so this holds while x is between -1 and 1. A dummy
		// ball beyond x = 100 is the parked one, so it is thrown at most once per crossing.
		if((int)transform.position.x == 0)
		{
			if(dummyBall.transform.position.x > 100 && slowDownBallAllowed)
			{
				throwDummyBall ();
			}
		}
		// Lerping by deltaTime covers a fraction of the remaining gap each frame, about 1/60 at 60
		// fps, so the ball slows as it nears each point.
		if(transform.position.x >= 0 && targetPosition != Vector3.zero && slowDownBallAllowed)
		{
			rigidbody2D.gravityScale = 0f;
			transform.position = Vector3.Lerp(transform.position,targetPosition,Time.deltaTime);
		}

		// Within 2 units of the target, the next path point is picked.
		if(Vector3.Distance(transform.position,targetPosition)<2f && slowDownBallAllowed)
		{
			setTargetPosition();
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		// This restores the gravity that Update switches off while following a path.
		rigidbody2D.gravityScale = 1f;
		if (isBallFallen) 
		{
			return;
		}
		// While the trampoline is active, touching the base does not end the rally.
		if (coll.gameObject.tag == "Base" && !TrampolineScript.isTrampolineActive) 
		{
			BallFallOnTheGround();
			SoundManager.instance.playGroundTouchSound();
		} 
		else if ((transform.position.x > 0 && coll.gameObject.tag.Equals ("Wall")) || coll.gameObject.tag.Equals ("TopCollider")) 
		{
			slowDownBallAllowed = false;
			opponentScriptRef.hideProjectile();
		} 
		else if (coll.gameObject.tag == "Player") 
		{
			slowDownBallAllowed = false;
			followPositionList.Clear();
			targetPosition = Vector3.zero;
			isCollisionAllowed = false;
			// The count is kept in playerText. touchCounter is reloaded from it only on repeat
			// touches, so the fourth touch in a row (text "3" parsed and incremented to 4) ends
			// the rally as a foul.
			if(playerText.text != string.Empty)
			{
				touchCounter = int.Parse(playerText.text);
				touchCounter++;
				playerText.text = string.Empty+touchCounter;
			}
			else
			{
				playerText.text = "1";
			}
			opponentText.text = string.Empty;
			opponentScriptRef.startFollowingBall();
			isHittedByPlayer = isAllowedToCollectCoin = true;
			if(touchCounter>=4)
			{
				playerText.text = string.Empty;
				BallFallOnTheGround();
				displayMessage("Foul");
			}
			PlayerScript.instance.hidePlayerProjectile();
			opponentScriptRef.hideProjectile();
			SoundManager.instance.playBallBounceSound();
		}
		else if (coll.gameObject.tag == "Opponent") 
		{
			isCollisionAllowed = false;
			if(opponentText.text != string.Empty)
			{
				touchCounter = int.Parse(opponentText.text);
				touchCounter++;
				opponentText.text = string.Empty+touchCounter;
			}
			else
			{
				opponentText.text = "1";
			}
			playerText.text = string.Empty;
			if(touchCounter>=4)
			{
				opponentText.text = string.Empty;
				BallFallOnTheGround();
			}
			isAllowedToCollectCoin = false;
			PlayerScript.instance.hidePlayerProjectile();
			opponentScriptRef.hideProjectile();
			SoundManager.instance.playBallBounceSound();
		}
		else if (coll.transform.CompareTag ("Net")) 
		{
			if(transform.position.x > 0)
			{
				// If the net already shows this state, turning the object off and on restarts its
				// Animator so the same animation plays again.
				if(coll.gameObject.GetComponent<Animator>().GetInteger("AnimationState") == 1)
				{
					coll.gameObject.GetComponent<Animator>().gameObject.SetActive(false);
					coll.gameObject.GetComponent<Animator>().gameObject.SetActive(true);
				}
				coll.gameObject.GetComponent<Animator>().SetInteger("AnimationState",1);
			}
			else
			{
				if(coll.gameObject.GetComponent<Animator>().GetInteger("AnimationState") == 2)
				{
					coll.gameObject.GetComponent<Animator>().gameObject.SetActive(false);
					coll.gameObject.GetComponent<Animator>().gameObject.SetActive(true);
				}
				coll.gameObject.GetComponent<Animator>().SetInteger("AnimationState",2);
				opponentScriptRef.followBall = true;
			}
		}
	}

	void BallFallOnTheGround()
	{
		gameObject.layer = 8;
		rigidbody2D.velocity = Vector2.zero;
		opponentScriptRef.hideProjectile ();
		isBallFallen = true;
		coinObject.SetActive (false);
		transform.GetComponent<SpriteRenderer> ().color = Color.red;
		// Any z shift here is undone because initializeBall rebuilds the position from
		// storedInitialPosition.
		transform.position -= new Vector3 (0, 0, 5);
		Debug.Log ("stop following ball called from ball fall on the ground");
		opponentScriptRef.stopFollowingBall ();
		// The side the ball lands on decides who scores and the sign of the next serve.
		if (transform.position.x > 0)
		{
			positionIdentifier = 1;
			displayMessage(GameManagerScript.instance.getOpponentName()+" Scored");
			GameManagerScript.instance.addOpponentScore();
			PlayerScript.instance.playGoalMissAnimation();
			SoundManager.instance.playGoalMissSound();
		}
		else
		{
			positionIdentifier = -1;
			displayMessage(GameManagerScript.instance.getPlayerName()+" Scored");
			GameManagerScript.instance.addPlayerScore();
			opponentScriptRef.playGoalMissAnimation();
			SoundManager.instance.playGoalSound();
		}
		StartCoroutine (deactivateBall ());
		PlayerScript.instance.hidePlayerProjectile ();
		opponentScriptRef.hideProjectile();
	}

	IEnumerator deactivateBall ()
	{
		yield return new WaitForSeconds (0.5f);
		rigidbody2D.isKinematic = true;
		GetComponent<SpriteRenderer> ().enabled = false;
		StartCoroutine (startCoroutineToInitializeBall ());
	}

	IEnumerator startCoroutineToInitializeBall ()
	{
		yield return new WaitForSeconds (1f);
		initializeBall ();
	}

	/// <summary>
	/// Once the ball has left a wall after the serve, both walls become solid.
	/// </summary>
	void OnTriggerExit2D(Collider2D other)
	{
		if(other.transform.CompareTag("Wall") && !isBallFallen)
		{
			playerWall.GetComponent<BoxCollider2D>().isTrigger = false;
			opponentWall.GetComponent<BoxCollider2D>().isTrigger = false;
		}
	}

	public void setSlowPowerUpActiveValue(bool value)
	{
		isSlowDownPowerupActive = value;
		if (!value) {
			rigidbody2D.gravityScale = 1f;
		}
	}

	/// <summary>
	/// The caller's list object is used directly, not copied.
	/// </summary>
	public void setFollowPathPositions(List<Vector3> positionList)
	{
		followPositionList = positionList;
		followPositionIndex = 0;
		isSlowDownPowerupActive = slowDownBallAllowed = true;
		setTargetPosition ();
	}

	/// <summary>
	/// Points within 1 unit of the previous target are skipped. Tracing [A,B] where A is near the
	/// old target: checkForTargetPosition takes A, moves to index 1, and sets B as the target. Then
	/// the index advances to 2 past B.
	/// </summary>
	void setTargetPosition ()
	{
		if (followPositionIndex < followPositionList.Count)
		{
			positionToCompare = targetPosition;
			checkForTargetPosition ();
			targetPosition.z = transform.position.z;
			followPositionIndex++;
		}
	}

	void checkForTargetPosition ()
	{
		newTargetPosition = followPositionList [followPositionIndex];
		newTargetPosition.z = targetPosition.z;
		// positionToCompare keeps the old target throughout the recursion, so each point is
		// measured against it.
		if (Vector3.Distance (positionToCompare, newTargetPosition) < 1f) {
			Debug.Log ("Diffrenece = "+Vector3.Distance(positionToCompare,newTargetPosition));
			targetPosition = newTargetPosition;
			followPositionIndex++;
			if (followPositionIndex < followPositionList.Count) {
				checkForTargetPosition ();
			}
		} 
		else 
		{
			targetPosition = newTargetPosition;
			Debug.Log("make rigidbody velocity = 0");
			// When a far point becomes the target on the positive side, the ball's velocity is
			// dropped so only the lerp moves it.
			if(transform.position.x>0)
			{
				rigidbody2D.velocity = Vector2.zero;
			}
		}
	}

	public void setSlowDownPowerUpValue(bool value)
	{
		isSlowDownPowerupActive = value;
		if (!value) 
		{
			targetPosition = Vector3.zero;
		}
	}

	public void activateSlowDownPowerupIfRequire ()
	{
		List<Vector3> tempPositonList = opponentScriptRef.getProjectilePositions();
		followPositionList.Clear ();
		foreach (Vector3 position in tempPositonList) 
		{
			// Only opponent projectile points ahead of the ball and at positive x are kept.
			if(position.x>transform.position.x && position.x>0)
			{
				followPositionList.Add (position);
			}
		}
		followPositionIndex = 0;
		setTargetPosition ();
		isSlowDownPowerupActive = slowDownBallAllowed = true;
		throwDummyBall ();
	}

	void throwDummyBall ()
	{
		// The dummy ball copies the ball's current position and velocity.
		dummyBall.transform.position = transform.position;
		dummyBall.rigidbody2D.velocity = Vector2.zero;
		dummyBall.SetActive (true);
		dummyBall.rigidbody2D.velocity = rigidbody2D.velocity;
	}
}
