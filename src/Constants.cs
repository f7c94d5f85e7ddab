/*
 * Holds static values shared across scripts: match and tournament goals and coins, powerup prizes,
 * per-level lists and shuffled position arrays.
 */
using UnityEngine;
using System.Collections.Generic;

public class Constants : MonoBehaviour {

	/// <summary>
	/// The fields are static, so they keep their values between scenes.
	/// </summary>
	public static int currentPanel = 0;
	public static int currentTournamentCoins = 0;
	public static int currentBgId = 0;
	public static int currentGoalsOfPlayer = 0;
	public static int currentGoalsOfOpponent = 0;
	public static int totalGoalsOfPlayer = 0;
	public static int totalGoalsOfOpponent = 0;
	public static int currentPlayerPosition;
	public static int opponentPlayerIndex;
	public static int currentPowerup;
	public static int matchPlayed = -1;
	public static List<int> blackList_level1 = new List<int>();
	public static List<int> blackList_level2 = new List<int>();
	public static List<int> blackList_level3 = new List<int>();
	public static List<int> blackList_level4 = new List<int>();
	public static bool isHalfTimeCompleted = false;
	/// <summary>
	/// Prize values rise by 50 per powerup, from 100 for the helmet to 300 for the oil bucket.
	/// </summary>
	public static int prizePowerupHelmet = 100;
	public static int prizePowerupProjectile = 150;
	public static int prizePowerupSlowDown = 200;
	public static int prizePowerupTrampoline = 250;
	public static int prizePowerupOilBucket = 300;
	public static bool matchWon = false;
	public static bool tournamentWon = false;
	public static float maxXLimit = 0f;
	public static int[] shuffeledPositionList_level1;
	public static int[] shuffeledPositionList_level2;
	public static int[] shuffeledPositionList_level3;
	public static int[] shuffeledPositionList_level4;
}
