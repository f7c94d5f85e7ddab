using UnityEngine;

/// <summary>
/// Scene 0's menus and tournament screens. On load it shows the panel that Constants.currentPanel
/// names (0 main menu, 2 and 3 the match result, 4 the player info), or the half-time panel when the
/// match has set CheckHalfTime.
/// </summary>
public class UIManagerScript : MonoBehaviour {

	public static UIManagerScript instance;
	public static bool CheckHalfTime = false;
	public IAPComboUI IAPComboRef;

	public GameObject mainMenuPanel;
	public GameObject playerSelectPanel;
	public GameObject playerInfoPanel;
	public GameObject tournamentDisplayPanel;
	public GameObject tournamentWonPanel;
	public GameObject matchResultPanel;
	public GameObject retryPanel;
	public GameObject exitConfirmationPanel;
	public GameObject halfTimePanel;
	public GameObject shopPanel;
	public GameObject powerupInfoPanel;
	public GameObject powerupInfoPanel2;
	public GameObject coinsShopPanel;
	/// <summary>
	/// The bracket: level1Script's object, with the later rounds' objects as its children.
	/// </summary>
	public GameObject level1Object;

	public Sprite[] allSprites;
	public tk2dTextMesh selectedCountryText;
	public SpriteRenderer playerInfoFlag;
	public SpriteRenderer opponentInfoFlag;
	public tk2dTextMesh playerInfoName;
	public tk2dTextMesh opponentInfoName;
	public tk2dTextMesh halfTimePlayerGoals;
	public tk2dTextMesh halfTimeOpponentGoals;
	public tk2dTextMesh totalGoalsOfPlayerText;
	public tk2dTextMesh totalGoalsOfOpponentText;
	public tk2dTextMesh tournamentCoinsText;
	public tk2dTextMesh[] coinsTexts;
	public tk2dTextMesh powerupInfoText;
	public tk2dTextMesh powerupInfoText2;
	/// <summary>
	/// The shop's icons and the half-time shop's, by power-up id (0 helmet to 4 oil bucket).
	/// </summary>
	public SpriteRenderer[] shopIcons;
	public SpriteRenderer[] shopIcons2;

	private string[] powerupNames = {"Helmet", "Projectile", "Slow Down", "Trampoline", "Oil Bucket"};

	void Awake () {
		instance = this;
	}

	void Start () {
		if(CheckHalfTime)
		{
			CheckHalfTime = false;
			showHalfTimePanel();
		}
		else if(Constants.currentPanel == 2 || Constants.currentPanel == 3)
		{
			showOnly(matchResultPanel);
		}
		else if(Constants.currentPanel == 4)
		{
			displayPlayerInfo();
		}
		else
		{
			showOnly(mainMenuPanel);
		}
		refreshCoins();
	}

	void showOnly(GameObject panel)
	{
		GameObject[] panels = {mainMenuPanel, playerSelectPanel, playerInfoPanel, tournamentDisplayPanel, tournamentWonPanel,
			matchResultPanel, retryPanel, exitConfirmationPanel, halfTimePanel, shopPanel, powerupInfoPanel,
			powerupInfoPanel2, coinsShopPanel, level1Object};
		foreach(GameObject p in panels)
		{
			p.SetActive(p == panel);
		}
	}

	void showHalfTimePanel()
	{
		showOnly(halfTimePanel);
		halfTimePlayerGoals.text = string.Empty + Constants.currentGoalsOfPlayer;
		halfTimeOpponentGoals.text = string.Empty + Constants.currentGoalsOfOpponent;
		refreshPowerupIcons();
	}

	public void showPlayerSelectPlayer()
	{
		showOnly(playerSelectPanel);
		selectedCountryText.text = allSprites[DataManagerScript.getCurrentPlayerIndex()].name;
	}

	/// <summary>
	/// Moves on to the next match. ConfirmRetry takes one off matchPlayed before, so that a retry
	/// replays the round.
	/// </summary>
	public void showPlayerInfoPanel()
	{
		Constants.matchPlayed++;
		displayPlayerInfo();
	}

	/// <summary>
	/// Enabling the bracket runs level1Script's OnEnable, and through it the later rounds', which set
	/// Constants.opponentPlayerIndex.
	/// </summary>
	void displayPlayerInfo()
	{
		showOnly(playerInfoPanel);
		level1Object.SetActive(true);
		int playerIndex = DataManagerScript.getCurrentPlayerIndex();
		playerInfoFlag.sprite = allSprites[playerIndex];
		playerInfoName.text = allSprites[playerIndex].name;
		opponentInfoFlag.sprite = allSprites[Constants.opponentPlayerIndex];
		opponentInfoName.text = allSprites[Constants.opponentPlayerIndex].name;
	}

	/// <summary>
	/// Shown after a won match, with the bracket. After the final (matchPlayed 5) the tournament-won
	/// panel takes the tournament display's place, so only its MainMenu is left to tap.
	/// </summary>
	public void showTournamentDisplayPanel()
	{
		if(Constants.matchPlayed == 5)
		{
			Constants.tournamentWon = true;
			showOnly(tournamentWonPanel);
			totalGoalsOfPlayerText.text = string.Empty + Constants.totalGoalsOfPlayer;
			totalGoalsOfOpponentText.text = string.Empty + Constants.totalGoalsOfOpponent;
			tournamentCoinsText.text = string.Empty + Constants.currentTournamentCoins;
		}
		else
		{
			showOnly(tournamentDisplayPanel);
		}
		level1Object.SetActive(true);
	}

	public void showRetryPanel()
	{
		retryPanel.SetActive(true);
	}

	public void hideRetryPanel()
	{
		retryPanel.SetActive(false);
	}

	public void exitTournamentConfirmation()
	{
		exitConfirmationPanel.SetActive(true);
		SoundManager.instance.playExitConfirmationSound();
	}

	public void cancelExitTournament()
	{
		exitConfirmationPanel.SetActive(false);
		SoundManager.instance.stopExitConfirmationSoundNow();
	}

	/// <summary>
	/// Ends the tournament: every tournament field of Constants back to its start value, then scene 0
	/// loads on the main menu. The match's exit question calls it too.
	/// </summary>
	public void mainMenuButtonPressed()
	{
		Constants.currentPanel = 0;
		Constants.currentTournamentCoins = 0;
		Constants.currentBgId = 0;
		Constants.currentGoalsOfPlayer = 0;
		Constants.currentGoalsOfOpponent = 0;
		Constants.totalGoalsOfPlayer = 0;
		Constants.totalGoalsOfOpponent = 0;
		Constants.currentPlayerPosition = 0;
		Constants.opponentPlayerIndex = 0;
		Constants.matchPlayed = -1;
		Constants.blackList_level1.Clear();
		Constants.blackList_level2.Clear();
		Constants.blackList_level3.Clear();
		Constants.blackList_level4.Clear();
		Constants.isHalfTimeCompleted = false;
		Constants.matchWon = false;
		Constants.tournamentWon = false;
		Constants.shuffeledPositionList_level1 = null;
		Constants.shuffeledPositionList_level2 = null;
		Constants.shuffeledPositionList_level3 = null;
		Constants.shuffeledPositionList_level4 = null;
		Application.LoadLevel(0);
	}

	public void showCoinsShop()
	{
		showOnly(shopPanel);
		refreshCoins();
		refreshPowerupIcons();
	}

	public void Getcoins()
	{
		coinsShopPanel.SetActive(true);
	}

	public void displayPowerupInfoPanel()
	{
		powerupInfoPanel.SetActive(true);
		powerupInfoText.text = powerupInfo();
	}

	public void displayPowerupInfoPanel2()
	{
		powerupInfoPanel2.SetActive(true);
		powerupInfoText2.text = powerupInfo();
	}

	public void hidePowerupInfoScreen()
	{
		powerupInfoPanel.SetActive(false);
		refreshCoins();
		refreshPowerupIcons();
	}

	public void hidePowerupInfoScreen2()
	{
		powerupInfoPanel2.SetActive(false);
		refreshCoins();
		refreshPowerupIcons();
	}

	string powerupInfo()
	{
		int[] prizes = {Constants.prizePowerupHelmet, Constants.prizePowerupProjectile, Constants.prizePowerupSlowDown,
			Constants.prizePowerupTrampoline, Constants.prizePowerupOilBucket};
		return powerupNames[Constants.currentPowerup] + ": " + prizes[Constants.currentPowerup] + " coins";
	}

	void refreshCoins()
	{
		foreach(tk2dTextMesh coinsText in coinsTexts)
		{
			coinsText.text = string.Empty + DataManagerScript.getCurrentCoin();
		}
	}

	/// <summary>
	/// An icon is gray while that power-up is held, and ButtonScript then ignores its tap.
	/// </summary>
	void refreshPowerupIcons()
	{
		int[] counts = {DataManagerScript.getCurrentHalmets(), DataManagerScript.getcurrentProjectile(),
			DataManagerScript.getcurrentSlowDown(), DataManagerScript.getcurrentTrampoline(), DataManagerScript.getcurrentOilBucket()};
		for(int i=0;i<5;i++)
		{
			shopIcons[i].color = counts[i] == 0 ? Color.white : Color.gray;
			shopIcons2[i].color = counts[i] == 0 ? Color.white : Color.gray;
		}
	}
}
