/*
 * Builds each scene's objects from code: Host registers BuildMenus as scene 0 and BuildMatch as
 * scene 1. Each builder calls Clear first, so the static panels, bracket and gameStateCollider
 * describe only the scene just built, and Host.Describe and Host.Tap read them. Small helpers
 * create objects under a parent and attach components. The builders then wire each script's public
 * fields to those objects. Creation order matters in a few places, as noted where it does.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds scene 0 (menus and tournament) and scene 1 (the match) as their scene files would: every
/// object, script and reference that the scripts use, with blank placeholder art named after what it
/// stands for.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Sixteen names at indexes 0 to 15. The same index picks a country's sprite in Art, its player
	/// animator in BuildMatch and its flag button's playerIndex. Host also prints the name at
	/// Constants.opponentPlayerIndex.
	/// </summary>
	public static readonly string[] countries = {
		"Argentina", "Belgium", "Brazil", "Chile", "Colombia", "England", "France", "Germany",
		"Italy", "Japan", "Mexico", "Netherlands", "Portugal", "Spain", "Uruguay", "USA" };

	/// <summary>The panels and signs whose state the host prints, in the order built.</summary>
	public static readonly List<GameObject> panels = new List<GameObject>();
	/// <summary>The bracket's slots, by round; empty outside scene 0.</summary>
	public static readonly List<SpriteRenderer[]> bracket = new List<SpriteRenderer[]>();
	/// <summary>
	/// Only BuildMatch sets this, and Clear resets it to null. While it exists and is enabled,
	/// Host.Tap refuses every tap, so scene 0 never blocks taps this way.
	/// </summary>
	public static BoxCollider2D gameStateCollider;

	/// <summary>
	/// Makes one new placeholder sprite per country, in countries order, named country plus suffix.
	/// For example, the suffix " Stadium" gives "Argentina Stadium" at index 0. Each call makes its
	/// own sprites, so two calls never share sprite objects.
	/// </summary>
	static Sprite[] Art(string suffix)
	{
		Sprite[] sprites = new Sprite[16];
		for (int i = 0; i < 16; i++) sprites[i] = new Sprite(countries[i] + suffix);
		return sprites;
	}

	/// <summary>
	/// Tags the object and parents it when a parent is given, so a null parent leaves it at the
	/// root. An inactive object is switched off only after it is tagged and parented.
	/// </summary>
	static GameObject Make(string name, GameObject parent, string tag = "Untagged", bool active = true)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		if (!active) go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Like Make, but the object starts inactive by default and is recorded in panels, in build
	/// order, for Host to print.
	/// </summary>
	static GameObject Panel(string name, GameObject parent = null, bool active = false)
	{
		GameObject go = Make(name, parent, "Untagged", active);
		panels.Add(go);
		return go;
	}

	static tk2dTextMesh Text(string name, GameObject parent)
	{
		return Make(name, parent).AddComponent<tk2dTextMesh>();
	}

	static SpriteRenderer Sprite(string name, GameObject parent, string tag = "Untagged")
	{
		return Make(name, parent, tag).AddComponent<SpriteRenderer>();
	}

	/// <summary>A button: tagged as ButtonScript reads it, with a collider to be touched and a sprite.</summary>
	static GameObject Button(string tag, GameObject parent)
	{
		// The tag is also the name, so Host.Tap, which matches either, finds the button by the
		// same word.
		GameObject go = Make(tag, parent, tag);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<ButtonScript>();
		return go;
	}

	/// <summary>
	/// Sets z to -10 and orthographic size to 25. TouchManager's movement limits come from this
	/// camera's ScreenToWorldPoint, so these values decide how far the player can move in the
	/// match.
	/// </summary>
	static GameObject Camera()
	{
		GameObject go = Make("Main Camera", null, "MainCamera");
		go.transform.position = new Vector3(0, 0, -10);
		go.AddComponent<Camera>().orthographicSize = 25;
		return go;
	}

	/// <summary>
	/// Each call adds another AudioSource to the same object, with its own placeholder clip, so
	/// SoundManager's three sources stay separate.
	/// </summary>
	static AudioSource Source(GameObject parent, string clip)
	{
		AudioSource source = parent.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip);
		return source;
	}

	/// <summary>
	/// Both builders call this, so each scene gets its own SoundManager. It has three sources, for
	/// music, the exit question and effects, plus one placeholder clip for each one-shot it plays.
	/// </summary>
	static void Sound()
	{
		SoundManager sound = Make("SoundManager", null).AddComponent<SoundManager>();
		sound.gamePlayMusicSource = Source(sound.gameObject, "GamePlayMusic");
		sound.exitConfirmationSource = Source(sound.gameObject, "ExitConfirmationSound");
		sound.effectsSource = Source(sound.gameObject, "Effects");
		sound.getReadySound = new AudioClip("GetReadySound");
		sound.halftimeSound = new AudioClip("HalftimeSound");
		sound.extratimeSound = new AudioClip("ExtratimeSound");
		sound.matchWon_FulltimeSound = new AudioClip("MatchWon_FulltimeSound");
		sound.matchLost_FulltimeSound = new AudioClip("MatchLost_FulltimeSound");
		sound.matchWonSound = new AudioClip("MatchWonSound");
		sound.matchLostSound = new AudioClip("MatchLostSound");
		sound.groundTouchSound = new AudioClip("GroundTouchSound");
		sound.ballBounceSound = new AudioClip("BallBounceSound");
		sound.goalSound = new AudioClip("GoalSound");
		sound.goalMissSound = new AudioClip("GoalMissSound");
		sound.coinCollectSound = new AudioClip("CoinCollectSound");
	}

	/// <summary>
	/// Makes five shop buttons in a fixed order and returns their sprites in that order. The suffix
	/// keeps the tags of the two sets apart: the halftime panel passes "2", giving BuyHalmet2,
	/// while the shop passes none, giving BuyHalmet.
	/// </summary>
	static SpriteRenderer[] Icons(GameObject parent, string suffix)
	{
		string[] tags = { "BuyHalmet", "BuyProjectile", "BuySlowDown", "BuyTrampoline", "BuyOilBucket" };
		SpriteRenderer[] icons = new SpriteRenderer[5];
		for (int i = 0; i < 5; i++) icons[i] = Button(tags[i] + suffix, parent).GetComponent<SpriteRenderer>();
		return icons;
	}

	/// <summary>
	/// Names each slot after its round, for example "QuarterFinal Slot 1", and gives it a disabled
	/// Animator. Host.Describe prints "(you)" for a slot whose Animator is enabled. Adding the
	/// round to bracket here makes bracket's order the call order: 16, 8, 4, then 2 slots.
	/// </summary>
	static SpriteRenderer[] Slots(GameObject round, int count)
	{
		SpriteRenderer[] slots = new SpriteRenderer[count];
		for (int i = 0; i < count; i++)
		{
			slots[i] = Sprite(round.name + " Slot " + (i + 1), round);
			slots[i].gameObject.AddComponent<Animator>().enabled = false;
		}
		bracket.Add(slots);
		return slots;
	}

	/// <summary>
	/// Runs at the start of each build so the lists hold nothing from the scene loaded before.
	/// </summary>
	static void Clear()
	{
		panels.Clear();
		bracket.Clear();
		gameStateCollider = null;
	}

	public static void BuildMenus()
	{
		Clear();
		// This one flag set is shared by the UI manager, every bracket round and the match result,
		// so they all use the same sprite object for a country.
		Sprite[] flags = Art(string.Empty);
		Camera();
		Sound();
		UIManagerScript ui = Make("UIManager", null).AddComponent<UIManagerScript>();
		ui.allSprites = flags;
		// Holds every coins label across the panels, in build order (main menu, halftime, then
		// shop), until it becomes ui.coinsTexts at the end.
		List<tk2dTextMesh> coins = new List<tk2dTextMesh>();

		ui.mainMenuPanel = Panel("MainMenu");
		foreach (string tag in new[] { "Play", "Shop", "promotion", "promotionJurrasic", "promotionBangBike" })
			Button(tag, ui.mainMenuPanel);
		coins.Add(Text("Coins", ui.mainMenuPanel));

		ui.playerSelectPanel = Panel("PlayerSelect");
		// Each flag is tagged Flag and named after its country, so Host.Tap matches it by name.
		// Its playerIndex is the countries index that FlagButtonScript saves.
		for (int i = 0; i < 16; i++)
		{
			GameObject flag = Make(countries[i], ui.playerSelectPanel, "Flag");
			flag.AddComponent<SpriteRenderer>().sprite = flags[i];
			flag.AddComponent<BoxCollider2D>();
			flag.AddComponent<FlagButtonScript>().playerIndex = i;
		}
		ui.selectedCountryText = Text("SelectedCountry", ui.playerSelectPanel);
		// ContinueToPlayerInfo also sits on the tournament panel with the same tag. Host.Tap only
		// considers buttons whose panel is active, and ExitTournament and MainMenu repeat across
		// panels the same way.
		Button("ContinueToPlayerInfo", ui.playerSelectPanel);

		ui.playerInfoPanel = Panel("PlayerInfo");
		ui.playerInfoFlag = Sprite("PlayerFlag", ui.playerInfoPanel);
		ui.playerInfoName = Text("PlayerName", ui.playerInfoPanel);
		ui.opponentInfoFlag = Sprite("OpponentFlag", ui.playerInfoPanel);
		ui.opponentInfoName = Text("OpponentName", ui.playerInfoPanel);
		Button("StartGame", ui.playerInfoPanel);
		Button("ExitTournament", ui.playerInfoPanel);

		ui.tournamentDisplayPanel = Panel("TournamentDisplay");
		Button("ContinueToPlayerInfo", ui.tournamentDisplayPanel);
		Button("ExitTournament", ui.tournamentDisplayPanel);

		ui.tournamentWonPanel = Panel("TournamentWon");
		ui.totalGoalsOfPlayerText = Text("TotalGoalsOfPlayer", ui.tournamentWonPanel);
		ui.totalGoalsOfOpponentText = Text("TotalGoalsOfOpponent", ui.tournamentWonPanel);
		ui.tournamentCoinsText = Text("TournamentCoins", ui.tournamentWonPanel);
		Button("MainMenu", ui.tournamentWonPanel);

		// The bracket: the later rounds are children of the group stage, so enabling it runs every
		// round's OnEnable in turn.
		ui.level1Object = Panel("Bracket");
		level1Script level1 = ui.level1Object.AddComponent<level1Script>();
		level1.allSprites = flags;
		level1.playerList_level1 = Slots(ui.level1Object, 16);
		// Each later round starts inactive, and its script gets the same flags plus the next
		// round's object, building a chain from level1 to level4.
		level1.level2Object = Make("QuarterFinal", ui.level1Object, "Untagged", false);
		Level2Script level2 = level1.level2Object.AddComponent<Level2Script>();
		level2.allSprites = flags;
		level2.playerList_level2 = Slots(level1.level2Object, 8);
		// Each round also keeps the script of the round before it: level2 points to level1, level3
		// to level2, and level4 to level3.
		level2.level1ScriptRef = level1;
		level2.level3Object = Make("SemiFinal", ui.level1Object, "Untagged", false);
		Level3Script level3 = level2.level3Object.AddComponent<Level3Script>();
		level3.allSprites = flags;
		level3.playerList_level3 = Slots(level2.level3Object, 4);
		level3.level2ScriptRef = level2;
		level3.level4Object = Make("Final", ui.level1Object, "Untagged", false);
		Level4Script level4 = level3.level4Object.AddComponent<Level4Script>();
		level4.allSprites = flags;
		level4.playerList_level4 = Slots(level3.level4Object, 2);
		level4.level3ScriptRef = level3;

		ui.matchResultPanel = Panel("MatchResult");
		MatchResultScript result = ui.matchResultPanel.AddComponent<MatchResultScript>();
		result.allSprites = flags;
		// These are a second, separate sprite set, named country plus " Player", indexed like the
		// flags.
		result.playersSprites = Art(" Player");
		// The won and lost groups are built active, since Make's default is active, unlike the
		// panels around them.
		result.matchWonInfo = Make("MatchWonInfo", ui.matchResultPanel);
		Button("MatchWonPlayButton", result.matchWonInfo);
		result.matchLostInfo = Make("MatchLostInfo", ui.matchResultPanel);
		Button("MatchLoosePlayButton", result.matchLostInfo);
		result.playerFlag = Sprite("ResultPlayerFlag", ui.matchResultPanel);
		result.opponentFlag = Sprite("ResultOpponentFlag", ui.matchResultPanel);
		result.playerImage = Sprite("ResultPlayerImage", ui.matchResultPanel);
		result.opponentImage = Sprite("ResultOpponentImage", ui.matchResultPanel);
		result.playerCountryLabel = Text("ResultPlayerCountry", ui.matchResultPanel);
		result.opponentCountryLabel = Text("ResultOpponentCountry", ui.matchResultPanel);
		result.playerGoalsLabel = Text("ResultPlayerGoals", ui.matchResultPanel);
		result.opponentGoalsLabel = Text("ResultOpponentGoals", ui.matchResultPanel);

		ui.retryPanel = Panel("Retry");
		Button("ConfirmRetry", ui.retryPanel);
		Button("CancelRetry", ui.retryPanel);

		ui.exitConfirmationPanel = Panel("ExitConfirmation");
		Button("MainMenu", ui.exitConfirmationPanel);
		Button("Cancel", ui.exitConfirmationPanel);

		ui.halfTimePanel = Panel("HalfTime");
		ui.halfTimePlayerGoals = Text("HalfTimePlayerGoals", ui.halfTimePanel);
		ui.halfTimeOpponentGoals = Text("HalfTimeOpponentGoals", ui.halfTimePanel);
		coins.Add(Text("HalfTimeCoins", ui.halfTimePanel));
		ui.shopIcons2 = Icons(ui.halfTimePanel, "2");
		Button("StartGame", ui.halfTimePanel);
		Button("ExitTournament", ui.halfTimePanel);

		ui.powerupInfoPanel2 = Panel("PowerupInfo2");
		ui.powerupInfoText2 = Text("PowerupInfo2Text", ui.powerupInfoPanel2);
		Button("BuyPowerup2", ui.powerupInfoPanel2);
		Button("CancelPowerup2", ui.powerupInfoPanel2);

		ui.shopPanel = Panel("Shop");
		tk2dTextMesh shopCoins = Text("ShopCoins", ui.shopPanel);
		coins.Add(shopCoins);
		ui.shopIcons = Icons(ui.shopPanel, string.Empty);
		foreach (string tag in new[] { "GetCoins", "MainMenu", "Back" }) Button(tag, ui.shopPanel);

		ui.powerupInfoPanel = Panel("PowerupInfo");
		ui.powerupInfoText = Text("PowerupInfoText", ui.powerupInfoPanel);
		Button("BuyPowerup", ui.powerupInfoPanel);
		Button("CancelPowerup", ui.powerupInfoPanel);

		ui.coinsShopPanel = Panel("CoinsShop");
		// Builds three buttons, Buy_Coins_1 to Buy_Coins_3. Each has its own IAPComboUI with the
		// same tables, and requestForProduct(index) pairs productIds[index] with
		// coinAmounts[index]. For example, index 1 buys coins_pack_2 for 1200 coins.
		for (int i = 1; i <= 3; i++)
		{
			IAPComboUI combo = Button("Buy_Coins_" + i, ui.coinsShopPanel).AddComponent<IAPComboUI>();
			combo.productIds = new[] { "coins_pack_1", "coins_pack_2", "coins_pack_3" };
			combo.coinAmounts = new[] { 500, 1200, 3000 };
			// All three buttons refresh the shop's coins label, not the coins shop's own.
			combo.coinsText = shopCoins;
			combo.coinsShopPanel = ui.coinsShopPanel;
			// Only the first of the three is kept as the UI manager's reference.
			if (i == 1) ui.IAPComboRef = combo;
		}
		Button("Close_IAP", ui.coinsShopPanel);
		Button("BacktoShop", ui.coinsShopPanel);
		ui.coinsTexts = coins.ToArray();
	}

	static GameObject Body(string name, string tag, float x, float y, float radius)
	{
		GameObject go = Make(name, null, tag);
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<CircleCollider2D>().radius = radius;
		return go;
	}

	static GameObject Popup(string name, GameObject parent = null)
	{
		GameObject panel = Panel(name, parent);
		panel.AddComponent<PopupScript>().objectToScale = Make(name + "Popup", panel).transform;
		return panel;
	}

	public static void BuildMatch()
	{
		Clear();
		Sprite[] flags = Art(string.Empty);
		// The match camera carries TouchManager, which reads its own Camera component to find the
		// screen's right edge.
		Camera().AddComponent<TouchManager>();
		Sound();
		GameManagerScript game = Make("GameManager", null).AddComponent<GameManagerScript>();
		game.countryFlags = flags;
		// bgs holds one stadium sprite per country, in countries order. Host prints the Background
		// sprite's name in scene 1.
		game.bgs = Art(" Stadium");
		game.backGround = Sprite("Background", null).gameObject;
		game.playerCountry = Sprite("PlayerCountry", null);
		game.opponentCountry = Sprite("OpponentCountry", null);
		game.timerText = Text("Timer", null);
		game.playerGoalsLabel = Text("PlayerGoals", null);
		game.opponentGoalsLabel = Text("OpponentGoals", null);
		game.currentCoinDigit = Text("Coins", null);
		game.instructionText = Text("Instruction", null);
		// The sixteen animators sit under an inactive parent, each with a controller named after
		// its country. Host prints the controller names of Player and Opponent.
		GameObject animators = Make("PlayersAnimators", null, "Untagged", false);
		game.playersAnimators = new Animator[16];
		for (int i = 0; i < 16; i++)
		{
			game.playersAnimators[i] = Make(countries[i] + " Player", animators).AddComponent<Animator>();
			game.playersAnimators[i].runtimeAnimatorController = new RuntimeAnimatorController(countries[i] + " Player Animation");
		}

		// Popups and signs start inactive and are listed in panels, so Host prints the ones that
		// are open.
		game.pausePanel = Popup("Pause");
		foreach (string tag in new[] { "Resume", "ExitTournament", "ShowInstruction" }) Button(tag, game.pausePanel);
		game.instructionPanel = Popup("Instructions");
		Button("BackInstruction", game.instructionPanel);
		game.confirmationPanel = Popup("ExitConfirmation");
		Button("MainMenu", game.confirmationPanel);
		Button("Cancel", game.confirmationPanel);
		game.getReady = Panel("GetReady");
		game.halfTime = Panel("HalfTimeSign");
		game.fullTime = Panel("FullTimeSign");
		game.extraTime = Panel("ExtraTimeSign");
		game.swipeObject = Panel("SwipeHint");
		game.jumpObject = Panel("JumpHint");
		// Pause and GameWon sit at the root, active, so they are visible and tappable from the
		// start.
		Button("Pause", null);
		Button("GameWon", null);

		InGamePowerupDisplayer powerups = Make("Powerups", null).AddComponent<InGamePowerupDisplayer>();
		powerups.halmet = Button("HalmetPowerup", powerups.gameObject);
		powerups.projectile = Button("ProjectilePowerup", powerups.gameObject);
		powerups.slowDown = Button("SlowDownPowerup", powerups.gameObject);
		powerups.Trampoline = Button("TrampolinePowerup", powerups.gameObject);
		powerups.oilBucket = Button("OilbucketPowerup", powerups.gameObject);
		// A panel under the oil bucket button: it starts hidden and is printed with the open
		// panels.
		Panel("OilOnOpponent", powerups.oilBucket);

		// The same collider is stored both here and in the game manager, so when the manager's
		// reference enables or disables it, Host.Tap sees the change.
		gameStateCollider = Make("GameStateCollider", null).AddComponent<BoxCollider2D>();
		game.gameStateCollider = gameStateCollider;

		GameObject net = Make("Net", null, "Net");
		net.AddComponent<BoxCollider2D>();
		net.AddComponent<Animator>();
		Make("NetStand", null, "Net_Stand").AddComponent<BoxCollider2D>();
		Make("TopCollider", null, "TopCollider").AddComponent<BoxCollider2D>();
		// Both walls are triggers. The ball keeps both and the opponent keeps its own wall's
		// collider.
		GameObject playerWall = Make("PlayerWall", null, "Wall");
		playerWall.AddComponent<BoxCollider2D>().isTrigger = true;
		GameObject opponentWall = Make("OpponentWall", null, "Wall");
		opponentWall.AddComponent<BoxCollider2D>().isTrigger = true;
		GameObject playerBase = Make("PlayerBase", null, "Base");
		// The bases mirror each other about x 0, as the player at x 20 and the opponent at x -20
		// do.
		playerBase.transform.position = new Vector3(22, -18.5f, 0);
		playerBase.AddComponent<CircleCollider2D>().radius = 22;
		GameObject opponentBase = Make("OpponentBase", null, "Base");
		opponentBase.transform.position = new Vector3(-22, -18.5f, 0);
		opponentBase.AddComponent<CircleCollider2D>().radius = 22;

		// One inactive Circle is shared as circlePrefeb by the player and the opponent. Each has
		// its own inactive path parent.
		GameObject circle = Make("Circle", null, "Untagged", false);
		circle.AddComponent<SpriteRenderer>();

		// The player is built before the opponent: its Start sets the limit that the opponent's
		// Start mirrors.
		GameObject player = Body("Player", "Player", 20, -15, 3);
		player.AddComponent<Animator>();
		PlayerScript playerScript = player.AddComponent<PlayerScript>();
		playerScript.circlePrefeb = circle;
		playerScript.circleParent = Make("PlayerPath", null, "Untagged", false);
		playerScript.helmet = Make("Helmet", player);
		// The trampoline is a root object at x 20, under the player's start, not a child of the
		// player.
		GameObject trampoline = Make("Trampoline", null, "Trampoline");
		trampoline.transform.position = new Vector3(20, -18, 0);
		trampoline.AddComponent<BoxCollider2D>();
		trampoline.AddComponent<Animator>();
		trampoline.AddComponent<TrampolineScript>();
		playerScript.trampolineObject = trampoline;

		GameObject opponent = Body("Opponent", "Opponent", -20, -15, 3);
		opponent.AddComponent<Animator>();
		OpponentScript opponentScript = opponent.AddComponent<OpponentScript>();
		opponentScript.circlePrefeb = circle;
		opponentScript.circleParent = Make("OpponentPath", null, "Untagged", false);
		opponentScript.player = player.transform;
		opponentScript.net = net.transform;
		opponentScript.opponentWall = opponentWall.GetComponent<BoxCollider2D>();
		playerScript.opponentScriptRef = opponentScript;

		// DummyBallScript is added first, and the ball is switched off after that.
		GameObject dummy = Body("DummyBall", "DummyBall", 110, 0, 1.5f);
		dummy.AddComponent<DummyBallScript>();
		dummy.SetActive(false);

		GameObject coin = Make("Coin", null, "Coin");
		coin.AddComponent<SpriteRenderer>();
		coin.AddComponent<CircleCollider2D>().isTrigger = true;
		CoinScript coinScript = coin.AddComponent<CoinScript>();
		coinScript.animatorRef = coin.AddComponent<Animator>();

		// The ball comes after the coin, dummy, walls, bases and opponent, so every reference
		// BallScript takes already exists. Host's ball, hit and touch commands find it by the name
		// Ball.
		GameObject ball = Body("Ball", "Ball", 30, 10, 1.5f);
		BallScript ballScript = ball.AddComponent<BallScript>();
		ballScript.playerWall = playerWall;
		ballScript.opponentWall = opponentWall;
		ballScript.coinObject = coin;
		ballScript.dummyBall = dummy;
		ballScript.playerBase = playerBase.GetComponent<CircleCollider2D>();
		ballScript.opponeneBase = opponentBase.GetComponent<CircleCollider2D>();
		ballScript.opponentScriptRef = opponentScript;
		ballScript.playerText = Text("PlayerTouches", null);
		// The opponent's touch counter is the one that BallScript keeps.
		ballScript.opponentText = Text("OpponentTouches", null);
		opponentScript.counterText = ballScript.opponentText;
		ballScript.scoredInfo = Text("ScoredInfo", null);
		game.ball = ball;
		game.player = player;
		game.opponent = opponent;
		playerScript.ball = ball;
		opponentScript.ball = ball.transform;

		// A trigger box whose script holds the opponent's script.
		GameObject detector = Make("Detector", null);
		detector.AddComponent<BoxCollider2D>().isTrigger = true;
		detector.AddComponent<AdditionalDetectorScript>().opponentScriptRef = opponentScript;
	}
}
