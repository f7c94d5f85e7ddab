/*
 * Runs one half of a head-football match scene. Start sets the flags, animators and background,
 * then either waits through a three-second get-ready or shows a swipe and jump tutorial, advanced
 * by swipeDetected and jumpDetected. After that, initializeGame launches the ball and a one-second
 * countdown coroutine. Goals arrive through addPlayerScore and addOpponentScore; at zero the clock
 * either sends a drawn second half into extra time or calls setTimeOver. Static Constants fields
 * carry scores, background and the half-time flag across reloads of scene 0, so OnEnable and Start
 * can resume the second half. Closing the pause and exit popups goes through PopupScript, while
 * the perform…Task methods do the actual hiding.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;

public class GameManagerScript : MonoBehaviour {

    /// <summary>
    /// Assigned only in OnEnable when still null, so the first instance to be enabled keeps it.
    /// </summary>
    public static GameManagerScript instance; 
	public Sprite[] bgs;
	public GameObject ball;
	/// <summary>
	/// Seconds left in the current half, set to 45 in Start and lowered by one on each displayTime
	/// run.
	/// </summary>
	private int counter;
	private int seconds;
	private int minutes;
	public GameObject player;
	public GameObject opponent;
	public tk2dTextMesh timerText;
	public tk2dTextMesh playerGoalsLabel;
	public tk2dTextMesh opponentGoalsLabel;
	public tk2dTextMesh currentCoinDigit;
	private int playerGoals;
	private int opponentGoals;
    /// <summary>
    /// Once true, the next goal by either side ends the match through setTimeOver.
    /// </summary>
    public bool playingInExtraTime;
    public bool isPaused;

	public GameObject pausePanel;

	public GameObject confirmationPanel;

	public GameObject getReady;

	public GameObject halfTime;

    public GameObject fullTime;

	public GameObject backGround;

    public GameObject extraTime;

    public GameObject swipeObject;
    public GameObject jumpObject;
    public tk2dTextMesh instructionText;
    public bool instructionShowing;
	public int level;
    public GameObject instructionPanel;

    public BoxCollider2D gameStateCollider;

    public SpriteRenderer playerCountry;
    public SpriteRenderer opponentCountry;
	public Sprite[] countryFlags;

	public Animator[] playersAnimators;
    private UnityAndroid.MobilecoreAndroid mMobilecoreAndroid;

	// Use this for initialization
	void Start () {
        
        // When no network is reachable, mMobilecoreAndroid stays null, and setTimeOver checks for
        // that before showing the offerwall.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Chartboost.cacheInterstitial(CBLocation.Default);

            if (mMobilecoreAndroid == null)
            {
                mMobilecoreAndroid = new UnityAndroid.MobilecoreAndroid(gameObject);
            }
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Time.timeScale survives scene loads, so a pause left at 0 would otherwise freeze this
        // scene.
        Time.timeScale = 1;

        Camera.main.GetComponent<TouchManager>().isTouchAllowed = false;

		playerCountry.sprite = countryFlags[DataManagerScript.getCurrentPlayerIndex()];
		opponentCountry.sprite = countryFlags[Constants.opponentPlayerIndex];

		counter = 45;


		// In the first half the score is zeroed and a background is chosen and stored. In the
		// second half the stored background is reused, and the score was already restored by
		// OnEnable, which runs before Start.
		if(!Constants.isHalfTimeCompleted)
		{

			playerGoals = 0;
			opponentGoals = 0;

			playerGoalsLabel.text = "0";
			opponentGoalsLabel.text = "0";

			setBackground();
		}
		else
		{
			loadBackGround();	
		}

		// Animator controllers are copied from prefab animators that use the same index as
		// countryFlags.
		player.GetComponent<Animator> ().runtimeAnimatorController = playersAnimators [DataManagerScript.getCurrentPlayerIndex ()].GetComponent<Animator> ().runtimeAnimatorController;
		opponent.GetComponent<Animator> ().runtimeAnimatorController = playersAnimators [Constants.opponentPlayerIndex].GetComponent<Animator> ().runtimeAnimatorController;

		// Enabled during get-ready, half time, extra time and full time, and disabled only when
		// play starts.
		gameStateCollider.enabled = true;

        // The tutorial runs only until jumpDetected stores the shown flag.
        if (DataManagerScript.isInstructionShown())
        {
            StartCoroutine(waitToStartGame());
        }
        else
        {
            StartCoroutine(showInstruction());
        }
        SoundManager.instance.playGamePlayMusic();
		SoundManager.instance.playGetReadySound ();
	}

     IEnumerator showInstruction()
    {
        yield return new WaitForSeconds(2.0f);
        Camera.main.GetComponent<TouchManager>().isInstructionShowing = true;
        instructionShowing = true;
        Camera.main.GetComponent<TouchManager>().isTouchAllowed = true;
        instructionText.text = "Swipe left and right to move";
        swipeObject.SetActive(true);
    }

    public void swipeDetected()
    {
        swipeObject.SetActive(false);
        jumpObject.SetActive(true);
        // Moves the jump hint to the player's x while keeping its own y and z.
        Vector3 pos = jumpObject.transform.position;
        pos.x = player.transform.position.x;
        jumpObject.transform.position = pos;
        instructionText.text = "Swipe up to jump";
    }

    public void jumpDetected()
    {
        jumpObject.SetActive(false);
        instructionText.text = "Hit ball with head";
        Camera.main.GetComponent<TouchManager>().isInstructionShowing = false;
        // The flag is stored before the get-ready wait, so later matches skip straight to
        // waitToStartGame.
        DataManagerScript.setInstructionShown();
        StartCoroutine(waitToStartGame());
    }

	void setBackground()
	{

        int id = DataManagerScript.getCurrentPlayerIndex();
		Constants.currentBgId = id;
		backGround.GetComponent<SpriteRenderer> ().sprite = bgs [id];

	}

	void loadBackGround()
	{		
		backGround.GetComponent<SpriteRenderer> ().sprite = bgs [Constants.currentBgId];
	}

	void Update()
	{

		// Closing the confirmation comes before closing the pause panel, so with both open the
		// first Escape closes only the confirmation.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			
			if(!pausePanel.activeSelf && !confirmationPanel.activeSelf)
			{
				pauseGame();
			}
			else if(confirmationPanel.activeSelf)
			{
				cancelExitTournament();
			}
			else if(pausePanel.activeSelf)
			{
				resumeGame();
			}
		
		}
    }

IEnumerator waitToStartGame()
{
	// Game time is frozen while timeScale is 0, so a pause during this wait delays the start.
	yield return new WaitForSeconds(3.0f);
    instructionText.text = string.Empty;
    gameStateCollider.enabled = false;
    Camera.main.GetComponent<TouchManager>().isTouchAllowed = true;

	initializeGame();

}

    public string getPlayerName()
    {
        // Names come from the sprite asset names of the flags.
        return countryFlags[DataManagerScript.getCurrentPlayerIndex()].name;
    }

    public string getOpponentName()
    {
        return countryFlags[Constants.opponentPlayerIndex].name;
    }

void OnEnable()
{
    if (instance == null)
    {
        instance = this;
    }
    // Restores the half-time score saved by setTimeOver before the scene reload.
    if (Constants.isHalfTimeCompleted)
    {
        playerGoals = Constants.currentGoalsOfPlayer;
        opponentGoals = Constants.currentGoalsOfOpponent;

        playerGoalsLabel.text = string.Empty + playerGoals;
        opponentGoalsLabel.text = string.Empty + opponentGoals;
    }
    currentCoinDigit.text = string.Empty + DataManagerScript.getCurrentCoin();
}

public void initializeGame()
{
	ball.GetComponent<BallScript>().initializeBall();
	startTimer();
}

void startTimer()
{	
	StartCoroutine("displayTime");
}


/// <summary>
/// Formats the counter: 45 shows "00:45", and 75 would give minutes 1 and seconds 15, shown as
/// "01:15". Each run draws the time, waits one scaled second, then starts a fresh copy by name, so
/// a pause stops the clock.
/// </summary>
IEnumerator displayTime()
{
	if(counter>=60)
	{
		minutes = counter/60;
		seconds = counter % 60;

		if(seconds<10)
		{
			timerText.text = "0"+seconds;
		}
		else
		{
			timerText.text = ""+seconds;
		}

		if(minutes<10)
		{
			timerText.text = "0"+minutes+":"+timerText.text;
		}
		else
		{
			timerText.text = ""+minutes+":"+timerText.text;
		}

	}
	else
	{
		
		seconds = counter % 60;
		if(seconds<10)
		{
			timerText.text = "00:0"+seconds;
		}
		else
		{
			timerText.text = "00:"+seconds;
		}
	}

	yield return new WaitForSeconds(1.0f);
	// After "00:00" has shown for one second, the code picks between extra time and ending the
	// half.
	if(counter>0)
	{
		counter--;
		StartCoroutine("displayTime");
	}
	else if(playerGoals==opponentGoals && Constants.isHalfTimeCompleted)
	{
		Debug.Log("going for extra time");
		StopAllCoroutines();
		opponent.GetComponent<OpponentScript>().stopFollowingBall();
		ball.rigidbody2D.isKinematic = true;
		ball.GetComponent<SpriteRenderer>().enabled = false;
		extraTime.SetActive(true);
        gameStateCollider.enabled = true;
    	Camera.main.GetComponent<TouchManager>().isTouchAllowed = false;
    	Debug.Log("disabled touch");
		StartCoroutine(performExtraTimeActions());
		SoundManager.instance.playExtratimeSound ();
	}
	else
	{
		setTimeOver();
	}

}

public void addPlayerScore()
{
	playerGoals++;
	playerGoalsLabel.text = ""+playerGoals;
    // In extra time no timer runs, so the first goal ends the match.
    if (playingInExtraTime)
    {
        setTimeOver();
    }
}

public void addOpponentScore()
{
	opponentGoals++;
	opponentGoalsLabel.text = ""+opponentGoals;
    if (playingInExtraTime)
    {
        setTimeOver();
    }
}

IEnumerator performExtraTimeActions()
{
	yield return new WaitForSeconds(3.0f);
    Debug.Log("performExtraTimeActions");
    // Play resumes with a newly initialized ball, and playingInExtraTime now makes the next goal
    // decisive.
    playingInExtraTime = true;
    gameStateCollider.enabled = false;
    ball.GetComponent<BallScript>().initializeBall();
	Camera.main.GetComponent<TouchManager>().isTouchAllowed = true;
}

void setTimeOver()
{
	Debug.Log ("time over");
	opponent.GetComponent<OpponentScript>().stopFollowingBall();
	// The ball is destroyed in both branches, and the scene reload that follows brings a new one.
	Destroy(ball);

	Constants.currentGoalsOfPlayer = playerGoals;
	Constants.currentGoalsOfOpponent = opponentGoals;
	// The first half sets the flag and reloads scene 0 with currentPanel 5 after three seconds.
	// The second half clears the flag for the next match and adds the half's goals to the running
	// totals.
	if(!Constants.isHalfTimeCompleted)
	{
		Constants.isHalfTimeCompleted = true;
		halfTime.SetActive(true);
        gameStateCollider.enabled = true;
    	Camera.main.GetComponent<TouchManager>().isTouchAllowed = false;
    	Constants.currentPanel = 5;
		StartCoroutine(startHalfTimeAnimation());
		SoundManager.instance.playHalftimeSound ();
		
		if (mMobilecoreAndroid != null)
		{
			mMobilecoreAndroid.ShowOfferwall();
		}
		UIManagerScript.CheckHalfTime = true;
	}
	else
	{
		Constants.isHalfTimeCompleted = false;
        fullTime.SetActive(true);
        gameStateCollider.enabled = true;
		Camera.main.GetComponent<TouchManager>().isTouchAllowed = false;

		Constants.totalGoalsOfPlayer = Constants.totalGoalsOfPlayer+playerGoals;
		Constants.totalGoalsOfOpponent = Constants.totalGoalsOfOpponent+opponentGoals;

		StartCoroutine(performFullTimeTask());
		// Both routes to this branch leave the scores unequal, so a draw never picks a sound here.
		if(playerGoals>opponentGoals)
		{
			
			SoundManager.instance.playMatchWon_Fulltime_Sound ();
		}
		else
		{
			
			SoundManager.instance.playMatchLost_Fulltime_Sound ();
		}
		Chartboost.showInterstitial (CBLocation.Default);
	}
}

IEnumerator performFullTimeTask()
{
	yield return new WaitForSeconds(3.0f);
	// Reads the Constants copies written by setTimeOver, then reloads scene 0 with panel 2 for a
	// win or panel 3 for a loss.
	if(Constants.currentGoalsOfPlayer>Constants.currentGoalsOfOpponent)
	{
		playerWonTheGame();
	}
	else
	{
		opponentWonTheGame();
	}
}

IEnumerator startHalfTimeAnimation()
{
	yield return new WaitForSeconds(3.0f);
	Application.LoadLevel(0);
}


public void playerWonTheGame()
{
	Constants.currentPanel = 2;
	Constants.matchWon = true;
	Application.LoadLevel(0);
}

public void opponentWonTheGame()
{
	Constants.currentPanel = 3;
	Constants.matchWon = false;
	Application.LoadLevel(0);
}

public void addCoins(int value)
{
    // The label is updated from its own shown value, for example 120 plus 5 shows 125, and the
    // stored total is updated on its own.
    currentCoinDigit.text = ""+(int.Parse(currentCoinDigit.text) + value);
	DataManagerScript.AddToCurrentCoin (value);
}

void showPausePanel()
{
	pausePanel.SetActive(true);
}

void hidePausePanel()
{
	pausePanel.SetActive(false);
}

public void pauseGame()
{
	isPaused = true;
	// A timeScale of 0 freezes physics and every WaitForSeconds, including the match clock.
	Time.timeScale = 0;
	showPausePanel();
	SoundManager.instance.pauseGamePlayMusic ();
}

public void resumeGame()
{
	// This only starts the closing animation; performResumeTask hides the panel and restores
	// timeScale and music.
	pausePanel.GetComponent<PopupScript> ().startReverseAnimation ();
}

public void performResumeTask()
{
	hidePausePanel();
	isPaused = false;
	Time.timeScale = 1;
	SoundManager.instance.playGamePlayMusic ();
}

public void exitTournamentConfirmation()
{
	confirmationPanel.SetActive (true);
	SoundManager.instance.playExitConfirmationSound ();
}

public void cancelExitTournament()
{
	confirmationPanel.GetComponent<PopupScript> ().startReverseAnimation ();
	SoundManager.instance.stopExitConfirmationSound ();
}

public void performCancelExitTournamentTask()
{
	confirmationPanel.SetActive (false);
	SoundManager.instance.stopExitConfirmationSoundNow ();
}
}
