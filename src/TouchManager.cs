using UnityEngine;

/// <summary>
/// On the match's main camera: reads the finger as ButtonScript does, through the mouse button and
/// position. A sideways swipe moves the player along its half by the distance swiped, never past its
/// limits; an up swipe makes it jump.
/// </summary>
public class TouchManager : MonoBehaviour {

	public bool isTouchAllowed;
	public bool isInstructionShowing;
	public bool isHelmetPowerActive;
	/// <summary>
	/// Shorter drags, in screen pixels, are taps, not swipes.
	/// </summary>
	public float minSwipeDistance = 20f;
	public float jumpSpeed = 22f;

	private float maxXLimit;
	private float maxXLimitWithHelmet;
	private Vector3 touchStart;
	private bool touchStarted;
	private bool swipeShownInInstruction;

	/// <summary>
	/// The right edge of the camera's view less the player's radius; OpponentScript mirrors it.
	/// </summary>
	public void setMaxXLimit(float radius)
	{
		maxXLimit = rightEdge() - radius;
		Constants.maxXLimit = maxXLimit;
	}

	public void setMaxXLimitWithHelmet(float radius)
	{
		maxXLimitWithHelmet = rightEdge() - radius;
	}

	float rightEdge()
	{
		return GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
	}

	void Update () {

		if(Input.GetMouseButtonDown(0))
		{
			touchStart = Input.mousePosition;
			touchStarted = true;
		}
		else if(Input.GetMouseButtonUp(0) && touchStarted)
		{
			touchStarted = false;
			if(isTouchAllowed && !GameManagerScript.instance.isPaused)
			{
				performSwipe(Input.mousePosition);
			}
		}
	}

	void performSwipe(Vector3 touchEnd)
	{
		float dx = touchEnd.x - touchStart.x;
		float dy = touchEnd.y - touchStart.y;
		if(Mathf.Abs(dx) < minSwipeDistance && Mathf.Abs(dy) < minSwipeDistance)
		{
			return;
		}

		Transform player = PlayerScript.instance.transform;
		if(Mathf.Abs(dx) >= Mathf.Abs(dy))
		{
			Camera cam = GetComponent<Camera>();
			float worldDx = cam.ScreenToWorldPoint(touchEnd).x - cam.ScreenToWorldPoint(touchStart).x;
			// The player stays on its half: from its radius off the net to its limit.
			float limit = isHelmetPowerActive ? maxXLimitWithHelmet : maxXLimit;
			Vector3 position = player.position;
			position.x = Mathf.Clamp(position.x + worldDx, rightEdge() - limit, limit);
			player.position = position;

			if(isInstructionShowing && !swipeShownInInstruction)
			{
				swipeShownInInstruction = true;
				GameManagerScript.instance.swipeDetected();
			}
		}
		else if(dy > 0)
		{
			Rigidbody2D body = player.rigidbody2D;
			body.velocity = new Vector2(body.velocity.x, jumpSpeed);

			if(isInstructionShowing && swipeShownInInstruction)
			{
				GameManagerScript.instance.jumpDetected();
			}
		}
	}
}
