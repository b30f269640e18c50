using UnityEngine;

/// <summary>
/// The game's saved progress and settings in PlayerPrefs: best score and stars per planet, zone and
/// hardness, unlocked zones, one-time flags, sound switches, counters and the rating prompt rules.
/// </summary>
public static class PrefManager
{
	private const int ZONES = 10;

	private static string zoneKey(string what, int planet, int zone, int hardness)
	{
		return what + "_" + planet + "_" + zone + "_" + hardness;
	}

	private static bool getBool(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	private static void setBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
		PlayerPrefs.Save();
	}

	private static int increment(string key)
	{
		int value = PlayerPrefs.GetInt(key) + 1;
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
		return value;
	}

	public static bool isFirstSignIn { get { return getBool("isFirstSignIn", true); } set { setBool("isFirstSignIn", value); } }
	public static bool isFirstGame { get { return getBool("isFirstGame", true); } set { setBool("isFirstGame", value); } }
	public static bool firstLevelFinished { get { return getBool("firstLevelFinished", false); } set { setBool("firstLevelFinished", value); } }
	public static bool soundEnabled { get { return getBool("soundEnabled", true); } set { setBool("soundEnabled", value); } }
	public static bool musicEnabled { get { return getBool("musicEnabled", true); } set { setBool("musicEnabled", value); } }

	/// <summary>Keeps the best value: a lower one leaves the saved one as it is.</summary>
	private static void keepBest(string key, int value)
	{
		if (value > PlayerPrefs.GetInt(key))
		{
			PlayerPrefs.SetInt(key, value);
			PlayerPrefs.Save();
		}
	}

	public static int getZoneScore(int planet, int zone, int hardness)
	{
		return PlayerPrefs.GetInt(zoneKey("score", planet, zone, hardness));
	}

	public static void updateZoneScore(int score, int planet, int zone, int hardness)
	{
		keepBest(zoneKey("score", planet, zone, hardness), score);
	}

	public static int getZoneStars(int planet, int zone, int hardness)
	{
		return PlayerPrefs.GetInt(zoneKey("stars", planet, zone, hardness));
	}

	public static void updateZoneStars(int stars, int planet, int zone, int hardness)
	{
		keepBest(zoneKey("stars", planet, zone, hardness), stars);
	}

	/// <summary>The best stars of every zone of the planet at this hardness.</summary>
	public static int getTotalPlanetStar(int planet, int hardness)
	{
		int total = 0;
		for (int zone = 0; zone < ZONES; zone++)
		{
			total += getZoneStars(planet, zone, hardness);
		}
		return total;
	}

	/// <summary>Planet 1, zone 0 is always open.</summary>
	public static bool isZoneUnlocked(int planet, int zone, int hardness)
	{
		return (planet == 1 && zone == 0) || getBool(zoneKey("unlocked", planet, zone, hardness), false);
	}

	public static void unlockZone(int planet, int zone, int hardness)
	{
		setBool(zoneKey("unlocked", planet, zone, hardness), true);
	}

	/// <summary>Bumps the power-up total kept across sessions and returns it.</summary>
	public static int collectPowerUp()
	{
		return increment("powerUps");
	}

	public static void setMaxPower(int shipId)
	{
		setBool("maxPower_" + shipId, true);
	}

	public static bool getMaxPower(int shipId)
	{
		return getBool("maxPower_" + shipId, false);
	}

	public static void addEnnemiDestroyed()
	{
		increment("ennemiesDestroyed");
	}

	/// <summary>Counts each call; asks on the first-th one, then every every-th one after it.</summary>
	private static bool countAndAsk(string key, int first, int every)
	{
		int count = increment(key);
		return count == first || (count > first && (count - first) % every == 0);
	}

	/// <summary>Asks at the third launch, then every fifth launch.</summary>
	public static bool showAsk4RateAtLaunch()
	{
		return countAndAsk("ask4rateLaunches", 3, 5);
	}

	/// <summary>Asks at the fifth finished level, then every tenth.</summary>
	public static bool showAsk4RateAtGoodJob()
	{
		return countAndAsk("ask4rateGoodJobs", 5, 10);
	}
}
