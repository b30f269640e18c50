/*
 * Plays whole levels through the Play helpers and follows the game flow from the level file to its
 * result screens. Tracking strings, sounds and achievement or score lines are checked in the
 * captured output, and progress in PrefManager. Pausing, freezing, continuing, game over and good
 * job are checked through Director, UI instances and the scene that gets loaded. Several tests
 * also require PlayerLoop.Errors to stay empty.
 */
using System.IO;
using UnityEngine;
using Xunit;
using Type = MenuButton.ButtonType;

public class LevelJobTests
{
	[Fact]
	public void ALevelPlaysFromItsFileToTheGoodJobScreenAndSavesTheProgress()
	{
		string output = Play.Output(Play.ToGoodJob);
		// The "score 100 on leaderboard_easy" line has the form
		// up.GameServices.leaderboards_submitScore prints.
		Assert.Contains("track start/1-1-easy", output);
		Assert.Contains("play sfx_ingame_explosion_small", output);
		Assert.Contains("track game/forceendofgame", output);
		Assert.Contains(".Immortaleasy\n", output);
		Assert.Contains("score 100 on leaderboard_easy", output);
		Assert.True(GoodJobUI.Instance.gameObject.activeSelf);
		Assert.True(Director.endEventActivated);
		Assert.True(Squadron.Instance.Ships.TrueForAll(ship => ship.gameObject.activeSelf));
		// Finishing is expected to save score 100 and 1 star for zone (1, 0, 0), unlock zone (1,
		// 1, 0) and set firstLevelFinished.
		Assert.Equal((100, 1), (PrefManager.getZoneScore(1, 0, 0), PrefManager.getZoneStars(1, 0, 0)));
		Assert.True(PrefManager.isZoneUnlocked(1, 1, 0));
		Assert.True(PrefManager.firstLevelFinished);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void AMissingShipIsLoggedAndItsEventUsedUp()
	{
		// The resource tree is copied file by file into a random temp folder, creating each
		// subfolder first, so the level file can be replaced without touching the real one.
		string original = Resources.Root, root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		foreach (string file in Directory.GetFiles(original, "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(root, Path.GetRelativePath(original, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		// Two ship events, listed with the later beat first: Enemy_Small at beat 2 and an unknown
		// "Nope" at beat 1.
		File.WriteAllText(Path.Combine(root, "Levels/Planet01/P01_Level03.xml"), "<LevelContainer><Events>"
			+ "<ShipEvent><Beats>2</Beats><ShipName>Enemy_Small</ShipName></ShipEvent>"
			+ "<ShipEvent><Beats>1</Beats><ShipName>Nope</ShipName></ShipEvent></Events></LevelContainer>");
		// The finally block restores Resources.Root and deletes the copy even when an assertion
		// fails.
		Resources.Root = root;
		try
		{
			string output = Play.Output(() => { Play.Scene("Game", 1, 2); Play.Wait(1.5f); });
			// Play.Scene("Game", 1, 2) is expected to load this file. Nope must only be logged,
			// Enemy_Small must still spawn, and lastBeatsOfLevel must be 2, the higher of the two
			// beats.
			Assert.Contains("Could not find ship Nope at time 0 / 1", output);
			Assert.NotNull(Play.Find("Enemy_Small(Clone)"));
			Assert.Equal(2f, GameManager.lastBeatsOfLevel);
		}
		finally
		{
			Resources.Root = original;
			Directory.Delete(root, true);
		}
	}

	[Fact]
	public void TheTouchSteersAndFiresTheMainShipAndATapOnAnIndicatorChangesShip()
	{
		Play.Scene("Game");
		Play.Touch(300, 300);
		// A touch at the very start does not fire. After 2.5 s a touch at (0, 1000) moves the main
		// ship to (-3, 5, 0) and fires.
		Assert.False(Squadron.Instance.MainShip.Weapons[0].activeSelf);
		Play.Release();
		Play.Wait(2.5f);
		ShipController first = Squadron.Instance.MainShipController;
		Play.Touch(0, 1000);
		Assert.Equal((new Vector3(-3, 5, 0), true), (first.transform.position, first.ActiveMode.Weapons[0].activeSelf));
		// Tapping Indicator_3 while a touch is held must not change the main ship.
		Play.Tap("Indicator_3");
		Assert.Same(first, Squadron.Instance.MainShipController);
		Play.Release();
		Assert.False(first.ActiveMode.Weapons[0].activeSelf);
		string output = Play.Output(() =>
		{
			// Without a touch, the same tap selects index 2 and makes Ships[2] the main ship.
			// forceMouseDown plus one frame makes it fire.
			Play.Tap("Indicator_3");
			Assert.Equal((2, true), (ShipSelector.Instance.currentSelected, Squadron.Instance.MainShipController == Squadron.Instance.Ships[2]));
			PlayerInputs.Instance.forceMouseDown(true);
			PlayerLoop.Frame();
			Assert.True(Squadron.Instance.MainShip.Weapons[0].activeSelf);
			Play.Touch(300, 500);
			Play.Release();
			Assert.False(Squadron.Instance.MainShip.Weapons[0].activeSelf);
			// Twelve more seconds reach the good job screen without an ".Ilikethisone" line.
			Play.Wait(12f);
		});
		Assert.True(GoodJobUI.Instance.gameObject.activeSelf);
		Assert.DoesNotContain(".Ilikethisone", output);
	}

	[Fact]
	public void PauseResumeFreezeAndUnfreeze()
	{
		Play.Scene("Game");
		Play.Wait(1f);
		// A pause tap one second in is expected to be ignored.
		Play.Tap(Type.INGAME_PAUSE);
		Director director = Director.Instance;
		Assert.False(director.gamePaused);
		Play.Wait(2f);
		Play.Touch(300, 300);
		Play.Tap(Type.INGAME_PAUSE);
		float time = director.Time;
		Play.Wait(1f);
		// Pausing with a touch held stops the clock, the time scale, the music, the ambiance and
		// the weapon.
		Assert.Equal((0f, time, true, false), (Time.timeScale, director.Time, PauseUI.Instance.gameObject.activeSelf, MusicSource.Instance.Source.isPlaying));
		Assert.False(SoundMaestro.Instance.ambianceSound.isPlaying || Squadron.Instance.MainShip.Weapons[0].activeSelf);
		Play.Back();
		Assert.Equal((1f, true, false, false), (Time.timeScale, MusicSource.Instance.Source.isPlaying, director.gamePaused, PauseUI.Instance.gameObject.activeSelf));
		// Back resumes the time scale and music at once, but the ambiance and weapon only after
		// one more frame.
		PlayerLoop.Frame();
		Assert.True(SoundMaestro.Instance.ambianceSound.isPlaying && Squadron.Instance.MainShip.Weapons[0].activeSelf);
		Play.Back();
		Assert.True(director.gamePaused);
		Play.Tap(Type.PAUSE_RESUME);
		Assert.False(director.gamePaused);
		director.FreezeGame();
		time = director.Time;
		Play.Wait(1f);
		Assert.Equal((time, true, false), (director.Time, director.gameFreezed, PlayerInputs.Instance.Activated));
		director.UnfreezeGame();
		Play.Wait(1f);
		// Frozen at t for 1 s, then 1 s unfrozen, the director's clock is expected at t + 2, so
		// the frozen second is counted once the game is unfrozen.
		Assert.Equal(time + 2f, director.Time, 2);
		Assert.True(PlayerInputs.Instance.Activated);
	}

	[Fact]
	public void ContinueAfterTheVideoRestartAndNextStage()
	{
		Play.LoseTheLevel();
		// Continue is expected to count one ad retry, revive the main ship and show the
		// ship-coming effect. gameStart holds for 2.5 s before inputs come back.
		Play.Tap(Type.CONTINUE_YES);
		Assert.Equal(1, UnityAdsManager.unityAdsRetrys);
		Assert.False(Director.Instance.isGameEnded);
		Assert.True(Squadron.Instance.MainShipController.gameObject.activeSelf);
		Assert.True(Play.Find("Level_Continue_Ship_Coming(Clone)").activeSelf);
		Assert.True(Director.Instance.gameStart);
		Play.Wait(2.5f);
		Assert.False(Director.Instance.gameStart);
		Assert.True(PlayerInputs.Instance.Activated);
		Director.Instance.RestartGame();
		Assert.Equal(0f, Director.Instance.Time);
		Director.Instance.NextStage();
		// NextStage from planet 1, zone 0 is expected to move to zone 1, whose level lasts 14
		// beats.
		Assert.Equal((1, 1, 14f), (GameManager.selectedPlanet, GameManager.selectedZone, GameManager.lastBeatsOfLevel));
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void GameOverRunsItsSequenceThenRetriesOrGoesHome()
	{
		// Losing is expected to play the game over music, show banner 1, hide Game and freeze the
		// director. Retry is tracked and shows the game again.
		string output = Play.Output(() => Play.LoseTheLevel(1));
		Assert.Contains("play music_gameover", output);
		Assert.Contains("banner 1 shown", output);
		Assert.True(GameOverUI.Instance.gameObject.activeSelf);
		Assert.False(Game.Instance.visible);
		Assert.True(Director.Instance.gameFreezed);
		output = Play.Output(() => { Play.Tap(Type.GAMEOVER_RETRY); Play.Wait(1f); });
		Assert.Contains("track gameover/retry/1-1-easy", output);
		Assert.True(Game.Instance.visible);
		Assert.False(Director.Instance.isGameEnded);
		Play.LoseTheLevel(1);
		// Back from game over is tracked and loads Home with NextScene.Home.
		Assert.Contains("track gameover/back/1-1-easy", Play.Output(Play.Back));
		Play.Wait(0.1f);
		Assert.Equal(("Home", LoadingUI.NextScene.Home), (PlayerLoop.LoadedScene, LoadingUI.nextScene));
	}

	[Fact]
	public void ContinueScreenNoLeadsToGameOverAndBackIsTracked()
	{
		Play.LoseTheLevel();
		Assert.True(ContinueAdsUI.Instance.gameObject.activeSelf);
		Assert.Equal("Quit", Play.Find("Quit").GetComponent<UILabel>().text);
		// Declining the continue is tracked, and game over shows after 1.5 s. Back on the continue
		// screen is tracked as "badjob/back" and leads there too.
		Assert.Contains("track video/no/1-1-easy", Play.Output(() => Play.Tap(Type.CONTINUE_NO)));
		Play.Wait(1.5f);
		Assert.False(ContinueAdsUI.Instance.gameObject.activeSelf);
		Assert.True(GameOverUI.Instance.gameObject.activeSelf);
		Play.LoseTheLevel();
		Assert.Contains("track badjob/back", Play.Output(Play.Back));
		Play.Wait(1.5f);
		Assert.True(GameOverUI.Instance.gameObject.activeSelf);
		Play.LoseTheLevel();
		// A skipped ad closes the continue screen and shows game over with its retry button.
		UnityAdsManager.Instance.UnityAdsResult(UnityEngine.Advertisements.ShowResult.Skipped);
		Assert.False(ContinueAdsUI.Instance.gameObject.activeSelf);
		Assert.True(GameOverUI.Instance.buttonRetry.gameObject.activeSelf);
		Assert.True(Director.Instance.isGameEnded);
	}

	[Fact]
	public void GoodJobShowsTheResultAndLeadsOn()
	{
		Play.ToGoodJob();
		GoodJobUI screen = GoodJobUI.Instance;
		Assert.Equal("Good job!", screen.title.GetComponent<UILabel>().text);
		Assert.Equal(("Planet 1 - Zone 1", "- Easy -"), (screen.level.GetComponent<UILabel>().text, screen.hardness.GetComponent<UILabel>().text));
		// The score is padded to ten digits, and one star is drawn at full alpha with the other
		// two at 0.2.
		Assert.Equal("0000000100", screen.score.text);
		Assert.True(screen.best.gameObject.activeSelf);
		Assert.Equal(new[] { 1f, 0.2f, 0.2f }, System.Array.ConvertAll(GoodJobUI.Instance.stars.stars, s => s.GetComponent<UIWidget>().alpha));
		Assert.Equal(0f, Time.timeScale);
		// Continue is tracked, moves the selection to zone 1 and brings the time scale back from 0
		// to 1.
		Assert.Contains("track goodjob/continue/1-1-easy", Play.Output(() => Play.Tap(Type.GOODJOB_CONTINUE)));
		Assert.Equal(1, GameManager.selectedZone);
		Assert.Equal(1f, Time.timeScale);

		Play.ToGoodJob();
		// With an out-of-range selection of planet 3, zone 9, continue is expected to go Home to
		// level select and reset the selection to (1, 0, 1).
		GameManager.selectedPlanet = 3;
		GameManager.selectedZone = 9;
		Play.Tap(Type.GOODJOB_CONTINUE);
		Assert.Equal(("Home", LoadingUI.NextScene.Level), (PlayerLoop.LoadedScene, LoadingUI.nextScene));
		Play.Wait(0.1f);
		Assert.True(!WorldSelectUI.Instance.activated && LevelSelectUI.Instance.activated);
		Assert.Equal((1, 0, 1), (GameManager.selectedPlanet, GameManager.selectedZone, GameManager.selectedHardness));
		Assert.Empty(PlayerLoop.Errors);

		Play.ToGoodJob();
		Assert.Contains("track goodjob/home/1-1-easy", Play.Output(() => Play.Tap(Type.GOODJOB_HOME)));
		Assert.Equal(("Home", LoadingUI.NextScene.Home), (PlayerLoop.LoadedScene, LoadingUI.nextScene));
	}
}
