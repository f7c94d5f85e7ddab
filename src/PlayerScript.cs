/*
 * Handles the player's collisions with the ball, the net and a dummy ball, and owns the timed
 * powerups. On contact it stores the ball's velocity; on separation it rewrites that velocity to
 * send the ball toward the opponent's side within set bounds, then calls
 * OpponentScript.startFollowingBall. Each powerup sets flags here, on the opponent or on the ball,
 * and starts a coroutine that resets them after 10 or 30 seconds. Start sets the static instance
 * and pools the 40 markers used by UpdateTrajectory.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerScript : MonoBehaviour 
{
	public GameObject 		circlePrefeb;
	public GameObject 		circleParent;
	public GameObject		helmet;
	public static PlayerScript instance;
	public GameObject 		trampolineObject;
	public GameObject 		ball;
	public int forcemultiplier;
	public int playerForceMultiplier;


	private Vector2 		velocitystore = Vector2.zero;

	// This is hack for OpponentScript Vx and Vy is like  (10,20) and  when we strike the player's ball, scrip immediately  changes ball velocity to e.g (30,40). 
	// So when player hitted the ball, the dummy ball will act as a support ball.
	// Because when we strike the player ball, on the same time the dummy ball will also strike it and change its velocity to (10,20) and  Opponent Script will uphold it.

	private Vector2			dummyBallVelocityStore = Vector2.zero;
	
	private Vector3 		touchedPosition;
	private Vector3 		movingPosition;
	private Vector3 		tempPosition;
	private Vector3 		velocity;
	private GameObject		joystick;
	private bool			projectilePowerupActive;

	private List<GameObject>circles;
	public OpponentScript 	opponentScriptRef;
	private GameObject		oilBucketPowerupObject;
	private bool 			drawNextCiercle = true;
	
	void Start () 
	{

		// TouchManager gets the plain radius and the radius plus 1.5, matching the enlargement
		// applied while the helmet powerup runs.
		Camera.main.GetComponent<TouchManager>().setMaxXLimit(GetComponent<CircleCollider2D>().radius);
		Camera.main.GetComponent<TouchManager>().setMaxXLimitWithHelmet(GetComponent<CircleCollider2D>().radius + 1.5f);
		instance = this;

		circles = new List<GameObject>();

		for(int i =0; i < 40; i++){
			circles.Add((GameObject) Instantiate(circlePrefeb));
			circles[i].transform.parent = circleParent.transform;
		}

		helmet.SetActive(false);
	}
	
	
	void OnCollisionEnter2D(Collision2D collidingObject)
	{
		
		if(collidingObject.transform.CompareTag("Ball"))
		{			
			// Restores normal gravity on the ball at every player contact.
			collidingObject.gameObject.rigidbody2D.gravityScale = 1;
			velocitystore = collidingObject.gameObject.rigidbody2D.velocity;

			if(projectilePowerupActive){
				opponentScriptRef.hideProjectile();
			}else{

				//projectile power is off
				if(dummyBallVelocityStore != Vector2.zero){

					velocitystore = dummyBallVelocityStore;
					dummyBallVelocityStore = Vector2.zero;
				}
				
			}
			

		}else if(collidingObject.transform.CompareTag("Net") || collidingObject.transform.CompareTag("Net_Stand") ){
			rigidbody2D.velocity = Vector2.zero;
		}else if(collidingObject.transform.CompareTag("DummyBall")){

			dummyBallVelocityStore = collidingObject.gameObject.rigidbody2D.velocity;
			collidingObject.gameObject.SetActive(false);
			collidingObject.gameObject.rigidbody2D.velocity = Vector2.zero;
			collidingObject.transform.position = new Vector3(110f,0,0);
		}
	}
	
	void OnCollisionExit2D(Collision2D collidingObject)
	{
		if(collidingObject.transform.CompareTag("Ball"))
		{
			// Side contact makes the stored y point up, with at least 8–13; top contact forces x
			// negative, toward the opponent.
			if(Mathf.Abs(transform.position.y - collidingObject.transform.position.y) < 5)
			{
				velocitystore.y = Mathf.Abs(velocitystore.y);
				
				if(velocitystore.y < 5){
					velocitystore.y = Random.Range(8,14);
				}

			}else if(velocitystore.x > 0){
				velocitystore.x = velocitystore.x * -1;
			}

			// Minimum return: an x slower than 20 toward the opponent is redrawn at random, and a
			// y under 15 becomes 20–24.
			if(velocitystore.x > -20){
				velocitystore.x = Random.Range(-20,-30);
			}

			if(velocitystore.y < 15){
				velocitystore.y = Random.Range(20,25);
			}
			
			collidingObject.gameObject.rigidbody2D.velocity = velocitystore;

			// A player moving upward faster than 5 adds a random push up and toward the opponent.
			if(rigidbody2D.velocity.y > 5){
				collidingObject.gameObject.rigidbody2D.AddForce(new Vector2(-Random.Range(100,200),(Random.Range(40,51))));
			}

			// Caps: an x beyond -60 becomes -45 to -59, and a y above 55 becomes 47–54.
			if(collidingObject.gameObject.rigidbody2D.velocity.x < -60){
				collidingObject.gameObject.rigidbody2D.velocity = new Vector2(-Random.Range(45,60),collidingObject.gameObject.rigidbody2D.velocity.y);
			}

			if(collidingObject.gameObject.rigidbody2D.velocity.y > 55){
				collidingObject.gameObject.rigidbody2D.velocity = new Vector2(collidingObject.gameObject.rigidbody2D.velocity.x,Random.Range(47,55));
			}
			
			collidingObject.gameObject.GetComponent<BallScript>().isCollisionAllowed = true; 
			// Hands the ball to the opponent and clears the ball's slow-down on every player hit.
			opponentScriptRef.startFollowingBall();
			collidingObject.gameObject.GetComponent<BallScript>().setSlowDownPowerUpValue(false);


			if(projectilePowerupActive ){
				UpdateTrajectory();
			}
			
		}
		
	}
	
	public void UpdateTrajectory()
	{
		Vector2 initialVelocity =  ball.rigidbody2D.velocity;
		Vector2 initialPosition = ball.transform.position;
		int numSteps = 40;

		float timeDelta = 4.0f / initialVelocity.magnitude; 
		
		
		Vector3 gravity = Physics2D.gravity;
		Vector3 position = initialPosition;
		position.z = 0.0f;
		Vector3 velocity = initialVelocity;

		int circleCount = 0;

		drawNextCiercle = true; 
		// Mirrors the opponent's prediction but keeps markers within x >= -44, records no path and
		// always shows the marker parent.
		if(timeDelta != float.PositiveInfinity){
			for (var i = 0; i < numSteps; i++)
			{
				position += velocity * timeDelta + 0.5f * gravity * timeDelta * timeDelta;
				velocity += gravity * timeDelta;
				
				
				circles[circleCount].transform.position = position;
				 
				if(drawNextCiercle && position.x >= -44 && !(position.y < -18.5 || position.y > 23)){
						circles[circleCount].SetActive(true);
				}else{
					circles[circleCount].SetActive(false);
					drawNextCiercle = false;
				}
				circleCount++;
			
				
			}
			circleParent.SetActive(true);

			
			
		}
		
	}

	public void playGoalMissAnimation(){
		GetComponent<Animator>().SetInteger("AnimationState",3);
	}

	public void hidePlayerProjectile(){
		circleParent.SetActive(false);
	}

	public void activateHelmetPowerup(){
		helmet.SetActive(true);
		Camera.main.GetComponent<TouchManager>().isHelmetPowerActive = true;
		// Each call adds 1.5 to the radius and starts its own 10-second coroutine that removes it,
		// so overlapping activations stack and unwind separately.
		GetComponent<CircleCollider2D>().radius += 1.5f;
		StartCoroutine(coroutineForPowerupHelmet());
	}

	private IEnumerator coroutineForPowerupHelmet(){
		yield return new WaitForSeconds(10);
		
		Camera.main.GetComponent<TouchManager>().isHelmetPowerActive = false;
		helmet.SetActive(false);
		GetComponent<CircleCollider2D>().radius -= 1.5f;
	}

	public void activateTrampolinePowerup(){
		TrampolineScript.isTrampolineActive = true;
		trampolineObject.GetComponent<Animator>().SetInteger("AnimationState",1);
	}

	public void setDummyBallVelocity(Vector2 dummyBallVelocity){
		dummyBallVelocityStore = dummyBallVelocity;
	}

	public void deActivateTrampoline(){
		TrampolineScript.isTrampolineActive = false;
		trampolineObject.GetComponent<Animator>().SetInteger("AnimationState",2);
	}

	public void activateProjectilePowerUp(){

		projectilePowerupActive = true;
		opponentScriptRef.setDrawProjectile(true);
		ball.GetComponent<BallScript>().isProjectilePowerupActive = true;
		StartCoroutine(coroutineForPowerupProjectile());
	}



	/// <summary>
	/// Projectile display lasts 10 seconds; the ball check skips the reset on the ball if the ball
	/// is gone.
	/// </summary>
	private IEnumerator coroutineForPowerupProjectile(){
		yield return new WaitForSeconds(10);
		projectilePowerupActive = false;
		opponentScriptRef.setDrawProjectile(false);
		if(ball){
			ball.GetComponent<BallScript>().isProjectilePowerupActive = false;
		}
	}

	/// <summary>
	/// The given object is deactivated when the 30-second coroutine ends, together with the
	/// opponent's oil mode.
	/// </summary>
	public void activateOilBucketPowerup(GameObject objectToDeactivate){
		oilBucketPowerupObject = objectToDeactivate;
		opponentScriptRef.setOilPowerUp(true);
		
		StartCoroutine(coroutineForPowerupOilBucket());
	}

	private IEnumerator coroutineForPowerupOilBucket(){
		yield return new WaitForSeconds(30);
		oilBucketPowerupObject.SetActive(false);
		opponentScriptRef.setOilPowerUp(false);
	}

	/// <summary>
	/// Slow-down lasts 30 seconds, but a player hit clears it on the ball earlier through
	/// OnCollisionExit2D.
	/// </summary>
	public void activateSlowDownBallPowerup(){

		opponentScriptRef.setSlowPowerup(true);
		ball.GetComponent<BallScript>().activateSlowDownPowerupIfRequire();
		StartCoroutine(coroutineForSlowDownBall());
	}

	private IEnumerator coroutineForSlowDownBall(){
		yield return new WaitForSeconds(30);
		opponentScriptRef.setSlowPowerup(false);
		ball.GetComponent<BallScript>().setSlowDownPowerUpValue(false);
	}
}
