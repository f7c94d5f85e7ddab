/*
 * Drives matches through the host's text commands and checks three things: the described screen,
 * the static Constants and the saved counters that the game's scripts update. Game.Start gives
 * each test a new temporary preferences file and resets the game's writable static fields, so no
 * test sees another's state. Most tests reach a serve with Game.ToMatch, then feed taps, swipes,
 * waits, ball placements, hits and touches. They read results from the returned text or from
 * components looked up by object name.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MatchTests
{
	[Fact]
	public void TheFirstMatchStartsWithTheTutorialAndLaterMatchesWithout()
	{
		// tutorialSeen: false leaves the instruction flag unset in the new preferences, so this
		// first match has to run the swipe tutorial.
		Game.Start(tutorialSeen: false);
		Game.Do("tap Play", "tap Japan", "tap ContinueToPlayerInfo", "tap StartGame");
		// Read once StartGame has been tapped; that country's name must then appear both in the
		// scene description and as the OpponentCountry sprite name.
		string opponent = Scenes.countries[Constants.opponentPlayerIndex];
		// After 2.1 seconds the hint is open with the first instruction, and each later
		// instruction appears only after the swipe the previous one asked for.
		string start = Game.Do("wait 2.1");
		Assert.Contains("open: SwipeHint", start);
		Assert.Contains("Instruction: Swipe left and right to move", start);
		Assert.Contains("background Japan Stadium, Player Japan Player Animation, Opponent " + opponent + " Player Animation", start);
		Assert.Equal(opponent, Game.Get<SpriteRenderer>("OpponentCountry").sprite.name);
		Assert.Contains("Instruction: Swipe up to jump", Game.Do("swipe left"));
		Assert.Contains("Instruction: Hit ball with head", Game.Do("swipe up"));
		// Another 3.1 seconds after the last instruction, the clock shows a full 00:45 half and
		// the flag is already saved, which the second match relies on.
		Assert.Contains("Timer: 00:45", Game.Do("wait 3.1"));
		Assert.True(DataManagerScript.isInstructionShown());

		// The second match is reached through GameWon; with the flag set, 2.1 seconds shows no
		// instruction text and one more second shows the clock.
		Game.Do("tap GameWon", "tap MatchWonPlayButton", "tap ContinueToPlayerInfo", "tap StartGame");
		Assert.DoesNotContain("Instruction:", Game.Do("wait 2.1"));
		Assert.Contains("Timer: 00:45", Game.Do("wait 1"));
	}

	[Fact]
	public void SwipesMoveThePlayerWithinItsHalfAndJumpOnlyWhileTouchIsAllowed()
	{
		Game.Start();
		// One swipe left, one second after StartGame, leaves the player at x = 20.
		Game.Do("tap Play", "tap ContinueToPlayerInfo", "tap StartGame", "wait 1", "swipe left");
		Transform player = Game.Find("Player").transform;
		Assert.Equal(20, player.position.x);
		// Three swipes right stop at Constants.maxXLimit, which the next assert pins at 44.444 -
		// 3; the powerup test shows the same limit becoming 44.444 - 4.5 when the head radius
		// grows from 3 to 4.5.
		Game.Do("wait 2.1", "swipe right", "swipe right", "swipe right");
		Assert.Equal(Constants.maxXLimit, player.position.x, 3);
		Assert.Equal(44.444f - 3, Constants.maxXLimit, 2);
		// Five swipes left from the right limit end at x = 3, so the player does not cross that
		// lower bound of its half.
		Game.Do("swipe left", "swipe left", "swipe left", "swipe left", "swipe left");
		Assert.Equal(3, player.position.x, 3);
		// A swipe up sets the jump velocity to exactly 22.
		Game.Do("swipe up");
		Assert.Equal(22, player.rigidbody2D.velocity.y);
		// Escape pauses the match, so the following swipe right is ignored and the player stays at
		// 3.
		Game.Do("key escape", "swipe right");
		Assert.Equal(3, player.position.x, 3);
	}

	[Fact]
	public void TheGroundScoresForTheOtherSideAndTheNextServeGoesToTheLoser()
	{
		Game.Start();
		Game.ToMatch();
		string opponent = Scenes.countries[Constants.opponentPlayerIndex];
		// A ball sent into OpponentBase counts as a goal for Brazil, the player's country.
		string goal = Game.Do("ball -10 -17 0 -5", "hit OpponentBase");
		Assert.Contains("ScoredInfo: Brazil Scored", goal);
		Assert.Contains("PlayerGoals: 1", goal);
		Rigidbody2D ball = Game.Get<Rigidbody2D>("Ball");
		// The chase test shows the opponent's half is negative x. After the player's goal the ball
		// restarts at negative x moving right; after the opponent's goal it is the mirror, so each
		// serve starts on the side that conceded.
		Game.Do("wait 1.6");
		Assert.True(ball.transform.position.x < 0 && ball.velocity.x > 0);
		Assert.Contains("ScoredInfo: " + opponent + " Scored", Game.Score(false));
		Assert.True(ball.transform.position.x > 0 && ball.velocity.x < 0);

		// Three player hits in a row are counted; a fourth is a foul that gives the opponent a
		// goal, taking its tally from 1 to 2.
		Assert.Contains("PlayerTouches: 3", Game.Do("ball 15 0 0 0", "hit Player", "hit Player", "hit Player"));
		string foul = Game.Do("hit Player");
		Assert.Contains("ScoredInfo: Foul", foul);
		Assert.Contains("OpponentGoals: 2", foul);
	}

	[Fact]
	public void ABallLastTouchedByThePlayerTakesTheCoinOnce()
	{
		Game.Start();
		Game.ToMatch();
		// A coin touched before any player contact gives nothing. After a player hit it adds 5 to
		// the saved coins and to the tournament's coin count, and a second touch passes through.
		Assert.Contains("Coins: 0", Game.Do("touch Coin"));
		string taken = Game.Do("ball 15 0 0 0", "hit Player", "touch Coin");
		Assert.Contains("Coins: 5", taken);
		Assert.Contains("> sound: CoinCollectSound", taken);
		Assert.Equal(5, DataManagerScript.getCurrentCoin());
		Assert.Equal(5, Constants.currentTournamentCoins);
		Assert.Contains("passes Coin without contact", Game.Do("touch Coin"));
		Assert.Equal(5, DataManagerScript.getCurrentCoin());
	}

	[Fact]
	public void HalfTimeShowsTheScoreInSceneZeroAndTheSecondHalfKeepsIt()
	{
		Game.Start();
		// Chile checks that the country's stadium background survives the trip to scene 0 at half
		// time.
		Game.ToMatch("Chile");
		Game.Score(true);
		// 47 seconds runs out the 45-second clock and shows the sign with an offerwall ad and
		// sound; 3 more seconds load scene 0 with the half-time panel holding the score so far.
		string sign = Game.Do("wait 47");
		Assert.Contains("HalfTimeSign", sign);
		Assert.Contains("> ad: offerwall shown", sign);
		Assert.Contains("> sound: HalftimeSound", sign);
		string panel = Game.Do("wait 3");
		Assert.Contains("scene 0 | open: HalfTime", panel);
		Assert.Contains("HalfTimePlayerGoals: 1", panel);
		// The second half keeps the first half's goal and resets the clock to 00:45.
		string second = Game.Do("tap StartGame", "wait 3.1");
		Assert.Contains("PlayerGoals: 1", second);
		Assert.Contains("background Chile Stadium", second);
		Assert.Contains("Timer: 00:45", second);
	}

	[Fact]
	public void FullTimeDecidesTheResultAddsTheTotalsAndShowsTheInterstitial()
	{
		Game.Start();
		Game.ToMatch();
		Game.Score(true);
		Game.Score(false);
		// The halves end 1-1 and 1-0, so the tournament totals become 2 for the player and 1 for
		// the opponent. A Default interstitial is shown at full time.
		Game.Do("wait 47", "wait 3", "tap StartGame", "wait 3.1");
		Game.Score(true);
		string full = Game.Do("wait 47");
		Assert.Contains("FullTimeSign", full);
		Assert.Contains("> sound: MatchWon_FulltimeSound", full);
		Assert.Contains("> ad: interstitial shown (Default)", full);
		Assert.Equal(new[] { 2, 1 }, new[] { Constants.totalGoalsOfPlayer, Constants.totalGoalsOfOpponent });
		Assert.Contains("open: MatchResult", Game.Do("wait 3"));
		// Panel 2 follows a regular full-time result, against 3 after extra time in the next test;
		// the half-time flag is cleared for the next match.
		Assert.Equal(2, Constants.currentPanel);
		Assert.False(Constants.isHalfTimeCompleted);
	}

	[Fact]
	public void ATieAfterTheSecondHalfGoesToExtraTimeWhereTheFirstGoalEndsTheMatch()
	{
		Game.Start();
		Game.ToMatch();
		Game.Do("wait 47", "wait 3", "tap StartGame", "wait 3.1");
		// After goalless halves, the second half's clock ends in the extra-time sign instead of
		// the full-time one.
		string extra = Game.Do("wait 46.5");
		Assert.Contains("ExtraTimeSign", extra);
		Assert.Contains("> sound: ExtratimeSound", extra);
		Assert.DoesNotContain("FullTimeSign", extra);
		Game.Do("wait 3");
		// In extra time a single goal, here the opponent's, ends the match at once.
		Assert.Contains("FullTimeSign", Game.Do("ball 10 -17 0 -5", "hit PlayerBase"));
		Assert.Contains("open: MatchResult", Game.Do("wait 3"));
		Assert.Equal(3, Constants.currentPanel);
	}

	[Fact]
	public void PauseStopsTheClockAndTheExitQuestionLeavesForTheMainMenu()
	{
		Game.Start();
		Game.ToMatch();
		// While paused, five seconds pass with the clock held at 00:45 and the music paused.
		string paused = Game.Do("key escape", "wait 5");
		Assert.Contains("open: Pause", paused);
		Assert.Contains("> sound paused: GamePlayMusic", paused);
		Assert.Contains("Timer: 00:45", paused);
		// A second escape closes the pause, shown as an empty open list; 1.5 seconds later the
		// clock reads 00:44 and the music restarts.
		string resumed = Game.Do("key escape", "wait 1.5");
		Assert.Contains("open: \n", resumed);
		Assert.Contains("Timer: 00:44", resumed);
		Assert.Contains("> sound: GamePlayMusic", resumed);

		// The exit question stacks over the pause; escape or Cancel close only the question, while
		// MainMenu loads scene 0 and sets matchPlayed to -1.
		Assert.Contains("open: Pause, ExitConfirmation", Game.Do("tap Pause", "tap ExitTournament"));
		Assert.Contains("open: Pause\n", Game.Do("key escape", "wait 1"));
		Assert.Contains("open: Pause\n", Game.Do("tap ExitTournament", "tap Cancel", "wait 1"));
		Assert.Contains("scene 0 | open: MainMenu", Game.Do("tap ExitTournament", "tap MainMenu"));
		Assert.Equal(-1, Constants.matchPlayed);
	}

	[Fact]
	public void TheInstructionsOpenAndCloseOverThePause()
	{
		Game.Start();
		Game.ToMatch();
		Assert.Contains("open: Pause, Instructions", Game.Do("tap Pause", "tap ShowInstruction"));
		// BackInstruction closes only the popup, leaving the pause open.
		Assert.Contains("open: Pause\n", Game.Do("tap BackInstruction", "wait 1"));
		// Escape closes grown instructions with no shrink; opened again, they still grow from zero.
		Game.Do("tap ShowInstruction", "wait 1", "key escape", "wait 1", "key escape", "key escape", "tap ShowInstruction");
		Assert.True(Game.Find("InstructionsPopup").transform.localScale.x < 0.5f);
	}

	[Fact]
	public void TimedPowerupsRunOutHelmetProjectileAndSlowDown()
	{
		Game.Start();
		// With no helmet held, its button is gray; the three grants only show in play after
		// Restart rereads the preferences.
		Assert.Contains("HalmetPowerup (gray)", Game.ToMatch());
		DataManagerScript.addToCurrentHalmets(1);
		DataManagerScript.addToCurrentProjectile(1);
		DataManagerScript.addToCurrentSlowDown(1);
		Game.Restart();
		Game.ToMatch();
		CircleCollider2D head = Game.Get<CircleCollider2D>("Player");
		// Using the helmet grays its button and grows the head radius from 3 to 4.5, so the right
		// limit drops to 44.444 - 4.5.
		Assert.Contains("HalmetPowerup (gray)", Game.Do("tap HalmetPowerup", "swipe right", "swipe right", "swipe right"));
		Assert.Equal(4.5f, head.radius);
		Assert.Equal(44.444f - 4.5f, head.transform.position.x, 2);
		// With the projectile powerup, a player hit shows PlayerPath; ten seconds later both timed
		// effects have run out.
		Game.Do("tap ProjectilePowerup", "ball 15 0 0 0", "hit Player");
		Assert.True(Game.Find("PlayerPath").activeSelf);
		Game.Do("wait 10");
		Assert.Equal(3, head.radius);
		Assert.False(Game.Get<BallScript>("Ball").isProjectilePowerupActive);

		Game.Score(true);
		// Half a second after the slow-down tap, the placed ball is still above y = 10 with
		// gravityScale 0; 30 seconds later the opponent's slow-down flag is off.
		Game.Do("tap SlowDownPowerup", "ball 1 5 0 0", "wait 0.5");
		Transform ball = Game.Find("Ball").transform;
		Assert.True(ball.position.y > 10 && Game.Get<Rigidbody2D>("Ball").gravityScale == 0);
		Game.Do("wait 30");
		Assert.False(Game.Get<OpponentScript>("Opponent").IsSlowDownPowerUpActive);
	}

	[Fact]
	public void CountedPowerupsOilBucketSlowsTheOpponentAndTheTrampolineSavesOneBall()
	{
		Game.Start();
		// Four trampolines and five oil buckets are granted, then read back through Restart.
		DataManagerScript.addToCurrentTrampoline(4);
		DataManagerScript.addToCurrentOilBucket(5);
		Game.Restart();
		Game.ToMatch();
		Rigidbody2D opponent = Game.Get<Rigidbody2D>("Opponent");
		// One oil bucket is spent (5 to 4) and the overlay opens. The chasing opponent moves at 10
		// instead of the 35 seen in the chase test, and the overlay is gone 30 seconds later.
		Assert.Contains("open: OilOnOpponent", Game.Do("tap OilbucketPowerup", "touch OpponentWall", "ball -10 0 0 0", "wait 0.1"));
		Assert.Equal(4, DataManagerScript.getcurrentOilBucket());
		Assert.Equal(10, opponent.velocity.x);
		Assert.DoesNotContain("OilOnOpponent", Game.Do("wait 30"));

		// One trampoline is spent (4 to 3). It stops the next PlayerBase goal, sends the ball up
		// at 40 and is used up, so the following PlayerBase hit scores.
		Assert.Contains("TrampolinePowerup (gray)", Game.Do("tap TrampolinePowerup"));
		Assert.Equal(3, DataManagerScript.getcurrentTrampoline());
		Assert.Contains("OpponentGoals: 0", Game.Do("ball 20 -17 0 -5", "hit PlayerBase"));
		Game.Do("hit Trampoline");
		Assert.Equal(40, Game.Get<Rigidbody2D>("Ball").velocity.y);
		Assert.False(TrampolineScript.isTrampolineActive);
		Assert.Equal(2, Game.Get<Animator>("Trampoline").GetInteger("AnimationState"));
		Assert.Contains("OpponentGoals: 1", Game.Do("hit PlayerBase"));
	}

	[Fact]
	public void TheOpponentChasesTheBallOnItsHalfWithinItsLimit()
	{
		Game.Start();
		Game.ToMatch();
		Rigidbody2D opponent = Game.Get<Rigidbody2D>("Opponent");
		// The opponent stays still until OpponentWall is touched, then runs toward the ball at 35
		// either way. It stops at its limit near x = -39.9 and stays still while the ball is at
		// positive x.
		Game.Do("ball -10 0 0 0", "wait 0.1");
		Assert.Equal(0, opponent.velocity.x);
		Game.Do("touch OpponentWall", "wait 0.1");
		Assert.Equal(35, opponent.velocity.x);
		Game.Do("ball -60 0 0 0", "wait 0.1");
		Assert.Equal(-35, opponent.velocity.x);
		opponent.transform.position = new Vector3(-39.9f, -15, 0);
		Game.Do("wait 0.1");
		Assert.Equal(0, opponent.velocity.x);
		opponent.transform.position = new Vector3(-20, -15, 0);
		Game.Do("ball 10 0 0 0", "wait 0.1");
		Assert.Equal(0, opponent.velocity.x);
	}

	[Fact]
	public void AReturnOffAHighDifficultyOpponentCanComeBackStronger()
	{
		// Seed 3 and USA fix the random draws. Each opponent return leaves the ball at (30, 30) or
		// at 1.5 times that, (45, 45), and both must occur within 40 tries.
		Game.Start(seed: 3);
		Game.ToMatch("USA");
		Rigidbody2D ball = Game.Get<Rigidbody2D>("Ball");
		int stronger = 0, plain = 0;
		for (int i = 0; i < 40; i++)
		{
			Game.Do("ball -20 -5 -30 30", "hit Opponent");
			if (ball.velocity == new Vector2(45, 45)) stronger++;
			if (ball.velocity == new Vector2(30, 30)) plain++;
			Game.Do("hit Player");
		}
		Assert.Equal(40, stronger + plain);
		Assert.InRange(stronger, 1, 39);
	}

	[Fact]
	public void GameWonWinsTheMatchAtOnce()
	{
		Game.Start();
		Game.ToMatch();
		// GameWon skips play: scene 0 loads with the won result, its button and sound, and that
		// button leads to the bracket display.
		string result = Game.Do("tap GameWon");
		Assert.Contains("scene 0 | open: MatchResult", result);
		Assert.Contains("MatchWonPlayButton", result);
		Assert.Contains("> sound: MatchWonSound", result);
		Assert.True(Constants.matchWon);
		Assert.Contains("open: TournamentDisplay, Bracket", Game.Do("tap MatchWonPlayButton"));
	}

	[Fact]
	public void EachMatchEventPlaysItsSound()
	{
		Game.Start();
		// Each event's sound is checked in the text returned by the command that caused it.
		string start = Game.ToMatch();
		Assert.Contains("> sound: GamePlayMusic", start);
		Assert.Contains("> sound: GetReadySound", start);
		Assert.Contains("> sound: BallBounceSound", Game.Do("ball 15 0 0 0", "hit Player"));
		Assert.Contains("> sound: BallBounceSound", Game.Do("ball -15 0 0 0", "hit Opponent"));
		string miss = Game.Score(false);
		Assert.Contains("> sound: GoalMissSound", miss);
		Assert.Contains("> sound: GroundTouchSound", miss);
		Assert.Contains("> sound: GoalSound", Game.Score(true));
	}

	[Fact]
	public void CoinsPowerupsCountryAndTheTutorialSurviveARestart()
	{
		// Starts with 300 coins and no tutorial seen. It buys an oil bucket, picks Japan, plays
		// through the tutorial and takes a coin, and Restart then rereads the same preferences
		// file.
		Game.Start(tutorialSeen: false, coins: 300);
		Game.Do("tap Shop", "tap BuyOilBucket", "tap BuyPowerup", "tap Back", "tap Japan", "tap ContinueToPlayerInfo", "tap StartGame",
			"wait 2.1", "swipe left", "swipe up", "wait 3.1", "ball 15 0 0 0", "hit Player", "touch Coin");
		Assert.Contains("Coins: 5", Game.Restart());
		// 9 is Japan's player index; one oil bucket purchase gives five.
		Assert.Equal(new[] { 9, 5 }, new[] { DataManagerScript.getCurrentPlayerIndex(), DataManagerScript.getcurrentOilBucket() });
		Assert.Contains("SelectedCountry: Japan", Game.Do("tap Play"));
		string match = Game.Do("tap ContinueToPlayerInfo", "tap StartGame", "wait 2.1");
		// The tutorial flag and the oil buckets survive the restart, so no instruction shows and
		// the button is not gray.
		Assert.DoesNotContain("Instruction:", match);
		Assert.DoesNotContain("OilbucketPowerup (gray)", match);
	}
}
