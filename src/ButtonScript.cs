/*
 * Turns a sprite with a collider into a clickable button. Holding the left mouse button over it
 * shrinks it slightly, and releasing over it restores the size and runs the action chosen by the
 * object's tag. Most actions call into the UIManagerScript, GameManagerScript, PlayerScript and
 * DataManagerScript singletons, switch scenes, or change shared values in Constants. Shop buttons
 * work in two steps: a Buy tile stores the chosen powerup index in Constants.currentPowerup and
 * opens an info panel, and that panel's buy button then reads the index to charge coins and grant
 * stock. In-game powerup buttons use their sprite color as an enabled flag, where white means
 * usable and gray means spent.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {

	/// <summary>
	/// Scale captured in Start. Every restore returns to this value, so any later outside change to
	/// localScale is undone on the next release or exit.
	/// </summary>
	private Vector3 originalScale;
	/// <summary>
	/// Set by buyPowerup to the name of the powerup just bought, and only when the purchase goes
	/// through; buyPowerup2 leaves it unchanged.
	/// </summary>
	public static string CurrentObjectname=string.Empty;
	// Use this for initialization
	void Start () {

		originalScale=transform.localScale;
	
	}
	
	/// <summary>
	/// Unity calls this every frame while the pointer is over the collider. A press shrinks x and y
	/// by 0.1 (a scale of 1 becomes 0.9), except for objects whose tag contains Buy or Powerup,
	/// which keep their size. A release over the object fires the click for every tag, including
	/// those.
	/// </summary>
	void OnMouseOver () {


		if((Input.GetMouseButtonDown(0)) && !transform.tag.Contains("Buy") && !transform.tag.Contains("Powerup"))
		{
			Vector3 scale = originalScale;
			scale.x = originalScale.x-.1f;
			scale.y = originalScale.y-.1f;
			
			transform.localScale = scale;
		}
		else if(Input.GetMouseButtonUp(0))
		{
			OrignalScale();
			ButtonClicked();
		}
	
	}
	
	/// <summary>
	/// Leaving the collider restores the size. OnMouseOver stops running for this object, so a
	/// press dragged off and released elsewhere never fires a click.
	/// </summary>
	void OnMouseExit()
	{
		OrignalScale();
		
	}
	
	private void OrignalScale()
	{
		transform.localScale = originalScale;
	}

	/// <summary>
	/// Tests the tag against each known name in turn and runs only the first match; an unknown tag
	/// does nothing.
	/// </summary>
	private void ButtonClicked()
	{

		if(gameObject.transform.CompareTag("Play") || gameObject.transform.CompareTag("Back"))
		{
			UIManagerScript.instance.showPlayerSelectPlayer();
		}
		else if(gameObject.transform.CompareTag("Shop"))
		{

			UIManagerScript.instance.showCoinsShop();
		}
		else if(gameObject.transform.CompareTag("GetCoins"))
		{
			UIManagerScript.instance.Getcoins();
		}
		else if(gameObject.transform.CompareTag("Pause"))
		{

			GameManagerScript.instance.pauseGame();
		}
		else if(gameObject.transform.CompareTag("Resume"))
		{
			
			GameManagerScript.instance.resumeGame();
		}
		else if(gameObject.transform.CompareTag("Cancel"))
		{

			// Scene 0 routes the cancel to UIManagerScript, and any other scene routes it to
			// GameManagerScript.
			if(Application.loadedLevel == 0)
				UIManagerScript.instance.cancelExitTournament();
			else
				GameManagerScript.instance.cancelExitTournament();
		}
		else if(gameObject.transform.CompareTag("CancelRetry"))
		{

			UIManagerScript.instance.hideRetryPanel();
		}
		else if(gameObject.transform.CompareTag("ConfirmRetry"))
		{

			// A retry costs 25 coins and steps Constants.matchPlayed back by one, so the lost
			// match is counted as not yet played before the player info panel opens.
			UIManagerScript.instance.hideRetryPanel();
			DataManagerScript.SubtractToCurrentCoin(25);
			Constants.matchPlayed--;
			UIManagerScript.instance.showPlayerInfoPanel();
		}
		else if(gameObject.transform.CompareTag("ExitTournament"))
		{
			// In scene 0 with panel 5 current, this sets Constants.currentPanel to 4 and reloads
			// the same scene. Otherwise the exit confirmation comes from the manager for the
			// current scene.
			if(Application.loadedLevel == 0 && Constants.currentPanel == 5)
			{
				Constants.currentPanel = 4;
				Application.LoadLevel(Application.loadedLevel);
			}
			else if(Application.loadedLevel == 0)
				UIManagerScript.instance.exitTournamentConfirmation();
			else
				GameManagerScript.instance.exitTournamentConfirmation();
		}
		else if(gameObject.transform.CompareTag("MainMenu"))
		{
			UIManagerScript.instance.mainMenuButtonPressed();
		}
		else if(gameObject.transform.CompareTag("BacktoShop"))
		{
			UIManagerScript.instance.showCoinsShop();
		}
		else if(gameObject.transform.CompareTag("StartGame"))
		{

			Application.LoadLevel(1);
		}
		else if(gameObject.transform.CompareTag("GameWon"))
		{
			GameManagerScript.instance.playerWonTheGame();
		}
		else if(gameObject.transform.CompareTag("ContinueToPlayerInfo"))
		{
			UIManagerScript.instance.showPlayerInfoPanel();
		}
		else if(gameObject.transform.CompareTag("MatchWonPlayButton"))
		{
			print ("workssssssss");
			UIManagerScript.instance.showTournamentDisplayPanel();
		}
		else if(gameObject.transform.CompareTag("MatchLoosePlayButton"))
		{
			UIManagerScript.instance.showRetryPanel();
		}
		else if(gameObject.transform.CompareTag("BuyPowerup"))
		{

			buyPowerup();
		}
		else if(gameObject.transform.CompareTag("BuyPowerup2"))
		{
			
			buyPowerup2();
		}
		else if(gameObject.transform.CompareTag("CancelPowerup"))
		{
			UIManagerScript.instance.hidePowerupInfoScreen();
		}
		else if(gameObject.transform.CompareTag("CancelPowerup2"))
		{
			UIManagerScript.instance.hidePowerupInfoScreen2();
		}
		else if(gameObject.transform.CompareTag("BuyHalmet"))
		{
			// A gray tile is disabled and ignores the click. The index stored here (0 helmet, 1
			// projectile, 2 slow down, 3 trampoline, 4 oil bucket) is what buyPowerup or
			// buyPowerup2 reads when the panel's buy button is pressed, so it must be set before
			// that panel opens.
			if(GetComponent<SpriteRenderer>().color == Color.gray)
				return;
			
			Constants.currentPowerup = 0;
			UIManagerScript.instance.displayPowerupInfoPanel();
		}
		else if(gameObject.transform.CompareTag("BuyHalmet2"))
		{
			// Tags ending in 2 store the same indices but open the second info panel, whose buy
			// button runs buyPowerup2.
			if(GetComponent<SpriteRenderer>().color == Color.gray)
				return;
			
			Constants.currentPowerup = 0;
			UIManagerScript.instance.displayPowerupInfoPanel2();
		}
		else if(gameObject.transform.CompareTag("BuyProjectile"))
		{
			if(GetComponent<SpriteRenderer>().color == Color.gray)
				return;
			
			Constants.currentPowerup = 1;
			UIManagerScript.instance.displayPowerupInfoPanel();
		}
		else if(gameObject.transform.CompareTag("BuyProjectile2"))
		{
			if(GetComponent<SpriteRenderer>().color == Color.gray)
				return;
			
			Constants.currentPowerup = 1;
			UIManagerScript.instance.displayPowerupInfoPanel2();
		}
		else if(gameObject.transform.CompareTag("BuySlowDown"))
		{
			if(GetComponent<SpriteRenderer>().color == Color.gray)
				return;
			
			Constants.currentPowerup = 2;
			UIManagerScript.instance.displayPowerupInfoPanel();
		}
		else if(gameObject.transform.CompareTag("BuySlowDown2"))
		{
			if(GetComponent<SpriteRenderer>().color == Color.gray)
				return;
			
			Constants.currentPowerup = 2;
			UIManagerScript.instance.displayPowerupInfoPanel2();
		}
		else if(gameObject.transform.CompareTag("BuyTrampoline"))
		{
			if(GetComponent<SpriteRenderer>().color == Color.gray)
				return;
			
			Constants.currentPowerup = 3;
			UIManagerScript.instance.displayPowerupInfoPanel();
		}
		else if(gameObject.transform.CompareTag("BuyTrampoline2"))
		{
			if(GetComponent<SpriteRenderer>().color == Color.gray)
				return;
			
			Constants.currentPowerup = 3;
			UIManagerScript.instance.displayPowerupInfoPanel2();
		}
		else if(gameObject.transform.CompareTag("BuyOilBucket"))
		{
			if(GetComponent<SpriteRenderer>().color == Color.gray)
				return;
			
			Constants.currentPowerup = 4;
			UIManagerScript.instance.displayPowerupInfoPanel();
		}
		else if(gameObject.transform.CompareTag("BuyOilBucket2"))
		{
			if(GetComponent<SpriteRenderer>().color == Color.gray)
				return;
			
			Constants.currentPowerup = 4;
			UIManagerScript.instance.displayPowerupInfoPanel2();
		}
		else if(gameObject.transform.CompareTag("HalmetPowerup"))
		{
			// Usable only while white. Turning the sprite gray after activation makes further
			// clicks do nothing while it stays gray.
			if(GetComponent<SpriteRenderer>().color == Color.white)
			{
			
				PlayerScript.instance.activateHelmetPowerup();
				GetComponent<SpriteRenderer>().color = Color.gray;

			}
		}
		else if(gameObject.transform.CompareTag("TrampolinePowerup"))
		{
			if(GetComponent<SpriteRenderer>().color == Color.white)
			{
			
				// The trampoline and oil bucket buttons decrement their stored counts through
				// DataManagerScript here; the helmet, projectile and slow-down buttons change no
				// count in this method.
				DataManagerScript.reduceCurrentTrampoline();
				PlayerScript.instance.activateTrampolinePowerup();
				GetComponent<SpriteRenderer>().color = Color.gray;
				
			}
		}
		else if(gameObject.transform.CompareTag("ProjectilePowerup"))
		{

			if(GetComponent<SpriteRenderer>().color == Color.white)
			{
				GetComponent<SpriteRenderer>().color = Color.gray;
				PlayerScript.instance.activateProjectilePowerUp();
			}
		}
		else if(gameObject.transform.CompareTag("OilbucketPowerup"))
		{

			if(GetComponent<SpriteRenderer>().color == Color.white)
			{
				
				// The first child is shown and handed to PlayerScript for the oil bucket effect,
				// so this button needs at least one child.
				transform.GetChild(0).gameObject.SetActive(true);
				GetComponent<SpriteRenderer>().color = Color.gray;
				DataManagerScript.reduceCurrentOilBucket();				
				PlayerScript.instance.activateOilBucketPowerup(transform.GetChild(0).gameObject);
			}
		}
		else if(gameObject.transform.CompareTag("SlowDownPowerup"))
		{

			if(GetComponent<SpriteRenderer>().color == Color.white)
			{

				GetComponent<SpriteRenderer>().color = Color.gray;
				PlayerScript.instance.activateSlowDownBallPowerup();
			}
		}
		else if(gameObject.transform.CompareTag("Buy_Coins_1"))
		{
			// Buy_Coins_1 to Buy_Coins_3 map to product indices 0 to 2 on an IAPComboUI component,
			// which must sit on this same object.
			GetComponent<IAPComboUI>().requestForProduct(0);
		}
		else if(gameObject.transform.CompareTag("Buy_Coins_2"))
		{
			GetComponent<IAPComboUI>().requestForProduct(1);
		}
		else if(gameObject.transform.CompareTag("Buy_Coins_3"))
		{
			GetComponent<IAPComboUI>().requestForProduct(2);
		}
		else if(gameObject.transform.CompareTag("Close_IAP"))
		{
			UIManagerScript.instance.IAPComboRef.refreshPanel();
		}
		else if(gameObject.transform.CompareTag("BackInstruction"))
		{
			// Closing the instructions goes through PopupScript.startReverseAnimation instead of
			// SetActive(false), while showing them just activates the panel.
			GameManagerScript.instance.instructionPanel.GetComponent<PopupScript>().startReverseAnimation();
		}
		else if(gameObject.transform.CompareTag("ShowInstruction"))
		{
			GameManagerScript.instance.instructionPanel.SetActive(true);
		}
		else if(gameObject.transform.CompareTag("promotion"))
		{
			// The promotion tags open fixed store pages through Application.OpenURL.
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promoone");
		}
		else if(gameObject.transform.CompareTag("promotionJurrasic"))
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promotwo");
		}
		else if(gameObject.transform.CompareTag("promotionBangBike"))
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promothree");
		}
		
	}
	
	
	
	/// <summary>
	/// Buys the powerup chosen by Constants.currentPowerup. A purchase happens only when the player
	/// owns none of it and has at least its price in coins. Trampolines grant 4, oil buckets 5 and
	/// the rest 1. For example, with 100 coins, a price of 60 and no helmets, coins drop to 40 and
	/// helmets become 1; with a helmet already owned, nothing changes. The info screen closes
	/// either way, but it stays open for an index outside 0 to 4.
	/// </summary>
	private void buyPowerup()
	{
		int currentP = Constants.currentPowerup;
		
		if(currentP == 0)
		{
			if(DataManagerScript.getCurrentHalmets() == 0 &&((DataManagerScript.getCurrentCoin() >= Constants.prizePowerupHelmet)))
			{
				CurrentObjectname = "Halmets";
				DataManagerScript.SubtractToCurrentCoin(Constants.prizePowerupHelmet);
				DataManagerScript.addToCurrentHalmets(1);
			}
			UIManagerScript.instance.hidePowerupInfoScreen();
		}
		else if(currentP == 1)
		{
			if(DataManagerScript.getcurrentProjectile() == 0 && ((DataManagerScript.getCurrentCoin() >= Constants.prizePowerupProjectile)))
			{
				CurrentObjectname = "Projectile";
				DataManagerScript.SubtractToCurrentCoin(Constants.prizePowerupProjectile);
				DataManagerScript.addToCurrentProjectile(1);
			}
			UIManagerScript.instance.hidePowerupInfoScreen();
		}
		else if(currentP == 2)
		{
			if(DataManagerScript.getcurrentSlowDown() == 0 && ((DataManagerScript.getCurrentCoin() >= Constants.prizePowerupSlowDown)))
			{
				CurrentObjectname = "SlowDown";
				DataManagerScript.SubtractToCurrentCoin(Constants.prizePowerupSlowDown);
				DataManagerScript.addToCurrentSlowDown(1);
			}
			UIManagerScript.instance.hidePowerupInfoScreen();
		}
		else if(currentP == 3)
		{
			if(DataManagerScript.getcurrentTrampoline() == 0 && ((DataManagerScript.getCurrentCoin() >= Constants.prizePowerupTrampoline)))
			{
				CurrentObjectname = "Trampoline";
				DataManagerScript.SubtractToCurrentCoin(Constants.prizePowerupTrampoline);
				DataManagerScript.addToCurrentTrampoline(4);
			}
			UIManagerScript.instance.hidePowerupInfoScreen();
		}
		else if(currentP == 4)
		{
			if(DataManagerScript.getcurrentOilBucket() == 0 && ((DataManagerScript.getCurrentCoin() >= Constants.prizePowerupOilBucket)))
			{
				CurrentObjectname = "OilBucket";
				DataManagerScript.SubtractToCurrentCoin(Constants.prizePowerupOilBucket);
				DataManagerScript.addToCurrentOilBucket(5);
			}
			UIManagerScript.instance.hidePowerupInfoScreen();
		}
		
	}
	
	/// <summary>
	/// Uses the same purchase rules and amounts as buyPowerup, but closes the second info screen
	/// and leaves CurrentObjectname untouched.
	/// </summary>
	private void buyPowerup2()
	{
		int currentP = Constants.currentPowerup;
		
		if(currentP == 0)
		{
			if(DataManagerScript.getCurrentHalmets() == 0 && ((DataManagerScript.getCurrentCoin() >= Constants.prizePowerupHelmet)))
			{
				DataManagerScript.SubtractToCurrentCoin(Constants.prizePowerupHelmet);
				DataManagerScript.addToCurrentHalmets(1);
			}
			UIManagerScript.instance.hidePowerupInfoScreen2();
		}
		else if(currentP == 1)
		{
			if(DataManagerScript.getcurrentProjectile() == 0 && ((DataManagerScript.getCurrentCoin() >= Constants.prizePowerupProjectile)))
			{
				DataManagerScript.SubtractToCurrentCoin(Constants.prizePowerupProjectile);
				DataManagerScript.addToCurrentProjectile(1);
			}
			UIManagerScript.instance.hidePowerupInfoScreen2();
		}
		else if(currentP == 2)
		{
			if(DataManagerScript.getcurrentSlowDown() == 0 && ((DataManagerScript.getCurrentCoin() >= Constants.prizePowerupSlowDown)))
			{
				DataManagerScript.SubtractToCurrentCoin(Constants.prizePowerupSlowDown);
				DataManagerScript.addToCurrentSlowDown(1);
			}
			UIManagerScript.instance.hidePowerupInfoScreen2();
		}
		else if(currentP == 3)
		{
			if(DataManagerScript.getcurrentTrampoline() == 0 && ((DataManagerScript.getCurrentCoin() >= Constants.prizePowerupTrampoline)))
			{
				DataManagerScript.SubtractToCurrentCoin(Constants.prizePowerupTrampoline);
				DataManagerScript.addToCurrentTrampoline(4);
			}
			UIManagerScript.instance.hidePowerupInfoScreen2();
		}
		else if(currentP == 4)
		{
			if(DataManagerScript.getcurrentOilBucket() == 0 && ((DataManagerScript.getCurrentCoin() >= Constants.prizePowerupOilBucket)))
			{
				DataManagerScript.SubtractToCurrentCoin(Constants.prizePowerupOilBucket);
				DataManagerScript.addToCurrentOilBucket(5);
			}
			UIManagerScript.instance.hidePowerupInfoScreen2();
		}
		
	}
}
