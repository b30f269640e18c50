using System;
using System.Linq;
using UnityEngine;

/// <summary>Starts the game's scenes as the example host builds them, on fresh saved progress.</summary>
static class Play
{
	public static void Scene(string scene, int planet = 1, int zone = 0, int hardness = 0)
	{
		PlayerLoop.Reset();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(1);
		AndroidPlugin.GameServices.signOut();
		Utils2.Timer.paused = false;
		GameManager.selectedPlanet = planet;
		GameManager.selectedZone = zone;
		GameManager.selectedHardness = hardness;
		GameManager.runOnce = true;
		GameManager.ask4RateOnce = false;
		InAppManager.adsRemoved = false;
		LoadingUI.nextScene = LoadingUI.NextScene.Home;
		Scenes.Register();
		PlayerLoop.LoadScene(scene);
	}

	public static void Wait(float seconds) { PlayerLoop.Run(seconds); }

	public static void Tap(MenuButton.ButtonType type) { Tap(type.ToString()); }

	/// <summary>A tap on the shown button of that type, or on the object of that name.</summary>
	public static void Tap(string name)
	{
		Host.Tap(name);
		PlayerLoop.Frame();
	}

	/// <summary>The touch is down at this pixel of the 600 x 1000 screen.</summary>
	public static void Touch(float x, float y)
	{
		Input.Touch(new Vector3(x, y, 0));
		PlayerLoop.Frame();
	}

	public static void Release()
	{
		Input.Release();
		PlayerLoop.Frame();
	}

	public static void Back()
	{
		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Frame();
	}

	public static string Output(Action action) { return Recorder.Output(action); }

	public static GameObject Find(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(go => go.name == name);
	}

	/// <summary>Each of the four ships is hit by an enemy ship, once the last one's respawn is over.</summary>
	public static void LoseAllShips()
	{
		for (int i = 1; i <= 4; i++)
		{
			Host.Contact("Ship_" + i, "EnemyShip");
			Wait(1.2f);
		}
	}

	/// <summary>Plays a level with these continues used, and loses every ship.</summary>
	public static void LoseTheLevel(int continuesUsed = 0)
	{
		Scene("Game");
		UnityAdsManager.unityAdsRetrys = continuesUsed;
		Wait(3f);
		LoseAllShips();
		Wait(5f);
	}

	/// <summary>Runs the level to its end and the good-job screen's buttons, the laser downing an enemy and the star picked up on the way,
	/// and an enemy ship hitting the main ship once the end ship is in.</summary>
	public static void ToGoodJob()
	{
		Scene("Game");
		Wait(3.5f);
		Touch(300, 300);
		Host.Contact("Enemy_Small", "FriendlyBullet");
		Host.Contact("Star", "Player");
		Release();
		Wait(7f);
		Host.Contact("Ship_1", "EnemyShip");
		Wait(9f);
	}
}
