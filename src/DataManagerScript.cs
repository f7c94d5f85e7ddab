/*
 * Stores each saved value as an int in PlayerPrefs under its own key, reading 0 when unset. Each
 * add method reads the current value and writes the sum, so subtract and reduce are the same add
 * with a negative amount. For example, 300 coins followed by SubtractToCurrentCoin(100) writes
 * 200.
 */
using UnityEngine;

/// <summary>
/// The player's saved progress, kept in PlayerPrefs so that it survives a restart: the country, the
/// tutorial seen, the coins and the count of each power-up.
/// </summary>
public class DataManagerScript : MonoBehaviour {

	/// <summary>
	/// Before any flag is picked, this returns 0, the first entry of Scenes.countries.
	/// </summary>
	public static int getCurrentPlayerIndex()
	{
		return PlayerPrefs.GetInt("CurrentPlayerIndex", 0);
	}

	public static void setCurrentPlayerIndex(int index)
	{
		PlayerPrefs.SetInt("CurrentPlayerIndex", index);
	}

	public static bool isInstructionShown()
	{
		// Only a stored 1 counts as seen. An unset key or any other value reads as not seen.
		return PlayerPrefs.GetInt("InstructionShown", 0) == 1;
	}

	public static void setInstructionShown()
	{
		PlayerPrefs.SetInt("InstructionShown", 1);
	}

	public static int getCurrentCoin()
	{
		return PlayerPrefs.GetInt("Coins", 0);
	}

	public static void AddToCurrentCoin(int value)
	{
		PlayerPrefs.SetInt("Coins", getCurrentCoin() + value);
	}

	public static void SubtractToCurrentCoin(int value)
	{
		AddToCurrentCoin(-value);
	}

	public static int getCurrentHalmets()
	{
		return PlayerPrefs.GetInt("Halmets", 0);
	}

	public static void addToCurrentHalmets(int value)
	{
		PlayerPrefs.SetInt("Halmets", getCurrentHalmets() + value);
	}

	public static int getcurrentProjectile()
	{
		return PlayerPrefs.GetInt("Projectile", 0);
	}

	public static void addToCurrentProjectile(int value)
	{
		PlayerPrefs.SetInt("Projectile", getcurrentProjectile() + value);
	}

	public static int getcurrentSlowDown()
	{
		return PlayerPrefs.GetInt("SlowDown", 0);
	}

	public static void addToCurrentSlowDown(int value)
	{
		PlayerPrefs.SetInt("SlowDown", getcurrentSlowDown() + value);
	}

	public static int getcurrentTrampoline()
	{
		return PlayerPrefs.GetInt("Trampoline", 0);
	}

	public static void addToCurrentTrampoline(int value)
	{
		PlayerPrefs.SetInt("Trampoline", getcurrentTrampoline() + value);
	}

	public static void reduceCurrentTrampoline()
	{
		addToCurrentTrampoline(-1);
	}

	public static int getcurrentOilBucket()
	{
		return PlayerPrefs.GetInt("OilBucket", 0);
	}

	public static void addToCurrentOilBucket(int value)
	{
		PlayerPrefs.SetInt("OilBucket", getcurrentOilBucket() + value);
	}

	public static void reduceCurrentOilBucket()
	{
		addToCurrentOilBucket(-1);
	}
}
