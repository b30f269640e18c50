// Stand-in for the device side of up/GameServices, the sign-in service: it signs in locally and
// answers GameServices_onSignInSucceeded. What the game sends is kept on this machine (scores,
// achievements, events, saved games), and a load answers with that, encoded as the device does.
// Nothing is made up that a server would send: no other players, quests or requests.
using System.Collections.Generic;
using System.Linq;

namespace up
{
	/// <summary>
	/// Signs in locally and keeps what the game sends in memory: the best score per leaderboard (a
	/// lower score never replaces a higher one), unlocked achievements, summed achievement steps
	/// and event counts, app-state bytes per key, and saved-game bytes per file name. Load calls
	/// answer through Core.Callback with a base64 Core.Payload built from that state. A saved-game
	/// commit is stored under the name from the last snapshots_open and is ignored when none is
	/// open. Starting nearby advertising or discovery reports the new state code.
	/// </summary>
	public static class GameServices
	{
		static bool _signedIn;
		internal static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
		internal static readonly HashSet<string> Unlocked = new HashSet<string>();
		internal static readonly Dictionary<string, int> Steps = new Dictionary<string, int>();
		static readonly Dictionary<string, long> _events = new Dictionary<string, long>();
		static readonly Dictionary<int, byte[]> _states = new Dictionary<int, byte[]>();
		internal static readonly Dictionary<string, byte[]> Snapshots = new Dictionary<string, byte[]>();
		static string _snapshot;
		static int _nearby = 1023;

		public static bool isSignedIn() { return _signedIn; }

		public static void signIn()
		{
			_signedIn = true;
			Core.Print("signed in");
			Core.Callback("GameServices_onSignInSucceeded", "");
		}

		public static void signOut()
		{
			_signedIn = false;
			Core.Print("signed out");
		}

		public static void leaderboards_submitScore(string id, long score)
		{
			Core.Print("score " + score + " on " + id);
			if (!Scores.ContainsKey(id) || Scores[id] < score) Scores[id] = score;
		}

		public static void leaderboards_showAll() { Core.Print("show all leaderboards"); }
		public static void leaderboards_show(string id) { Core.Print("show leaderboard " + id); }

		public static void leaderboards_loadPlayerCenteredScores(string id, int span, int collection, int maxResults)
		{
			bool has = Scores.ContainsKey(id) && maxResults > 0;
			Core.Payload payload = new Core.Payload().Int(0).Short((short)(has ? 1 : 0));
			if (has)
				payload.Str("1").Str(Scores[id].ToString()).Str("").Str("").Str("").Str("").Long(System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()).Bool(true);
			Core.Callback("GameServices_onLeaderboardsScoresLoaded", payload.ToString());
		}

		public static void achievements_unlock(string id)
		{
			Core.Print("achievement " + id);
			Unlocked.Add(id);
		}

		public static void achievements_increment(string id, int numSteps)
		{
			Steps[id] = (Steps.TryGetValue(id, out int s) ? s : 0) + numSteps;
		}

		public static void achievements_load()
		{
			Core.Payload payload = new Core.Payload().Int(0).Int(Unlocked.Count + Steps.Count);
			foreach (string id in Unlocked) payload.Str(id).Str("").Str("").Int(0).Int(0);
			foreach (var s in Steps) payload.Str(s.Key).Str("").Str("").Int(1).Int(1).Int(0).Int(s.Value);
			Core.Callback("GameServices_onAchievementsLoaded", payload.ToString());
		}

		public static void achievements_show() { Core.Print("show achievements"); }

		public static void quests_claim(string questId, string milestoneId) { Core.Print("claim " + questId + "/" + milestoneId); }
		public static void quests_show(int[] selectors) { Core.Print("show quests " + string.Join(",", selectors)); }
		public static void quests_load(int[] selectors) { Core.Callback("GameServices_onQuestsLoaded", new Core.Payload().Int(0).Int(0).ToString()); }

		public static int Nearby_getState() { return _nearby; }
		public static void Nearby_ping() { Core.Print("nearby ping"); }
		public static void Nearby_startAdvertising() { SetNearby(1025); }
		public static void Nearby_startDiscovery() { SetNearby(1026); }
		public static void Nearby_sendMessage(byte[] data) { Core.Print("nearby message of " + (data?.Length ?? 0) + " bytes, no peer"); }

		static void SetNearby(int state)
		{
			_nearby = state;
			Core.Callback("GameServices_onNearbyStatusChanged", state.ToString());
		}

		public static void events_increment(string id, int amount) { _events[id] = (_events.TryGetValue(id, out long v) ? v : 0) + amount; }
		public static void events_load(bool forceReload) { SendEvents(_events.Keys); }
		public static void events_loadByIds(bool forceReload, string[] ids) { SendEvents(_events.Keys.Where(ids.Contains)); }

		static void SendEvents(IEnumerable<string> ids)
		{
			string[] list = ids.ToArray();
			Core.Payload payload = new Core.Payload().Int(list.Length);
			foreach (string id in list) payload.Str(id).Str("").Str("").Long(_events[id]);
			Core.Callback("GameServices_onQuestEventResult", payload.ToString());
		}

		public static void appState_migration_load(int key)
		{
			Core.Callback("GameServices_onStateLoaded", new Core.Payload().Int(0).Int(key).Bytes(_states.TryGetValue(key, out byte[] d) ? d : null).ToString());
		}

		public static void appState_migration_updateImmediate(int key, byte[] data) { _states[key] = data; }

		public static void snapshots_open(string fileName)
		{
			_snapshot = fileName;
			Core.Callback("GameServices_onSnapshotLoaded", new Core.Payload().Bytes(Snapshots.TryGetValue(fileName, out byte[] d) ? d : null).ToString());
		}

		public static void snapshots_commitAndClose(long playedTimeMillis, string description, byte[] bitmap, byte[] data)
		{
			if (_snapshot == null) return;
			Snapshots[_snapshot] = data;
			Core.Print("saved game " + _snapshot + ": " + description);
			_snapshot = null;
		}

		public static void snapshots_select(string title, bool allowAddButton, bool allowDelete) { Core.Print("saved games: " + title); }
		public static void requets_showSend(int type, byte[] payload, int lifetime, byte[] icon, string description) { Core.Print("send request: " + description); }
		public static void requests_showInbox() { Core.Print("requests inbox"); }
	}
}
