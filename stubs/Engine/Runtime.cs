// Stand-in for the engine's runtime services: the virtual clock (Time), keys the host presses
// (Input), the log (Debug), scenes and URLs (Application), files under the game's Resources/
// folder, PlayerPrefs kept in memory, IMGUI that records what it drew, and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		internal static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			realtimeSinceStartup += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
		internal static Vector3? _touch;
		/// <summary>Host side: the key reads as pressed down during the next frame.</summary>
		public static void PressKey(KeyCode key) { _pressed.Add(key); }
		/// <summary>Host side: the touch is down at this screen point (pixels from the bottom left) until Release.</summary>
		public static void Touch(Vector3 screenPoint) { _touch = screenPoint; }
		public static void Release() { _touch = null; }
		public static bool GetKeyDown(KeyCode key) { return _pressed.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && _touch != null; }
		public static Vector3 mousePosition { get { return _touch ?? Vector3.zero; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		public static bool isPlaying { get { return true; } }
		public static int loadedLevel { get { return PlayerLoop.LoadedIndex; } }
		/// <summary>The scene loads at the end of the frame, as the engine does.</summary>
		public static void LoadLevel(int index) { PlayerLoop.RequestScene(PlayerLoop.SceneName(index)); }
		public static void LoadLevel(string name) { PlayerLoop.RequestScene(name); }
		public static void OpenURL(string url) { Debug.Log("[engine] open URL " + url); }
		/// <summary>Ends the run: no frame runs after it.</summary>
		public static void Quit() { Debug.Log("[engine] quit"); PlayerLoop.Quitted = true; }
	}

	/// <summary>Reads text files under the game's Resources/ folder beside the program.</summary>
	public static class Resources
	{
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static T Load<T>(string path) where T : Object
		{
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null || typeof(T) != typeof(TextAsset)) return null;
			return (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> _values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return _values.TryGetValue(key, out object v) ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { _values[key] = value; }
		public static void DeleteAll() { _values.Clear(); }
		public static void Save() { }
	}

	public sealed class GUILayoutOption { }

	/// <summary>Records what OnGUI drew in the last frame (Drawn) and answers a click the host queued by button text.</summary>
	public static class GUILayout
	{
		internal static readonly List<string> _clicks = new List<string>();
		public static readonly List<string> Drawn = new List<string>();

		/// <summary>Host side: the next button whose text starts with this answers true.</summary>
		public static void Click(string textStart) { _clicks.Add(textStart); }

		static void Draw(string text) { Drawn.Add(text); }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static void Box(string text, params GUILayoutOption[] options) { Draw(text); }
		public static void Label(string text, params GUILayoutOption[] options) { Draw(text); }

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			Draw(text);
			string click = _clicks.FirstOrDefault(text.StartsWith);
			return click != null && _clicks.Remove(click);
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;
		internal float _until;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public class PropertyAttribute : Attribute { }
	public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
	public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}
