/*
 * Runs the computer opponent on the negative-x side of the court. Update slides it toward the
 * ball's x while followBall is set, and the collision callbacks rewrite the ball's velocity and
 * trigger jumps. UpdateTrajectory simulates the ball's flight in 40 steps, moves the 40 pooled
 * markers made in Start, and uses the predicted landing point to turn followBall on or off. A
 * difficulty derived in Start scales chase speed and the chances of jumps and extra force, while
 * PlayerScript drives the powerup setters and startFollowingBall.
 */
using UnityEngine;
using System.Collections.Generic;

public class OpponentScript : MonoBehaviour {

	public GameObject		circlePrefeb;
	public GameObject 		circleParent;

	public Transform 		ball;
	public Transform 		player;
	public Transform 		net;
	public BoxCollider2D 	opponentWall;
	public tk2dTextMesh 	counterText;
	
	public int 				forcemultiplier;
	public int 				playerForceMultiplier;
	public bool				IsSlowDownPowerUpActive;

	private Vector3 		ballPosition;
	private Vector3 		tempPosition;

	private Vector2			velocitystore;
	private Vector2			initialVelocity;
	private Vector2 		initialPosition;
	private Vector2			Vgravity;
	private Vector2 		velocity;
	private Vector2			gravity;
	private Vector2 		position;
	private int 			numSteps;

	private List<GameObject>circles;
	private bool			drawProjectile;
	private bool			oilPoweupActive;

	private Animator 		opponentAnimator;

	public List<Vector3>	projectilePositions;
	private float 			timeDelta;

	private int 			randomNumber;
	private int 			currentMatch;
	private int 			currentPlayerIndex;
	private bool 			drawNextCiercle;
	private int 			difficultyLevel;

	
	public bool followBall = true; 
	private int speed = 35;  
	
	private Vector3 	GroundTouchPoint = Vector3.zero;
	private float		minXLimit = -37;
	void Start () 
	{
		setMinXLimit();
		currentMatch = Constants.matchPlayed;
		currentPlayerIndex = DataManagerScript.getCurrentPlayerIndex();
		setDifficultyLevel();
		circles = new List<GameObject>();
		opponentAnimator = GetComponent<Animator>();

		// One pooled marker per simulation step in UpdateTrajectory, so Start must run before a
		// trajectory is drawn.
		for(int i =0; i < 40; i++){
			circles.Add((GameObject) Instantiate(circlePrefeb));
			circles[i].transform.parent = circleParent.transform;
		}

		projectilePositions = new List<Vector3>();
	}

	void setMinXLimit(){
		minXLimit = -(Constants.maxXLimit - GetComponent<CircleCollider2D>().radius/2);
	}
	
	void Update () 
	{
		if(GameManagerScript.instance.isPaused){
			return;
		}

		if( !ball){
			return;
		}

		// Chases only while the ball is at x <= 0; otherwise Update leaves the opponent's velocity
		// untouched.
		if((ball.transform.position.x > 0) || !followBall) { return; 	}


		ballPosition =  ball.transform.position; 

		if((int)ballPosition.x > -6){
			ballPosition.x = -6;
		}

		if(ballPosition.x < minXLimit){
			ballPosition.x = minXLimit;
		}

		// Integer parts are compared, so the opponent halts once it is in the same whole unit as
		// the target: at -10.7 with a target of -10.2, both truncate to -10.
		if(((int)transform.position.x != (int)ballPosition.x) && !opponentWall.isTrigger)
		{
			if(transform.position.x - ballPosition.x > 0)
			{
				playerForceMultiplier = -1;
			}
			else
			{
				playerForceMultiplier = 1;
			}

			if(oilPoweupActive){
				opponentAnimator.speed = 2f;
				if(difficultyLevel < 5){
					rigidbody2D.velocity =  (new Vector2(10*playerForceMultiplier , rigidbody2D.velocity.y));
				}else{
					rigidbody2D.velocity =  (new Vector2(15*playerForceMultiplier , rigidbody2D.velocity.y));
				}

			}else{
				opponentAnimator.speed = 1f;
				rigidbody2D.velocity =  (new Vector2( speed*playerForceMultiplier , rigidbody2D.velocity.y));
			}

			opponentAnimator.SetInteger("AnimationState",1);
			
		}
		else
		{
			rigidbody2D.velocity = Vector2.zero;
		}
	}
	
	public void collidedWithWall()
	{
		ball.GetComponent<BallScript>().isCollisionAllowed = true;
		UpdateTrajectory();
	}
	
	void OnCollisionEnter2D(Collision2D collidingObject){
		
		if(collidingObject.transform.CompareTag("Ball"))
		{
			velocitystore = collidingObject.gameObject.rigidbody2D.velocity;

			// A vertical offset above 5 means the ball came down on top of the opponent; its x
			// speed is forced positive, back toward the player's side.
			if(Mathf.Abs(transform.position.y - collidingObject.transform.position.y) > 5){

				if(velocitystore.x < 0){
					velocitystore.x = velocitystore.x * -1;
				}

				// Jumps for certain when the ball is slow sideways while the counter reads above
				// 1, or when the opponent is right of x = -4; an empty counter skips the parse.
				if((velocitystore.x < 5 && counterText.text != string.Empty && int.Parse(counterText.text) > 1) || transform.position.x > -4){
					performJump();
				}else{
					performJumpIfRequire();
				}
			}
			
			collidingObject.gameObject.GetComponent<BallScript>().isCollisionAllowed = true;
			

				
		}
		
	}

	void performJump(){
		Vector2 tempVelocity =rigidbody2D.velocity;
		tempVelocity.y = 22;
		rigidbody2D.velocity = tempVelocity;

		opponentAnimator.SetInteger("AnimationState",2);
	}

	/// <summary>
	/// Unity's integer Random.Range excludes its upper bound, so the jump chance is none below
	/// difficulty 5, then 1 in 9, then 1 in 6, then 1 in 4.
	/// </summary>
	void performJumpIfRequire(){
		if(difficultyLevel < 5){
			return;
		}

		if(difficultyLevel < 7){
			if(Random.Range(1,10) == 2){
				performJump();
			}
		}

		else if(difficultyLevel < 9){
			if(Random.Range(1,7) == 2){
				performJump();
			}
		}

		else{
			if(Random.Range(1,5) == 2){
				performJump();
			}
		}
	}
	
	void OnCollisionExit2D(Collision2D collidingObject){
		
		if (collidingObject.gameObject!=null && collidingObject.transform.CompareTag ("Ball")) 
		{

			// Side contact only makes the stored y point up, with at least 8–13; velocitystore is
			// written back to the ball only after top contact.
			if(Mathf.Abs(transform.position.y - collidingObject.transform.position.y) < 5)
			{
				velocitystore.y = Mathf.Abs(velocitystore.y);

				if(velocitystore.y < 5){
					velocitystore.y = Random.Range(8,14);
				}
			}
			else
			{
				// Caps fast returns: an x above 30 becomes 30–39 and a y above 40 becomes 33–41.
				if((int)velocitystore.x > 30){
					velocitystore.x = Random.Range(30,40);
				}

				if((int)velocitystore.y > 40){
					velocitystore.y = Random.Range(33,42);
				}

				if( velocitystore.x > 20 && velocitystore.y > 20){
					addExtraForceIfRequire();
					
				}
				
				collidingObject.gameObject.rigidbody2D.velocity = velocitystore;
			}


			rigidbody2D.velocity = Vector2.zero;
			ball.transform.localEulerAngles = Vector3.zero;
			UpdateTrajectory();
		}
	}

	/// <summary>
	/// Scales both components by 1.5, so (30, 40) becomes (45, 60). The chance is 1 in 9 at
	/// difficulty 5–6, 1 in 4 at 7–9 and 1 in 2 from 10.
	/// </summary>
	void addExtraForceIfRequire(){
		if(difficultyLevel < 5){
			return;
		}

		if(difficultyLevel < 7){
			if(Random.Range(1,10) == 2){
				velocitystore.x = velocitystore.x * 1.5f;
				velocitystore.y = velocitystore.y * 1.5f;
			}
		}else if(difficultyLevel < 10){
			if(Random.Range(1,5) == 2){
				velocitystore.x = velocitystore.x * 1.5f;
				velocitystore.y = velocitystore.y * 1.5f;
			}
		}else if(difficultyLevel >= 10){
			if(Random.Range(1,3) == 2){
				velocitystore.x = velocitystore.x * 1.5f;
				velocitystore.y = velocitystore.y * 1.5f;
			}
		}
	}
	
	public void startFollowingBall(){

		Debug.Log("start following ball");
		// Ignores balls not last hit by the player. Speed is drawn per difficulty, for example
		// 30–34 at level 3, and stays unchanged below level 1.
		if(ball.GetComponent<BallScript>().isHittedByPlayer)
		{
			if(difficultyLevel == 1){
				speed = Random.Range(20,25);
			}else if(difficultyLevel == 2){
				speed = Random.Range(25,30); 
			}else if(difficultyLevel == 3){
				speed = Random.Range(30,35); 
			}else if(difficultyLevel == 4){
				speed = Random.Range(35,40); 
			}else if(difficultyLevel >= 5){
				speed = Random.Range(40,45); 
			}
			
			
			followBall = true;
		}
	}

	/// <summary>
	/// Half the player index rounded down, plus 1 in the first two matches and plus 2 afterwards;
	/// index 5 gives 3 in match 1 and 4 in match 3.
	/// </summary>
	public void setDifficultyLevel(){
		if( currentMatch <= 2){
			difficultyLevel = currentPlayerIndex/2 + 1;
		}else if(currentMatch <= 4){
			difficultyLevel = currentPlayerIndex/2 + 2;
		}else{
			difficultyLevel = currentPlayerIndex/2 + 2;
		}
	}

	public void playGoalMissAnimation(){
		opponentAnimator.SetInteger("AnimationState",3);
	}

	public void stopFollowingBall()
	{
		followBall = false;

		playSimpleAnimation();
		rigidbody2D.velocity = Vector2.zero;
	}

	public void playSimpleAnimation(){
		opponentAnimator.SetInteger("AnimationState",0);
	}

	
	public void setSpeedSlow()
	{
		speed = 10;
	}

	public void setDrawProjectile(bool value){
		drawProjectile = value;
	}

	public void setOilPowerUp(bool value){
		oilPoweupActive  = value;
	}
	
	public void UpdateTrajectory()
	{
		Vector2 initialVelocity =  ball.rigidbody2D.velocity;
		Vector2 initialPosition = ball.transform.position;
		int numSteps = 40;

		// Each step covers about 4 units at launch speed: velocity (30, 40) has magnitude 50, so
		// steps are 0.08 s and 40 steps span 3.2 s. A ball at rest gives positive infinity and
		// skips the simulation.
		float timeDelta = 4.0f / initialVelocity.magnitude; 


		Vector3 gravity = Physics2D.gravity;
		Vector3 position = initialPosition;
		position.z = 0.0f;
		Vector3 velocity = initialVelocity;

		int circleCount = 0;
		projectilePositions.Clear();

		drawNextCiercle = true; 

		if(timeDelta != float.PositiveInfinity){
			for (var i = 0; i < numSteps; circleCount++,i++)
			{
				position += velocity * timeDelta + 0.5f * gravity * timeDelta * timeDelta;
				velocity += gravity * timeDelta;
				
				
				circles[circleCount].transform.position = position;


				// Points over the player's side and above y = -30 form the path handed to the ball
				// when the slow-down powerup is active.
				if(position.x > 0 && position.y > -30){
					projectilePositions.Add(position);
				}

				// Markers show only within x <= 44 and -18.5 <= y <= 23; after the first point
				// outside, all later markers stay hidden.
				if(drawNextCiercle && position.x <= 44 && !(position.y < -18.5 || position.y > 23)){
						circles[circleCount].SetActive(true);
				}else{
					drawNextCiercle = false;
					circles[circleCount].SetActive(false);
				}


				// Points within 2 units of the ground line y = -18.5 count as landing. Left of x =
				// -3 the chase continues; otherwise it stops, unless the opponent is left of -13
				// and the ball is under 15 in either component.
				if (Mathf.Abs(position.y + 18.5f) < 2f) 
				{
					GroundTouchPoint = position;

					if((GroundTouchPoint.x < -3) )
					{
						
						followBall = true;
						
					}else{

						if(transform.position.x < -13 && (ball.rigidbody2D.velocity.x < 15 || ball.rigidbody2D.velocity.y < 15)){
							followBall = true;
							continue;
						}

						stopFollowingBall();
					}
				}
					
			}

			if(drawProjectile){
				circleParent.SetActive(true);
			}

			if(IsSlowDownPowerUpActive){
				ball.GetComponent<BallScript>().setFollowPathPositions(projectilePositions);
			}


		}
		
	}

	public void hideProjectile(){
		circleParent.SetActive(false);
	}

	public void setSlowPowerup(bool value){
		IsSlowDownPowerUpActive = value;
	}

	public List<Vector3> getProjectilePositions(){
		return projectilePositions;
	}

}
