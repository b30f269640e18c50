/*
 * Checks game rules in isolation: saved progress and stars, when the rating prompt is due, and how
 * zones unlock. It also covers how hardness scales enemies, how score chains multiply, and how the
 * music clock pauses. Tests that read saved counters start with PlayerPrefs.DeleteAll so the
 * counts begin at zero. The others load the Game scene with Play.Scene and use its singletons.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void SavedProgressKeepsTheBestAndTotalsStarsPerPlanet()
	{
		PlayerPrefs.DeleteAll();
		// Arguments are value, planet, zone, hardness. Best values win: score 500 stays after 300,
		// and stars 2 stay after 1.
		PrefManager.updateZoneScore(500, 1, 2, 1);
		PrefManager.updateZoneScore(300, 1, 2, 1);
		PrefManager.updateZoneStars(2, 1, 2, 1);
		PrefManager.updateZoneStars(1, 1, 2, 1);
		// Planet 1 at hardness 1 totals 2 (zone 2) + 3 (zone 9) = 5; stars on planet 2 or at
		// hardness 0 are not counted.
		PrefManager.updateZoneStars(3, 1, 9, 1);
		PrefManager.updateZoneStars(3, 2, 0, 1);
		PrefManager.updateZoneStars(3, 1, 0, 0);
		Assert.Equal((500, 2), (PrefManager.getZoneScore(1, 2, 1), PrefManager.getZoneStars(1, 2, 1)));
		Assert.Equal(5, PrefManager.getTotalPlanetStar(1, 1));
		// Each call returns the running count: 1, 2, 3.
		Assert.Equal(new[] { 1, 2, 3 }, Enumerable.Range(0, 3).Select(_ => PrefManager.collectPowerUp()));
		PrefManager.setMaxPower(2);
		// After setMaxPower(2), getMaxPower(1) is false and getMaxPower(2) is true.
		Assert.Equal((false, true), (PrefManager.getMaxPower(1), PrefManager.getMaxPower(2)));
	}

	[Fact]
	public void RatingIsAskedAtTheThirdLaunchThenEveryFifthAndAtTheFifthGoodJobThenEveryTenth()
	{
		PlayerPrefs.DeleteAll();
		// Where calls each method once per element, so the kept numbers are call counts. Launches
		// ask at 3, then every fifth (8, 13). Good jobs ask at 5, then every tenth (15, 25).
		Assert.Equal(new[] { 3, 8, 13 }, Enumerable.Range(1, 15).Where(_ => PrefManager.showAsk4RateAtLaunch()));
		Assert.Equal(new[] { 5, 15, 25 }, Enumerable.Range(1, 25).Where(_ => PrefManager.showAsk4RateAtGoodJob()));
	}

	[Fact]
	public void ZonesUnlockInOrderAcrossPlanetsThenTheNextHardness()
	{
		PlayerPrefs.DeleteAll();
		Play.Scene("Game");
		GameManager game = GameManager.Instance;
		// Zone 0 of planet 1 at hardness 2 is open on empty saves.
		Assert.True(PrefManager.isZoneUnlocked(1, 0, 2));
		(GameManager.selectedPlanet, GameManager.selectedZone, GameManager.selectedHardness) = (1, 8, 2);
		// From zone 8, unlocking opens zone 9 at the same hardness only. Zone 9 is the boss level,
		// and the zone after it is zone 0 of planet 2.
		game.unlockNextZone();
		Assert.True(PrefManager.isZoneUnlocked(1, 9, 2) && !PrefManager.isZoneUnlocked(1, 9, 1));
		game.nextZone();
		Assert.True(game.isBossLevel());
		game.unlockNextZone();
		game.nextZone();
		Assert.Equal((2, 0, false, true), (GameManager.selectedPlanet, GameManager.selectedZone, game.isBossLevel(), PrefManager.isZoneUnlocked(2, 0, 2)));
		(GameManager.selectedPlanet, GameManager.selectedZone) = (3, 9);
		game.unlockNextZone();
		Assert.True(PrefManager.isZoneUnlocked(1, 0, 3) && !PrefManager.isZoneUnlocked(4, 0, 2));
	}

	[Fact]
	public void DifficultyGrowsWithHardness()
	{
		Play.Scene("Game");
		// Rows are hardness 0 to 3, columns health for base 10, fire rate and bullet speed.
		// Hardness 0 keeps 10, 1 and 1, and each step up raises all three.
		float[][] byHardness = Enumerable.Range(0, 4).Select(h =>
		{
			GameManager.selectedHardness = h;
			return new[] { GameManager.Instance.getEnemyHealth(10f), GameManager.Instance.getEnemyFireRate(), GameManager.Instance.getEnemyBulletSpeed() };
		}).ToArray();
		Assert.Equal(10f, byHardness[0][0]);
		Assert.Equal(new[] { 1f, 1f }, byHardness[0].Skip(1));
		for (int h = 1; h < 4; h++) Assert.All(Enumerable.Range(0, 3), i => Assert.True(byHardness[h][i] > byHardness[h - 1][i]));
	}

	[Fact]
	public void ScoreChainsMultiplyUntilTheyLapse()
	{
		Play.Scene("Game");
		Score score = Score.Instance;
		// The nth event of a chain scores n times its value: 100 + 200 + 300 = 600.
		score.PushScoringEvent(100f);
		score.PushScoringEvent(100f);
		score.PushScoringEvent(100f);
		Assert.Equal(600, score.score);
		// After 2.1 s the chain has lapsed, so 100 counts once (700). EndChain lapses it at once,
		// so 50 gives 750.
		Play.Wait(2.1f);
		score.PushScoringEvent(100f);
		Assert.Equal(700, score.score);
		score.EndChain();
		score.PushScoringEvent(50f);
		Assert.Equal(750, score.score);
		score.resetScore();
		Assert.Equal(0, score.score);
	}

	[Fact]
	public void TheMusicClockRunsInBeatsAndStopsWhenPaused()
	{
		Play.Scene("Game");
		// One frame gives a music delta of 0.04 and a fixed delta of 0.02.
		PlayerLoop.Frame();
		TimeHelper clock = TimeHelper.Instance;
		Assert.Equal((0.04f, 0.02f), (clock.MusicDeltaTime, clock.MusicFixedDeltaTime));
		// Pause zeroes both deltas and timeScale and pauses Utils2.Timer, whose time then stays
		// fixed through waits.
		clock.Pause();
		PlayerLoop.Frame();
		Assert.Equal((0f, 0f, 0f), (clock.MusicDeltaTime, clock.MusicFixedDeltaTime, Time.timeScale));
		Assert.True(Utils2.Timer.paused);
		float frozen = Utils2.Timer.getTime();
		Play.Wait(0.5f);
		Assert.Equal(frozen, Utils2.Timer.getTime());
		clock.Unpause();
		// Slowing for 1 s brings timeScale to about 0.7 after 0.3 s. ResetTime then sets it back
		// to 1.
		clock.Slow(true, 1f);
		Play.Wait(0.3f);
		Assert.InRange(Time.timeScale, 0.65f, 0.75f);
		clock.ResetTime();
		Assert.Equal(1f, Time.timeScale);
		clock.Pause();
		// Loading a scene while paused also restores timeScale 1 and unpauses the timer.
		PlayerLoop.LoadScene("Home");
		Assert.Equal((1f, false), (Time.timeScale, Utils2.Timer.paused));
	}
}
