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

	public static void Tap(MenuButton.ButtonType type)
	{
		Host.Tap(type.ToString());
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

	/// <summary>Each of the four ships is hit by an enemy bullet, once the last one's respawn is over.</summary>
	public static void LoseAllShips()
	{
		for (int i = 1; i <= 4; i++)
		{
			Host.Contact("Ship_" + i, "EnemyBullet");
			Wait(1.2f);
		}
	}

	/// <summary>Runs the level to its end and the good-job screen's buttons.</summary>
	public static void ToGoodJob()
	{
		Scene("Game");
		Wait(3.5f);
		Host.Contact("Enemy_Small", "FriendlyBullet");
		Host.Contact("Star", "Player");
		Wait(16f);
	}
}
