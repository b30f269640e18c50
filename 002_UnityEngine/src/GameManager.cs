using UnityEngine;

/// <summary>
/// The selected planet (from 1), zone (from 0) and hardness (0 to 3), the stars collected in the
/// level, and the difficulty each hardness gives the enemies.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static readonly string[] HARDNESS = { "Easy", "Medium", "Hard", "Extreme" };

	private static readonly float[] ENEMY_HEALTH = { 1f, 1.5f, 2f, 3f };
	private static readonly float[] ENEMY_FIRE_RATE = { 1f, 1.25f, 1.5f, 2f };
	private static readonly float[] ENEMY_BULLET_SPEED = { 1f, 1.15f, 1.3f, 1.5f };

	public const int PLANETS = 3;
	public const int ZONES = 10;

	public static int selectedPlanet = 1;
	public static int selectedZone = 0;
	public static int selectedHardness = 0;

	public static bool runOnce = true;
	public static bool ask4RateOnce = true;

	/// <summary>The beat of the level's last ship event, set when the level file is loaded.</summary>
	public static float lastBeatsOfLevel;

	private static GameManager _instance;

	public static GameManager Instance
	{
		get { return _instance; }
	}

	public int collectedStars { get; private set; }

	private void Awake()
	{
		_instance = this;
	}

	/// <summary>The last zone of each planet is its boss.</summary>
	public bool isBossLevel()
	{
		return selectedZone == ZONES - 1;
	}

	public void collectStar()
	{
		collectedStars++;
	}

	public void resetCollectedStars()
	{
		collectedStars = 0;
	}

	public float getEnemyHealth(float p_max_health)
	{
		return p_max_health * ENEMY_HEALTH[selectedHardness];
	}

	public float getEnemyFireRate()
	{
		return ENEMY_FIRE_RATE[selectedHardness];
	}

	public float getEnemyBulletSpeed()
	{
		return ENEMY_BULLET_SPEED[selectedHardness];
	}

	/// <summary>After a planet's last zone comes the next planet's first.</summary>
	public void nextZone()
	{
		selectedZone++;
		if (selectedZone >= ZONES)
		{
			selectedZone = 0;
			selectedPlanet++;
		}
	}

	/// <summary>Opens the zone after the selected one; after the last planet, the next hardness starts over.</summary>
	public void unlockNextZone()
	{
		if (selectedZone < ZONES - 1)
		{
			PrefManager.unlockZone(selectedPlanet, selectedZone + 1, selectedHardness);
		}
		else if (selectedPlanet < PLANETS)
		{
			PrefManager.unlockZone(selectedPlanet + 1, 0, selectedHardness);
		}
		else if (selectedHardness < HARDNESS.Length - 1)
		{
			PrefManager.unlockZone(1, 0, selectedHardness + 1);
		}
	}
}
