using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the game here: loads a scene and feeds the user's steps (taps on buttons by type or on objects
/// by name, the Back key, touches, 2D contacts, waiting), printing what the game logs and does.
/// </summary>
static class Program
{
	static readonly Dictionary<GameObject, bool> Shown = new Dictionary<GameObject, bool>();
	static string _player;

	static int Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "plugin")
		{
			PluginExample.Run();
			return 0;
		}
		Scenes.Register();
		for (int i = 0; i < args.Length && !PlayerLoop.Quitted; i++)
		{
			string[] step = args[i].Split(':');
			Console.WriteLine("> " + args[i] + (step[0] == "game" ? " " + string.Join(" ", args.Skip(i + 1).Take(3)) : ""));
			switch (step[0])
			{
				case "home":
					PlayerLoop.LoadScene("Home");
					break;
				case "game":
					GameManager.selectedPlanet = int.Parse(args[++i]);
					GameManager.selectedZone = int.Parse(args[++i]);
					GameManager.selectedHardness = int.Parse(args[++i]);
					LoadingUI.nextScene = LoadingUI.NextScene.Game;
					PlayerLoop.LoadScene("Game");
					break;
				case "tap":
					Host.Tap(step[1]);
					Run(1);
					break;
				case "back":
					Input.PressKey(KeyCode.Escape);
					Run(1);
					break;
				case "touch":
					string[] point = step[1].Split(',');
					Input.Touch(new Vector3(float.Parse(point[0]), float.Parse(point[1]), 0));
					Run(1);
					break;
				case "release":
					Input.Release();
					Run(1);
					break;
				case "contact":
					Host.Contact(step[1], step[2]);
					Run(1);
					break;
				case "wait":
					Run((int)Math.Round(float.Parse(step[1]) / PlayerLoop.FrameTime));
					break;
				default:
					Console.Error.WriteLine("usage: plugin | home | game <planet> <zone> <hardness>, then tap:<ButtonType or object> back touch:<x>,<y> release contact:<object>:<tag> wait:<seconds>");
					return 2;
			}
			Watch();
		}
		Summary();
		return 0;
	}

	static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			PlayerLoop.Frame();
			Watch();
		}
	}

	/// <summary>Prints each screen that came or went, and where the player's main ship is and what it does.</summary>
	static void Watch()
	{
		string player = null;
		if (Squadron.Instance != null)
		{
			ShipController ship = Squadron.Instance.MainShipController;
			player = ship.name + " at " + ship.transform.position + (ship.ActiveMode.Weapons.Any(w => w.activeSelf) ? ", firing" : "")
				+ (UnityEngine.Object.FindObjectOfType(typeof(PlayerBomb)) != null ? ", its bomb going off" : "");
		}
		if (player != null && player != _player) Console.WriteLine("[player] " + player);
		_player = player;
		foreach (GameObject screen in Scenes.Screens.ToArray())
		{
			bool shown = screen != null && screen.activeInHierarchy;
			if (Shown.TryGetValue(screen, out bool was) && was == shown) continue;
			if (was || shown) Console.WriteLine("[screen] " + screen.name + (shown ? " shown" : " hidden"));
			Shown[screen] = shown;
			if (screen == null) Scenes.Screens.Remove(screen);
		}
	}

	static void Summary()
	{
		Console.WriteLine("== score " + (Score.Instance != null ? Score.Instance.score : 0) + ", stars " + (GameManager.Instance != null ? GameManager.Instance.collectedStars : 0));
		for (int hardness = 0; hardness < GameManager.HARDNESS.Length; hardness++)
			for (int planet = 1; planet <= GameManager.PLANETS; planet++)
				for (int zone = 0; zone < GameManager.ZONES; zone++)
				{
					int score = PrefManager.getZoneScore(planet, zone, hardness), stars = PrefManager.getZoneStars(planet, zone, hardness);
					if (score > 0 || stars > 0 || (PrefManager.isZoneUnlocked(planet, zone, hardness) && (planet, zone) != (1, 0)))
						Console.WriteLine("== saved " + planet + "-" + (zone + 1) + "-" + GameManager.HARDNESS[hardness].ToLower() + ": best " + score + ", stars " + stars + ", unlocked " + PrefManager.isZoneUnlocked(planet, zone, hardness));
				}
	}
}

/// <summary>The user's input, as the engine delivers it.</summary>
public static class Host
{
	/// <summary>An object on screen by name, a pooled copy first; a pool's folder of that name is no object on screen.</summary>
	static GameObject Find(string name)
	{
		GameObject[] objects = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToArray();
		return objects.FirstOrDefault(go => go.name == name + "(Clone)")
			?? objects.FirstOrDefault(go => go.name == name && (go.transform.parent == null || go.transform.parent.GetComponent<Pool>() == null));
	}

	/// <summary>NGUI's OnClick on the shown button of that MenuButton.ButtonType, or on the object of that name unless its collider is off.</summary>
	public static void Tap(string name)
	{
		GameObject target = UnityEngine.Object.FindObjectsOfType<MenuButton>().FirstOrDefault(b => b.type.ToString() == name)?.gameObject ?? Find(name);
		Collider collider = target == null ? null : target.GetComponent<Collider>();
		if (target == null || (collider != null && !collider.enabled)) Console.WriteLine("(no " + name + " to tap)");
		else target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>A 2D contact on the object from the first collider on screen with that tag, as the physics engine delivers it.</summary>
	public static void Contact(string name, string tag)
	{
		GameObject target = Find(name);
		Collider2D from = UnityEngine.Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => c.enabled && c.CompareTag(tag));
		if (target == null || from == null) Console.WriteLine("(no " + (target == null ? name : tag) + " on screen)");
		else target.SendMessage("OnTriggerEnter2D", from, SendMessageOptions.DontRequireReceiver);
	}
}
