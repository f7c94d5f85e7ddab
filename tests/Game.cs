using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as a new process would, through the host's scenes, and runs its commands.</summary>
static class Game
{
	static Dictionary<FieldInfo, object> initial;

	/// <summary>A new process with new saved preferences.</summary>
	public static string Start(int seed = 1, bool tutorialSeen = true, int coins = 0)
	{
		PlayerPrefs.path = Path.GetTempFileName();
		if (tutorialSeen) DataManagerScript.setInstructionShown();
		DataManagerScript.AddToCurrentCoin(coins);
		return Restart(seed);
	}

	/// <summary>As after a restart: every static field of the game back to its start value, the same saved preferences read again.</summary>
	public static string Restart(int seed = 1)
	{
		IEnumerable<FieldInfo> fields = typeof(Constants).Assembly.GetTypes()
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);
		if (initial == null) initial = fields.ToDictionary(f => f, f => f.GetValue(null));
		foreach (KeyValuePair<FieldInfo, object> field in initial)
			field.Key.SetValue(null, field.Value is IList list ? new List<int>(list.Cast<int>()) : field.Value);
		PlayerPrefs.path = PlayerPrefs.path;
		Random.seed = seed;
		Time.timeScale = 1;
		StoreBilling.answersPaid = false;
		Host.Start();
		return Host.Describe();
	}

	public static string Do(params string[] commands)
	{
		StringBuilder text = new StringBuilder();
		foreach (string command in commands) text.Append(Host.Run(command));
		return text.ToString();
	}

	/// <summary>From the main menu to the serve of the next match.</summary>
	public static string ToMatch(string country = "Brazil")
	{
		return Do("tap Play", "tap " + country, "tap ContinueToPlayerInfo", "tap StartGame", "wait 3.1");
	}

	public static string Score(bool player)
	{
		return Do(player ? "ball -10 -17 0 -5" : "ball 10 -17 0 -5", player ? "hit OpponentBase" : "hit PlayerBase", "wait 1.6");
	}

	/// <summary>Wins the match through the GameWon button and goes on to the next match's serve.</summary>
	public static string WinAndContinue()
	{
		return Do("tap GameWon", "tap MatchWonPlayButton", "tap ContinueToPlayerInfo", "tap StartGame", "wait 3.1");
	}

	/// <summary>Scores the goals in the first half, then plays on through half time to the full-time result.</summary>
	public static string Halves(int playerGoals, int opponentGoals)
	{
		for (int i = 0; i < playerGoals; i++) Score(true);
		for (int i = 0; i < opponentGoals; i++) Score(false);
		Do("wait 47", "wait 3", "tap StartGame", "wait 3.1");
		return Do("wait 47", "wait 3");
	}

	public static GameObject Find(string name)
	{
		return Engine.Objects.First(go => go.name == name);
	}

	public static T Get<T>(string name) where T : Component
	{
		return Find(name).GetComponent<T>();
	}
}
