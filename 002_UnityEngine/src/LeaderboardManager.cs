/// <summary>Submits the sum of the best zone scores at the selected hardness to that hardness's leaderboard.</summary>
public static class LeaderboardManager
{
	public static void submitScore()
	{
		long total = 0;
		for (int planet = 1; planet <= GameManager.PLANETS; planet++)
		{
			for (int zone = 0; zone < GameManager.ZONES; zone++)
			{
				total += PrefManager.getZoneScore(planet, zone, GameManager.selectedHardness);
			}
		}
		AndroidPlugin.GameServices.Leaderboards.submitScore("leaderboard_" + GameManager.HARDNESS[GameManager.selectedHardness].ToLower(), total);
	}
}
