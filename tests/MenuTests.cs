/*
 * Checks the screens around matches: player selection, the tournament bracket and each round's
 * opponent, results and retries, leaving a tournament, the shop with its coin purchases, and the
 * promotion buttons. Each test starts a new process with Game.Start. It then reads the described
 * screen, Constants and the saved counters after host commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuPlayOpensThePlayerSelectWhereAFlagIsSavedAsThePlayersCountry()
	{
		Assert.Contains("open: MainMenu", Game.Start());
		Assert.Contains("open: PlayerSelect", Game.Do("tap Play"));
		// France is player index 6; continuing to player info sets matchPlayed to 0, and the panel
		// names the player by country.
		Assert.Contains("SelectedCountry: France", Game.Do("tap France"));
		Assert.Equal(6, DataManagerScript.getCurrentPlayerIndex());
		string info = Game.Do("tap ContinueToPlayerInfo");
		Assert.Equal(0, Constants.matchPlayed);
		Assert.Contains("open: PlayerInfo", info);
		Assert.Contains("PlayerName: France", info);
	}

	[Fact]
	public void TheBracketGivesEachMatchItsOpponentFromTheGroupsToTheFinal()
	{
		// Seed 7 fixes the shuffle.
		Game.Start(seed: 7);
		Assert.Contains("Spain(you)", Game.Do("tap Play", "tap Spain", "tap ContinueToPlayerInfo"));
		int[] slots = Constants.shuffeledPositionList_level1;
		// Spain is 13, and its group is the block of four level-1 slots containing it: the index
		// is rounded down to a multiple of 4, so index 6 gives slots 4 to 7.
		int group = Array.IndexOf(slots, 13) / 4 * 4;
		List<int> opponents = new List<int>();
		Game.Do("tap StartGame", "wait 3.1");
		// Six matches are checked, five won through GameWon. The first three opponents are Spain's
		// group mates in slot order, later ones are absent from that round's blacklist, and the
		// final pairs Spain with the sixth.
		for (int match = 0; match < 6; match++)
		{
			Assert.Equal(match, Constants.matchPlayed);
			opponents.Add(Constants.opponentPlayerIndex);
			Assert.Contains("Opponent " + Scenes.countries[Constants.opponentPlayerIndex] + " Player Animation", Host.Describe());
			if (match < 5) Game.WinAndContinue();
		}
		Assert.Equal(slots.Skip(group).Take(4).Where(c => c != 13), opponents.Take(3));
		Assert.Equal(new[] { 8, 4 }, new[] { Constants.blackList_level1.Count, Constants.blackList_level2.Count });
		Assert.DoesNotContain(opponents[3], Constants.blackList_level1);
		Assert.DoesNotContain(opponents[4], Constants.blackList_level2);
		Assert.DoesNotContain(opponents[5], Constants.blackList_level3);
		Assert.DoesNotContain(opponents[3], slots.Skip(group).Take(4));
		int[] finalists = new[] { 13, opponents[5] }.OrderBy(c => c).ToArray();
		Assert.Equal(finalists, Constants.shuffeledPositionList_level4.OrderBy(c => c));

		// The final lost, retried, then won: each enable of the bracket at matchPlayed 5 keeps its two.
		Game.Halves(0, 1);
		// Losing and retrying the final keeps two countries in the level-3 blacklist and the same
		// finalists.
		Game.Do("tap MatchLoosePlayButton", "tap ConfirmRetry", "tap StartGame", "wait 3.1");
		Assert.Equal(2, Constants.blackList_level3.Count);
		string[] rounds = Game.Do("tap GameWon", "tap MatchWonPlayButton").Split('\n');
		Assert.Equal(2, Constants.blackList_level3.Count);
		Assert.Equal(finalists, Constants.shuffeledPositionList_level4.OrderBy(c => c));
		// The bracket lines then mark 8, 4 and 2 countries out in the group, quarter-final and
		// semi-final rounds.
		Assert.Equal(8, Regex.Count(rounds.First(l => l.Contains("Bracket:")), "\\(out\\)"));
		Assert.Equal(4, Regex.Count(rounds.First(l => l.Contains("QuarterFinal:")), "\\(out\\)"));
		Assert.Equal(2, Regex.Count(rounds.First(l => l.Contains("SemiFinal:")), "\\(out\\)"));
	}

	[Fact]
	public void ALostMatchShowsItsResultAndARetryReplaysTheRoundForTwentyFiveCoins()
	{
		// 100 coins cover one retry at 25, leaving 75.
		Game.Start(coins: 100);
		Game.ToMatch();
		int opponent = Constants.opponentPlayerIndex;
		// The opponent scores once in the first half, so the result shows a loss with only the
		// lose button.
		string result = Game.Halves(0, 1);
		Assert.Contains("open: MatchResult", result);
		Assert.Contains("MatchLoosePlayButton", result);
		Assert.DoesNotContain("MatchWonPlayButton", result);
		Assert.Contains("ResultOpponentGoals: 1", result);
		Assert.Contains("ResultPlayerCountry: Brazil", result);
		Assert.Contains("ResultOpponentCountry: " + Scenes.countries[opponent], result);
		Assert.Contains("> sound: MatchLostSound", result);
		Assert.Equal(Scenes.countries[opponent] + " Player", Game.Get<SpriteRenderer>("ResultOpponentImage").sprite.name);

		// CancelRetry closes the question; ConfirmRetry charges the coins and replays the round at
		// matchPlayed 0 against the same opponent.
		Assert.Contains("open: MatchResult, Retry", Game.Do("tap MatchLoosePlayButton"));
		Assert.DoesNotContain("Retry", Game.Do("tap CancelRetry"));
		string retry = Game.Do("tap MatchLoosePlayButton", "tap ConfirmRetry");
		Assert.Contains("open: PlayerInfo", retry);
		Assert.Equal(75, DataManagerScript.getCurrentCoin());
		Assert.Equal(0, Constants.matchPlayed);
		Assert.Equal(opponent, Constants.opponentPlayerIndex);
	}

	[Fact]
	public void ExitTournamentAsksFirstAndMainMenuEndsTheTournament()
	{
		Game.Start();
		Game.Do("tap Play", "tap ContinueToPlayerInfo");
		// The question plays a sound that Cancel stops while restoring player info.
		string asked = Game.Do("tap ExitTournament");
		Assert.Contains("ExitConfirmation", asked);
		Assert.Contains("> sound: ExitConfirmationSound", asked);
		string cancelled = Game.Do("tap Cancel");
		Assert.Contains("open: PlayerInfo, Bracket\n", cancelled);
		Assert.Contains("> sound stopped: ExitConfirmationSound", cancelled);
		// MainMenu ends the tournament: matchPlayed goes to -1 and the level-1 list to null.
		Assert.Contains("open: MainMenu", Game.Do("tap ExitTournament", "tap MainMenu"));
		Assert.Equal(-1, Constants.matchPlayed);
		Assert.Null(Constants.shuffeledPositionList_level1);

		Game.ToMatch();
		// Leaving from half time goes back to player info instead, at panel 4, keeping matchPlayed
		// 0.
		Assert.Contains("open: HalfTime", Game.Do("wait 47", "wait 3"));
		Assert.Contains("open: PlayerInfo", Game.Do("tap ExitTournament"));
		Assert.Equal(4, Constants.currentPanel);
		Assert.Equal(0, Constants.matchPlayed);
	}

	[Fact]
	public void WinningTheFinalShowsTheTournamentsTotals()
	{
		Game.Start();
		Game.ToMatch();
		// The GameWon matches add no goals, so the totals are those of the 2-0 final, and the five
		// coins come from one coin taken in the final.
		for (int match = 0; match < 5; match++) Game.WinAndContinue();
		Game.Do("ball 15 0 0 0", "hit Player", "touch Coin");
		Game.Halves(2, 0);
		string won = Game.Do("tap MatchWonPlayButton");
		Assert.True(Constants.tournamentWon);
		Assert.Contains("open: TournamentWon, Bracket\nbuttons: MainMenu\n", won);
		Assert.Contains("TotalGoalsOfPlayer: 2", won);
		Assert.Contains("TotalGoalsOfOpponent: 0", won);
		Assert.Contains("TournamentCoins: 5", won);
	}

	[Fact]
	public void TheShopOpensAPowerupsInfoAndBuysIt()
	{
		// The helmet costs 100, so 120 coins leave 20. Once one is held its button grays and opens
		// no info, and CancelPowerup buys nothing.
		Assert.Contains("ShopCoins: 120", Game.Start(coins: 120) + Game.Do("tap Shop"));
		Assert.Contains("PowerupInfoText: Helmet: 100 coins", Game.Do("tap BuyHalmet"));
		string bought = Game.Do("tap BuyPowerup");
		Assert.DoesNotContain("PowerupInfo", bought);
		Assert.Contains("ShopCoins: 20", bought);
		Assert.Contains("BuyHalmet (gray)", bought);
		Assert.Equal(1, DataManagerScript.getCurrentHalmets());
		Assert.DoesNotContain("PowerupInfo", Game.Do("tap BuyHalmet"));
		Game.Do("tap BuyProjectile");
		Assert.DoesNotContain("PowerupInfo", Game.Do("tap CancelPowerup"));
		Assert.Equal(0, DataManagerScript.getcurrentProjectile());
		Assert.Contains("open: Shop\n", Game.Do("tap GetCoins", "tap BacktoShop"));
	}

	[Fact]
	public void APowerupIsBoughtOnlyWhenNoneIsHeldAndTheCoinsCoverItInItsQuantity()
	{
		Game.Start(coins: 240);
		// 240 coins do not cover the trampoline, so nothing changes.
		Game.Do("tap Shop", "tap BuyTrampoline", "tap BuyPowerup");
		Assert.Equal(0, DataManagerScript.getcurrentTrampoline());
		Assert.Equal(240, DataManagerScript.getCurrentCoin());
		DataManagerScript.AddToCurrentCoin(1000);
		// With 1240 coins, the trampoline gives four and the oil bucket five. The second
		// trampoline tap buys nothing while one is held, and 1240 - 690 = 550 is spent.
		Game.Do("tap BuyTrampoline", "tap BuyPowerup", "tap BuyOilBucket", "tap BuyPowerup", "tap BuyTrampoline", "tap BuyPowerup");
		Assert.Equal(new[] { 4, 5, 690 }, new[] { DataManagerScript.getcurrentTrampoline(), DataManagerScript.getcurrentOilBucket(), DataManagerScript.getCurrentCoin() });

		Game.Do("tap MainMenu");
		Game.ToMatch();
		// The half-time shop grays the held trampoline and sells Slow Down for 200, leaving 490,
		// and that powerup is usable in the second half.
		string halfTime = Game.Do("wait 47", "wait 3");
		Assert.Contains("BuyTrampoline2 (gray)", halfTime);
		Assert.Contains("PowerupInfo2Text: Slow Down: 200 coins", Game.Do("tap BuySlowDown2"));
		Assert.Contains("BuySlowDown2 (gray)", Game.Do("tap BuyPowerup2"));
		Assert.Equal(new[] { 1, 490 }, new[] { DataManagerScript.getcurrentSlowDown(), DataManagerScript.getCurrentCoin() });
		Assert.DoesNotContain("SlowDownPowerup (gray)", Game.Do("tap StartGame"));
	}

	[Fact]
	public void TheCoinsShopAsksTheStoreAndAddsCoinsOnlyWhenPaid()
	{
		Game.Start(coins: 10);
		Assert.Contains("CoinsShop", Game.Do("tap Shop", "tap GetCoins"));
		// An unpaid store answer adds nothing. Once answersPaid is set, pack 3 adds 3000: 10
		// becomes 3010.
		Assert.Contains("> store: purchase coins_pack_2, unpaid", Game.Do("tap Buy_Coins_2"));
		Assert.Equal(10, DataManagerScript.getCurrentCoin());
		StoreBilling.answersPaid = true;
		Game.Do("tap Buy_Coins_3");
		Assert.Equal(3010, DataManagerScript.getCurrentCoin());
		string closed = Game.Do("tap Close_IAP");
		Assert.DoesNotContain("CoinsShop", closed);
		Assert.Contains("ShopCoins: 3010", closed);
	}

	[Fact]
	public void PromotionButtonsOpenTheirStorePages()
	{
		Game.Start();
		// Each of the three promotion buttons logs one page opening; Application.OpenURL only
		// logs.
		string opened = Game.Do("tap promotion", "tap promotionJurrasic", "tap promotionBangBike");
		Assert.Equal(3, Regex.Count(opened, "> open page: https://play.google.com/store/apps/details\\?id=com.example.promo"));
	}
}
