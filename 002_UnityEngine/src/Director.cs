/*
 * Runs one level. It loads the level's list of timed ship events and advances a level clock each
 * frame from the music delta time. It spawns each event's ship once the clock passes that event's
 * beat. StartGame either resets the clock and event cursor or, for a continue, keeps them, and
 * after an ended game it also restores time, inputs, squadron and UI. GameBegin then hands control
 * to the player and starts or resumes the music. Pausing stops the time helper and music, freezing
 * stops only the level clock and input, and endGame saves results and submits achievements,
 * leaderboard score and cloud saves.
 */
using System;
using UnityEngine;

public class Director : MonoBehaviour
{
	/// <summary>
	/// Static, so every Director shares it. StartGame clears it, and Update forces the level-end
	/// ship only while it is false.
	/// </summary>
	public static bool endEventActivated = false;

	public Boss currentBoss;

	/// <summary>
	/// True from StartGame until GameBegin. While it is true, Update skips the level-end check.
	/// </summary>
	public bool gameStart;

	/// <summary>
	/// GetCurrentLevelPath replaces every "%1d" with the planet and "%2d" with zone + 1, each
	/// padded to two digits.
	/// </summary>
	private const string FILE_NAME = "Levels/Planet%1d/P%1d_Level%2d";

	/// <summary>
	/// Set true by a fresh StartGame and cleared by looseShip. checkAchievements reads it for the
	/// per-hardness achievement for losing no ship.
	/// </summary>
	private bool _noShipLoosed;

	private bool _shipChanged;

	/// <summary>
	/// Remembers whether the last StartGame was a continue, so GameBegin resumes the music rather
	/// than starting it.
	/// </summary>
	private bool _continueGame;

	private static Director _instance;

	private LevelContainer _level_container;

	private EventTimer _timer;

	/// <summary>
	/// Cursor into the level container's Events. CommitShipSpawn clamps it to the last index, so
	/// _remaining_ships_events is what ends the spawn loops.
	/// </summary>
	private int _current_ship_index;

	private int _remaining_ships_events;

	public static Director Instance
	{
		get
		{
			return _instance;
		}
	}

	/// <summary>
	/// Level clock in music time. It grows only while ProgressPaused is false, and is compared with
	/// each event's Beats and with the level's last beat.
	/// </summary>
	public float Time
	{
		get;
		private set;
	}

	/// <summary>
	/// Sums the music delta time even while ProgressPaused holds Time still.
	/// </summary>
	public float musicTime
	{
		get;
		private set;
	}

	public bool isGameEnded
	{
		get;
		set;
	}

	public bool gamePaused
	{
		get;
		set;
	}

	public bool gameFreezed
	{
		get;
		private set;
	}

	public bool hasShield
	{
		get;
		set;
	}

	/// <summary>
	/// While true, Update leaves Time unchanged, so no further events spawn. It is toggled by
	/// pauseTimeline and resumeTimeline.
	/// </summary>
	public bool ProgressPaused
	{
		get;
		set;
	}

	/// <summary>
	/// The singleton is registered before StartGame loads the level. A nonzero editor time skip
	/// then drops every event earlier than that time without spawning it and sets the clock there.
	/// </summary>
	private void Awake()
	{
		Director._instance = this;
		this.StartGame();
		if (EditorTimeSkip.Instance.TimeSkip != 0f)
		{
			this.ReachPoint(EditorTimeSkip.Instance.TimeSkip);
		}
	}

	private void Start()
	{
		InGameUIEventHandler.Instance.setActive(false);
		MusicSource.Instance.SoundEnabled = PrefManager.soundEnabled;
		SoundManager.Instance.noMusic = !PrefManager.musicEnabled;
		SoundManager.Instance.noSound = !PrefManager.soundEnabled;
	}

	/// <summary>
	/// The while loop spawns several ships in one frame when the clock passes several beats.
	/// Example: Time moves from 10.0 to 10.5 with events at 10.2 and 10.4, so both spawn and the
	/// cursor advances by two.
	/// </summary>
	private void Update()
	{
		this.Time += ((!this.ProgressPaused) ? TimeHelper.Instance.MusicDeltaTime : 0f);
		this.musicTime += TimeHelper.Instance.MusicDeltaTime;
		while (this._remaining_ships_events > 0 && this._level_container.Events[this._current_ship_index].Beats < this.Time)
		{
			this.SpawnShip();
		}
		// Once the clock passes the last beat during play, with no end event active and the game
		// not ended, the level-end ship is taken from the pool.
		if (MusicalTime.getBeatsTime(this.Time) > GameManager.lastBeatsOfLevel && !Director.endEventActivated && !this.isGameEnded && !this.gameStart)
		{
			PluginScript.Instance.track("game/forceendofgame");
			Pool.Instance.GetInstance("Level_End_Ship_Going");
		}
	}

	/// <summary>
	/// The time helper stops and the pause button hides in every case. The pause menu, music and
	/// ambience are handled only while the game has not ended.
	/// </summary>
	public void PauseGame()
	{
		PlayerInputs.Instance.forceMouseUp();
		TimeHelper.Instance.Pause();
		InGameUIEventHandler.Instance.pause.hide();
		if (!this.isGameEnded)
		{
			PauseUI.Instance.show();
			MusicSource.Instance.PauseDefaultMusic();
			SoundMaestro.Instance.StopSoundAmbience();
		}
		this.gamePaused = true;
	}

	public void ResumeGame()
	{
		PlayerInputs.Instance.clearForceMouse();
		TimeHelper.Instance.Unpause();
		if (!this.isGameEnded)
		{
			InGameUIEventHandler.Instance.setActive(true);
			InGameUIEventHandler.Instance.pause.show();
			MusicSource.Instance.ResumeDefaultMusic();
			SoundMaestro.Instance.PlaySoundAmbiance();
		}
		this.gamePaused = false;
	}

	/// <summary>
	/// Puts the first ship back, removes its shield, silences music and locks input and ship
	/// selection before a fresh StartGame reloads the level.
	/// </summary>
	public void RestartGame()
	{
		Squadron.Instance.SetActiveShip(0);
		Squadron.Instance.MainShipController.Shield.deactivate();
		MusicSource.Instance.StopMusics();
		MusicSource.Instance.SoundEnabled = false;
		PlayerInputs.Instance.Activated = false;
		ShipSelector.Instance.setEnabled(false);
		InGameUIEventHandler.Instance.setActive(false);
		this.StartGame();
	}

	/// <summary>
	/// A boss level clears only the squadron's screen, keeping the scrolled blocks. Other levels
	/// clear the whole stage. StartGame(true) then keeps the clock and cursor, and the continue
	/// ship is pulled from the pool.
	/// </summary>
	public void RestartGameAfterContinue()
	{
		if (!GameManager.Instance.isBossLevel())
		{
			this.clearStage();
		}
		else
		{
			Squadron.Instance.clearScreen(false);
		}
		PlayerInputs.Instance.Activated = false;
		ShipSelector.Instance.setEnabled(false);
		this.StartGame(true);
		Pool.Instance.GetInstance("Level_Continue_Ship_Coming");
	}

	public void StartGame()
	{
		this.StartGame(false);
	}

	/// <summary>
	/// With cont false the level is reloaded and all progress reset. With cont true, Time and the
	/// event cursor are kept so play resumes where it stopped. The second block runs only after an
	/// ended game.
	/// </summary>
	public void StartGame(bool cont)
	{
		Director.endEventActivated = false;
		PlayerInputs.Instance.InputInterpreter.clearMouse();
		PlayerInputs.Instance.Start();
		this._continueGame = cont;
		this.gameStart = true;
		if (!cont)
		{
			this.Time = 0f;
			this.musicTime = 0f;
			this._noShipLoosed = true;
			this._shipChanged = false;
			this.hasShield = false;
			this.clearStage();
			// Loads the level file for the selected planet and zone. All of its events start
			// pending, with the cursor on the first.
			this._level_container = FileSerializer.LoadFromBuild<LevelContainer>(this.GetCurrentLevelPath());
			this._level_container.Init();
			this._remaining_ships_events = this._level_container.Events.Count;
			this._current_ship_index = 0;
			GameManager.Instance.resetCollectedStars();
			Scrolling.Instance.startLevel();
			UnityAdsManager.unityAdsRetrys = 0;
			LevelProgress.Instance.init();
		}
		if (this.isGameEnded)
		{
			if (!cont)
			{
				Score.Instance.resetScore();
			}
			TimeHelper.Instance.Unpause();
			TimeHelper.Instance.Slow(false, null);
			if (!cont)
			{
				TimeHelper.Instance.ResetTime();
			}
			this.gamePaused = false;
			PlayerInputs.Instance.Activated = false;
			InGameUIEventHandler.Instance.ShipSelectEnabled = false;
			InGameUIEventHandler.Instance.setActive(false);
			InGameUIEventHandler.Instance.bomb.useBomb();
			if (!cont)
			{
				Squadron.Instance.resetAllShips();
			}
			// On a continue, one ship is released at random from the selector and restored with
			// its model, indicator and the power it had when destroyed.
			if (cont)
			{
				int shipIndex = ShipSelector.Instance.releaseRandomShip(false);
				Squadron.Instance.SetActiveShip(shipIndex, true);
				Squadron.Instance.MainShipController.GameobjectRenderer.SetActive(true);
				Squadron.Instance.MainShipController.SetActiveShipModel(shipIndex);
				ShipSelector.Instance.currentSelected = shipIndex;
				ShipSelector.Instance.indicators[shipIndex].release(false);
				ShipSelector.Instance.indicators[shipIndex].enable();
				ShipSelector.Instance.setShipPower(shipIndex, ShipSelector.Instance.getDestroyedShipPower(shipIndex));
				Squadron.Instance.updateShipPower();
			}
			Squadron.Instance.ExecuteFormation(Squadron.Instance.FormationDisperse, 0.01f);
			Squadron.Instance.MainShipController.Shield.deactivate();
			InGameUIEventHandler.Instance.BringShipSelectionPanel(false);
			this.isGameEnded = false;
			this.ProgressPaused = false;
			this.gamePaused = false;
			DebugMode.Instance.Invinciblity = false;
			Squadron.Instance.MainShip.DisableWeapons();
			this.gameFreezed = false;
			UnityEngine.Debug.Log("PLAYER INTERACTION : " + PlayerInputs.Instance.Activated);
		}
	}

	/// <summary>
	/// The tutorial shows on planet 1, zone 0 when hardness is 0 or the first level was never
	/// finished. Example: planet 2, zone 0, hardness 1 tracks "start/2-1-" plus the lower-case name
	/// at HARDNESS[1].
	/// </summary>
	public void GameStart()
	{
		if (GameManager.selectedPlanet == 1 && GameManager.selectedZone == 0 && (GameManager.selectedHardness == 0 || !PrefManager.firstLevelFinished))
		{
			TutoUI.Instance.show();
		}
		PluginScript.Instance.track(string.Concat(new object[]
		{
			"start/",
			GameManager.selectedPlanet,
			"-",
			GameManager.selectedZone + 1,
			"-",
			GameManager.HARDNESS[GameManager.selectedHardness].ToLower()
		}));
		LightManager.Instance.UpdateLight();
	}

	/// <summary>
	/// Same "planet-zone-hardness" text as the start event, with the zone counted from 1.
	/// </summary>
	public string getLevelString()
	{
		return string.Concat(new object[]
		{
			GameManager.selectedPlanet,
			"-",
			GameManager.selectedZone + 1,
			"-",
			GameManager.HARDNESS[GameManager.selectedHardness].ToLower()
		});
	}

	/// <summary>
	/// Clearing gameStart lets Update run the level-end check again, and UnfreezeGame restarts the
	/// level clock.
	/// </summary>
	public void GameBegin()
	{
		this.gameStart = false;
		MusicSource.Instance.SoundEnabled = true;
		TutoUI.Instance.hide();
		InGameUIEventHandler.Instance.bomb.addBomb(true);
		ShipSelector.Instance.setActive(true);
		ShipSelector.Instance.lockCollider.SetActive(false);
		// The player takes the controls: the touch, the ship selection and the HUD.
		this.UnfreezeGame();
		InGameUIEventHandler.Instance.setActive(true);
		SoundMaestro.Instance.PlaySoundAmbiance();
		// A fresh non-boss level starts the default music here and a fresh boss level starts none.
		// A continue resumes the paused music.
		if (!this._continueGame)
		{
			if (!GameManager.Instance.isBossLevel())
			{
				MusicSource.Instance.StartDefaultMusic();
			}
		}
		else
		{
			MusicSource.Instance.ResumeDefaultMusic();
		}
		// If the kept clock is already past the last beat, the level-end ship is spawned at once.
		if (MusicalTime.getBeatsTime(this.Time) >= GameManager.lastBeatsOfLevel)
		{
			Pool.Instance.GetInstance("Level_End_Ship_Going");
		}
	}

	/// <summary>
	/// Marks the game ended, so PauseGame and ResumeGame leave the menu and music alone from then
	/// on.
	/// </summary>
	public void endGame()
	{
		this.isGameEnded = true;
		this.forceActiveState();
		Score.Instance.EndChain();
		SoundMaestro.Instance.StopSoundAmbience();
		ShipSelector.Instance.lockCollider.SetActive(true);
		// Finishing planet 1, zone 0 sets the first-level flag that the tutorial check reads.
		if (GameManager.selectedPlanet == 1 && GameManager.selectedZone == 0)
		{
			PrefManager.firstLevelFinished = true;
		}
		// Stars and score are stored for this planet, zone and hardness before checkAchievements
		// reads the star totals.
		PrefManager.updateZoneStars(GameManager.Instance.collectedStars, GameManager.selectedPlanet, GameManager.selectedZone, GameManager.selectedHardness);
		PrefManager.updateZoneScore(Score.Instance.score, GameManager.selectedPlanet, GameManager.selectedZone, GameManager.selectedHardness);
		GameManager.Instance.unlockNextZone();
		this.sendGameDatas();
	}

	public void sendGameDatas()
	{
		this.checkAchievements();
		LeaderboardManager.submitScore();
		CloudManager.Instance.commitCloud();
		CloudManager.Instance.commitCloudIOS();
	}

	public void NextStage()
	{
		GameManager.Instance.nextZone();
		this.StartGame();
	}

	/// <summary>
	/// Unlike PauseGame, this leaves the time helper and music running and stops only the level
	/// clock, touch input and ship switching.
	/// </summary>
	public void FreezeGame()
	{
		this.gameFreezed = true;
		this.pauseTimeline();
		PlayerInputs.Instance.Activated = false;
		InGameUIEventHandler.Instance.ShipSelectEnabled = false;
	}

	public void UnfreezeGame()
	{
		this.gameFreezed = false;
		this.resumeTimeline();
		PlayerInputs.Instance.Activated = true;
		InGameUIEventHandler.Instance.ShipSelectEnabled = true;
	}

	/// <summary>
	/// The ship is taken from the pool by its prefab's PooledGameobject name, placed at the event's
	/// start position and given its angle offset. A missing prefab is logged with its bar and beat
	/// and still committed, so the loop moves past it.
	/// </summary>
	private void SpawnShip()
	{
		ShipEvent shipEvent = this._level_container.Events[this._current_ship_index];
		if (shipEvent.ShipPrefab == null)
		{
			UnityEngine.Debug.LogError(string.Concat(new object[]
			{
				"Could not find ship ",
				shipEvent.ShipName,
				" at time ",
				MusicalTime.GetBars(this.Time),
				" / ",
				MusicalTime.GetBeats(this.Time)
			}));
			this.CommitShipSpawn();
			return;
		}
		Drifter drifter = Pool.Instance.GetInstance(shipEvent.ShipPrefab.GetComponent<PooledGameobject>()).GetComponent<Drifter>();
		drifter.transform.position = shipEvent.StartPosition;
		drifter.ParentingAngleOffset = shipEvent.AngleOffset;
		drifter.InitializeParentData();
		this.CommitShipSpawn();
	}

	/// <summary>
	/// Commits, without spawning, every event earlier than p_time, then sets the clock to it.
	/// </summary>
	private void ReachPoint(float p_time)
	{
		while (this._remaining_ships_events > 0 && this._level_container.Events[this._current_ship_index].Beats < p_time)
		{
			this.CommitShipSpawn();
		}
		this.Time = p_time;
	}

	/// <summary>
	/// Example: with 3 events, the third commit leaves the cursor at 2 (the minimum of 3 and 2) and
	/// drops the remaining count to 0, which ends both loops.
	/// </summary>
	private void CommitShipSpawn()
	{
		this._current_ship_index = Mathf.Min(this._current_ship_index + 1, this._level_container.Events.Count - 1);
		this._remaining_ships_events--;
	}

	/// <summary>
	/// Example: planet 2, zone 0 gives "Levels/Planet02/P02_Level01".
	/// </summary>
	private string GetCurrentLevelPath()
	{
		int zone = GameManager.selectedZone + 1;
		return FILE_NAME.Replace("%1d", GameManager.selectedPlanet.ToString("D2")).Replace("%2d", zone.ToString("D2"));
	}

	public void forceActiveState()
	{
		this.forceActiveState(false);
	}

	/// <summary>
	/// Presses the input down, disperses the formation and hides the ship selection panel.
	/// </summary>
	public void forceActiveState(bool releaseUp)
	{
		PlayerInputs.Instance.forceMouseDown(releaseUp);
		Squadron.Instance.ExecuteFormation(Squadron.Instance.FormationDisperse, 0.01f);
		InGameUIEventHandler.Instance.BringShipSelectionPanel(false);
	}

	public void looseShip()
	{
		this._noShipLoosed = false;
	}

	public void shipChanged()
	{
		this._shipChanged = true;
	}

	public void clearStage()
	{
		Squadron.Instance.clearScreen();
		Scrolling.Instance.cleanBlocks();
	}

	public void pauseTimeline()
	{
		this.ProgressPaused = true;
	}

	public void resumeTimeline()
	{
		this.ProgressPaused = false;
	}

	/// <summary>
	/// Submits achievements from the finished run. These are one per hardness 0 to 3 when no ship
	/// was lost, and one when the ship was never changed. Zone 9 adds one per hardness for planets
	/// 1 to 3. Three or more stars add another.
	/// </summary>
	private void checkAchievements()
	{
		if (this._noShipLoosed)
		{
			if (GameManager.selectedHardness != 0)
			{
				if (GameManager.selectedHardness != 1)
				{
					if (GameManager.selectedHardness != 2)
					{
						if (GameManager.selectedHardness == 3)
						{
							AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Immortalextreme");
						}
					}
					else
					{
						AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Immortalhard");
					}
				}
				else
				{
					AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Immortalmedium");
				}
			}
			else
			{
				AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Immortaleasy");
			}
		}
		if (!this._shipChanged)
		{
			AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Ilikethisone");
		}
		if (GameManager.selectedZone == 9)
		{
			if (GameManager.selectedHardness == 0)
			{
				if (GameManager.selectedPlanet != 1)
				{
					if (GameManager.selectedPlanet != 2)
					{
						if (GameManager.selectedPlanet == 3)
						{
							AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Easythree");
						}
					}
					else
					{
						AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Easytwo");
					}
				}
				else
				{
					AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Easyone");
				}
			}
			else if (GameManager.selectedHardness == 1)
			{
				if (GameManager.selectedPlanet != 1)
				{
					if (GameManager.selectedPlanet != 2)
					{
						if (GameManager.selectedPlanet == 3)
						{
							AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Mediumthree");
						}
					}
					else
					{
						AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Mediumtwo");
					}
				}
				else
				{
					AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Mediumone");
				}
			}
			else if (GameManager.selectedHardness == 2)
			{
				if (GameManager.selectedPlanet != 1)
				{
					if (GameManager.selectedPlanet != 2)
					{
						if (GameManager.selectedPlanet == 3)
						{
							AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Hardthree");
						}
					}
					else
					{
						AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Hardtwo");
					}
				}
				else
				{
					AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Hardone");
				}
			}
			else if (GameManager.selectedHardness == 3)
			{
				if (GameManager.selectedPlanet != 1)
				{
					if (GameManager.selectedPlanet != 2)
					{
						if (GameManager.selectedPlanet == 3)
						{
							AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Extremethree");
						}
					}
					else
					{
						AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Extremetwo");
					}
				}
				else
				{
					AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Extremeone");
				}
			}
		}
		if (GameManager.Instance.collectedStars >= 3)
		{
			AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.3Stars");
		}
		// These totals are read after endGame stored this run's stars. The current planet reaching
		// 30 stars at this hardness gives the collector achievement for that hardness.
		int totalPlanetStar = PrefManager.getTotalPlanetStar(GameManager.selectedPlanet, GameManager.selectedHardness);
		if (totalPlanetStar >= 30)
		{
			if (GameManager.selectedHardness != 0)
			{
				if (GameManager.selectedHardness != 1)
				{
					if (GameManager.selectedHardness != 2)
					{
						if (GameManager.selectedHardness == 3)
						{
							AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Starscollectorextreme");
						}
					}
					else
					{
						AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Starscollectorhard");
					}
				}
				else
				{
					AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Starscollectormedium");
				}
			}
			else
			{
				AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Starscollectoreasy");
			}
		}
		// Stars of planets 1 to 3 at this hardness are summed, and 90 or more gives the
		// per-hardness star-system achievement.
		totalPlanetStar = PrefManager.getTotalPlanetStar(1, GameManager.selectedHardness);
		totalPlanetStar += PrefManager.getTotalPlanetStar(2, GameManager.selectedHardness);
		totalPlanetStar += PrefManager.getTotalPlanetStar(3, GameManager.selectedHardness);
		if (totalPlanetStar >= 90)
		{
			if (GameManager.selectedHardness != 0)
			{
				if (GameManager.selectedHardness != 1)
				{
					if (GameManager.selectedHardness != 2)
					{
						if (GameManager.selectedHardness == 3)
						{
							AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Starsystemextreme");
						}
					}
					else
					{
						AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Starsystemhard");
					}
				}
				else
				{
					AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Starsystemmedium");
				}
			}
			else
			{
				AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Starsystemeasy");
			}
		}
	}
}
