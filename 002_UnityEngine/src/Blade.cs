using UnityEngine;

/// <summary>A player shot that cuts through enemies; enough kills by one blade earn its achievement.</summary>
public class Blade : MonoBehaviour
{
	private const int KILLS_FOR_ACHIEVEMENT = 10;

	private int _destroyed_enemies;

	private void OnEnable()
	{
		_destroyed_enemies = 0;
	}

	public void addDestroyEnemy()
	{
		_destroyed_enemies++;
		if (_destroyed_enemies >= KILLS_FOR_ACHIEVEMENT)
		{
			AchievementManager.bladeAchievement();
		}
	}
}
