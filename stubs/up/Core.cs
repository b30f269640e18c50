// Stand-in for the device side of the plugin's Java class up/Core: device facts come from this
// machine, fixed device flags are false, screens and toasts print what they would show, and local
// alerts are kept in memory. kryp/dkryp are the device's own cipher: this stand-in implements none
// and returns the text unchanged. Callbacks go to the object named AndroidEventHandler by method
// name with one string argument, as the device sends them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace up
{
	public static class Core
	{
		static readonly List<(long time, string title, string content, string trackPage)> _alerts = new List<(long, string, string, string)>();

		internal static void Print(string text) { Console.WriteLine("[device] " + text); }

		internal static void Callback(string method, string arg)
		{
			GameObject receiver = GameObject.Find("AndroidEventHandler");
			if (receiver == null) Print("no AndroidEventHandler to receive " + method);
			else receiver.SendMessage(method, arg);
		}

		/// <summary>The binary payload format the plugin reads: little-endian integers, int32-length-prefixed UTF-8 strings and byte arrays, base64.</summary>
		internal sealed class Payload
		{
			readonly MemoryStream _stream = new MemoryStream();
			public Payload Int(int v) { _stream.Write(BitConverter.GetBytes(v), 0, 4); return this; }
			public Payload Short(short v) { _stream.Write(BitConverter.GetBytes(v), 0, 2); return this; }
			public Payload Long(long v) { _stream.Write(BitConverter.GetBytes(v), 0, 8); return this; }
			public Payload Bool(bool v) { _stream.WriteByte((byte)(v ? 1 : 0)); return this; }
			public Payload Bytes(byte[] v) { Int(v == null ? 0 : v.Length); if (v != null) _stream.Write(v, 0, v.Length); return this; }
			public Payload Str(string v) { return Bytes(Encoding.UTF8.GetBytes(v ?? "")); }
			public override string ToString() { return Convert.ToBase64String(_stream.ToArray()); }
		}

		static string[] Locale()
		{
			string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
			string[] parts = lang.Split('.')[0].Split('_');
			return parts.Length == 2 ? parts : new[] { "en", "US" };
		}

		static Assembly App { get { return Assembly.GetEntryAssembly() ?? typeof(Core).Assembly; } }

		public static bool IsLexibox() { return false; }
		public static bool IsFunTab2() { return false; }
		public static bool IsGoogleTV() { return false; }
		public static bool IsAmazon() { return false; }
		public static bool HasFacebookApp() { return false; }
		public static bool UseNearby() { return false; }
		public static bool getVerbose() { return false; }
		public static bool getDebug() { return false; }
		public static bool getThrowError() { return false; }
		public static float getScreenDensity() { return 1f; }
		public static float getDPI(float value) { return value * getScreenDensity(); }
		public static string getGLExtensions() { return ""; }
		public static int getLibBuildDate() { return int.Parse(File.GetLastWriteTimeUtc(typeof(Core).Assembly.Location).ToString("yyyyMMdd")); }
		public static string getLibVersion() { return typeof(Core).Assembly.GetName().Version.ToString(); }
		public static string getLanguage() { return Locale()[0]; }
		public static string getCountry() { return Locale()[1]; }
		public static string getLocale() { return Locale()[0] + "_" + Locale()[1]; }
		public static string getPackageName() { return App.GetName().Name; }
		/// <summary>No Android here: SDK level 0.</summary>
		public static int getAndroidSDKVersion() { return 0; }
		public static string getAppVersionName() { return App.GetName().Version.ToString(); }
		public static int getAppVersionCode() { return App.GetName().Version.Major; }
		public static string getUniqueID() { return Environment.MachineName; }

		public static void setFullScreenAsync() { Print("full screen requested"); }
		public static void showGooglePlayGamePage() { Print("show the Play Games page"); }
		public static void showBrowser(string url) { Print("browser: " + url); }
		public static void email(string mailto, string subject, string body) { Print("email to " + mailto + ": " + subject + " / " + body); }
		public static void share(string msg, string subject, string title, string facebookUrl) { Print("share '" + title + "' (" + subject + "): " + msg + " " + facebookUrl); }
		public static void showToast(string text) { Print("toast: " + text); }
		public static string kryp(string text) { return text; }
		public static string dkryp(string text) { return text; }

		public static void addAlert(long time, string title, string content, string trackPage)
		{
			_alerts.Add((time, title, content, trackPage));
			Print("alert at " + time + ": " + title);
		}

		public static void clearAlerts() { _alerts.Clear(); }

		public static void loadAlerts()
		{
			Payload payload = new Payload().Int(_alerts.Count);
			foreach (var a in _alerts) payload.Long(a.time).Str(a.title).Str(a.content).Str(a.trackPage);
			Callback("Core_onAlertsLoaded", payload.ToString());
		}
	}
}
