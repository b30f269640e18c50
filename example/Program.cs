using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the game here: loads a scene and feeds the user's steps (taps on buttons by type, the Back
/// key, 2D contacts, waiting), printing what the game logs and does.
/// </summary>
static class Program
{
	static readonly Dictionary<GameObject, bool> Shown = new Dictionary<GameObject, bool>();

	static int Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "plugin")
		{
			PluginExample.Run();
			return 0;
		}
		Scenes.Register();
		for (int i = 0; i < args.Length; i++)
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
				case "contact":
					Host.Contact(step[1], step[2]);
					Run(1);
					break;
				case "wait":
					Run((int)Math.Round(float.Parse(step[1]) / PlayerLoop.FrameTime));
					break;
				default:
					Console.Error.WriteLine("usage: plugin | home | game <planet> <zone> <hardness>, then tap:<ButtonType> back contact:<object>:<tag> wait:<seconds>");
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

	/// <summary>Prints each screen that came or went.</summary>
	static void Watch()
	{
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
	/// <summary>NGUI's OnClick on the shown button of that type.</summary>
	public static void Tap(string type)
	{
		MenuButton button = UnityEngine.Object.FindObjectsOfType<MenuButton>().FirstOrDefault(b => b.type.ToString() == type);
		if (button == null) Console.WriteLine("(no " + type + " button is shown)");
		else button.SendMessage("OnClick", null);
	}

	/// <summary>A 2D contact from a collider with this tag, as the physics engine delivers it.</summary>
	public static void Contact(string name, string tag)
	{
		GameObject[] objects = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToArray();
		GameObject target = objects.FirstOrDefault(go => go.name == name + "(Clone)") ?? objects.FirstOrDefault(go => go.name == name);
		if (target == null)
		{
			Console.WriteLine("(no " + name + " on screen)");
			return;
		}
		GameObject other = new GameObject(tag) { tag = tag };
		Collider2D collider = other.AddComponent<CircleCollider2D>();
		if (tag == "FriendlyBullet") other.AddComponent<PlayerBullet>().Damage = 10f;
		if (tag != "Player") other.AddComponent<PooledGameobject>();
		target.SendMessage("OnTriggerEnter2D", collider, SendMessageOptions.DontRequireReceiver);
		UnityEngine.Object.Destroy(other);
	}
}
