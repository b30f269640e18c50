using System;
using UnityEngine;

namespace AndroidPlugin {
	/// <summary>
	/// Exposes the G+ GameServices API.
	/// </summary>
	public static class GameServices {
		/// <summary>
		/// Gets a value indicating whether this instance is signed in.
		/// </summary>
		public static bool isSignedIn() {
			// The Java class name is repeated in every method here. Renaming the Java side means
			// changing each FindClass call.
			AndroidJNI.AttachCurrentThread();
			var cls = AndroidJNI.FindClass("up/GameServices");
			var method = AndroidJNI.GetStaticMethodID(cls, "isSignedIn", "()Z");
			// The "()Z" return type must stay paired with CallStaticBooleanMethod. A mismatched
			// Call*Method reads the wrong return type.
			return AndroidJNI.CallStaticBooleanMethod(cls, method, new jvalue[0]);
		}

		/// <summary>
		/// Signs the in.
		/// </summary>
		public static void signIn() {
			AndroidJNI.AttachCurrentThread();
			var cls = AndroidJNI.FindClass("up/GameServices");
			var method = AndroidJNI.GetStaticMethodID(cls, "signIn", "()V");
			AndroidJNI.CallStaticVoidMethod(cls, method, new jvalue[0]);
		}

		/// <summary>
		/// Signs the out.
		/// </summary>
		public static void signOut() {
			AndroidJNI.AttachCurrentThread();
			var cls = AndroidJNI.FindClass("up/GameServices");
			var method = AndroidJNI.GetStaticMethodID(cls, "signOut", "()V");
			AndroidJNI.CallStaticVoidMethod(cls, method, new jvalue[0]);
		}
		
		/// <summary>
		/// Access to Google Play Services leaderboards.
		/// </summary>
		public static class Leaderboards {
			/// <summary>
			/// A leaderboard score.
			/// </summary>
			public class Score {
				public string displayRank;
				public string displayScore;
				public string scoreHolderDisplayName;
				public string scoreHolderHiResImageUrl;
				public string scoreHolderIconImageUrl;
				public string scoreTag;
				public long timestampMillis;
				public bool mine;
			}

			/// <summary>
			/// Leaderboards score span.
			/// </summary>
			public enum TimeSpan {
				/// <summary>
				/// These numbers are passed to Java as raw ints. They must keep matching the
				/// constants the Java side expects, so do not reorder or renumber them.
				/// </summary>
				TIME_SPAN_DAILY = 0,
				TIME_SPAN_WEEKLY = 1,
				TIME_SPAN_ALL_TIME = 2,
			}
			
			/// <summary>
			/// Leaderboards score collection.
			/// </summary>
			public enum Collection {
				/// <summary>
				/// Sent to Java as a plain int in loadPlayerCenteredScores. Keep these numbers in
				/// step with the Java side.
				/// </summary>
				COLLECTION_PUBLIC = 0,
				COLLECTION_SOCIAL = 1,
			}
			
			/// <summary>
			/// Submits a new score to the specified leaderboard.
			/// </summary>
			/// <param name="itemid">Itemid.</param>
			/// <param name="score">Score.</param>
			public static void submitScore(string itemid, long score) {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				// The score goes as a Java long (J), so the full 64-bit range of the C# long is
				// kept.
				var method = AndroidJNI.GetStaticMethodID(cls, "leaderboards_submitScore", "(Ljava/lang/String;J)V");
				jvalue [] args = new jvalue[2];
				args[0].l = AndroidJNI.NewStringUTF(itemid);
				args[1].j = score;
				AndroidJNI.CallStaticVoidMethod(cls, method, args);
				AndroidJNI.DeleteLocalRef(args[0].l);
				AndroidJNI.DeleteLocalRef(cls);
			}
			
			/// <summary>
			/// Shows the UI with all leaderboards.
			/// </summary>
			public static void showAll() {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				var method = AndroidJNI.GetStaticMethodID(cls, "leaderboards_showAll", "()V");
				AndroidJNI.CallStaticVoidMethod(cls, method, new jvalue[0]);
			}
			
			/// <summary>
			/// Shows the UI with the specified leaderboard.
			/// </summary>
			/// <param name="leaderboardId">Leaderboard identifier.</param>
			public static void show(string leaderboardId) {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				var method = AndroidJNI.GetStaticMethodID(cls, "leaderboards_show", "(Ljava/lang/String;)V");
				jvalue [] args = new jvalue[1];
				args[0].l = AndroidJNI.NewStringUTF(leaderboardId);
				AndroidJNI.CallStaticVoidMethod(cls, method, args);
				AndroidJNI.DeleteLocalRef(args[0].l);
				AndroidJNI.DeleteLocalRef(cls);
			}
			
			/// <summary>
			/// Load player centered scores. Received scores are delivered as a JSON array of scores.
			/// </summary>
			/// <param name="leaderboardId">Leaderboard identifier.</param>
			/// <param name="span">Time span.</param>
			/// <param name="leaderboardCollection">Leaderboard collection.</param>
			/// <param name="maxResults">Max results.</param>
			public static void loadPlayerCenteredScores(string leaderboardId, TimeSpan span, Collection leaderboardCollection, int maxResults) {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				// The signature has one String and three ints: the span and the collection are
				// cast from their enums, and maxResults is passed unchanged.
				var method = AndroidJNI.GetStaticMethodID(cls, "leaderboards_loadPlayerCenteredScores", "(Ljava/lang/String;III)V");
				jvalue [] args = new jvalue[4];
				args[0].l = AndroidJNI.NewStringUTF(leaderboardId);
				// Enum-to-int casts. A value outside the declared members is still sent, since
				// nothing here checks it.
				args[1].i = (int)span;
				args[2].i = (int)leaderboardCollection;
				args[3].i = maxResults;
				AndroidJNI.CallStaticVoidMethod(cls, method, args);
				AndroidJNI.DeleteLocalRef(args[0].l);
				AndroidJNI.DeleteLocalRef(cls);
			}
		}

		/// <summary>
		/// Access to Google Play Services achievements.
		/// </summary>
		public static class Achievements {
			/// <summary>
			/// Achievement.
			/// </summary>
			public class Achievement {
				public string id;
				public string name;
				public string description;
				public Type type;
				public State state;
				public int totalSteps;
				public int currentSteps;
				
				/// <summary>
				/// Plain data fields with no methods. These enum numbers are kept here only as
				/// labels for values carried in data.
				/// </summary>
				public enum State {
					STATE_UNLOCKED = 0,
					STATE_REVEALED = 1,
					STATE_HIDDEN = 2,
				}
				
				public enum Type {
					TYPE_STANDARD = 0,
					TYPE_INCREMENTAL = 1,
				}
			}
			
			/// <summary>
			/// Unlocks the specified achievement.
			/// </summary>
			/// <param name="itemid">Achievement itemid.</param>
			public static void unlock(string itemid) {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				var method = AndroidJNI.GetStaticMethodID(cls, "achievements_unlock", "(Ljava/lang/String;)V");
				jvalue [] args = new jvalue[1];
				args[0].l = AndroidJNI.NewStringUTF(itemid);
				AndroidJNI.CallStaticVoidMethod(cls, method, args);
				AndroidJNI.DeleteLocalRef(args[0].l);
				AndroidJNI.DeleteLocalRef(cls);
			}
			
			/// <summary>
			/// Increments the specified achievement.
			/// </summary>
			/// <param name="itemid">Achievement itemid.</param>
			/// <param name="numSteps">Process numSteps steps.</param>
			public static void increment(string itemid, int numSteps) {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				// numSteps is sent as an int unchanged. Nothing on this side checks its sign or
				// range.
				var method = AndroidJNI.GetStaticMethodID(cls, "achievements_increment", "(Ljava/lang/String;I)V");
				jvalue [] args = new jvalue[2];
				args[0].l = AndroidJNI.NewStringUTF(itemid);
				args[1].i = numSteps;
				AndroidJNI.CallStaticVoidMethod(cls, method, args);
				AndroidJNI.DeleteLocalRef(args[0].l);
				AndroidJNI.DeleteLocalRef(cls);
			}
			
			/// <summary>
			/// Explicitly load achievements list.
			/// </summary>
			public static void load() {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				// Only the load is started here. The results are not returned to this method.
				var method = AndroidJNI.GetStaticMethodID(cls, "achievements_load", "()V");
				AndroidJNI.CallStaticVoidMethod(cls, method, new jvalue[0]);
			}

			/// <summary>
			/// Shows the UI with all achievements.
			/// </summary>
			public static void show() {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				var method = AndroidJNI.GetStaticMethodID(cls, "achievements_show", "()V");
				AndroidJNI.CallStaticVoidMethod(cls, method, new jvalue[0]);
			}
		}

		/// <summary>
		/// Access to Google Play Services quests.
		/// </summary>
		public static class Quests {
			/// <summary>
			/// Quest.
			/// </summary>
			public class Quest {
				public string id;
				public string name;
				public string description;
				/// <summary>
				/// Kept as a raw int rather than an enum.
				/// </summary>
				public int type;
				public State state;
				public bool isEndingSoon;
				public Milestone currentMilestone;
				public long startTimeStamp;
				public long endTimeStamp;
				public long acceptedTimeStamp;
				
				public enum State {
					STATE_UNKNOWN = 0,
					STATE_UPCOMING = 1,
					STATE_OPEN = 2,
					STATE_ACCEPTED = 3,
					STATE_COMPLETED = 4,
					STATE_EXPIRED = 5,
				}
			}
			
			/// <summary>
			/// Quest milestone.
			/// </summary>
			public class Milestone {
				public string milestoneId;
				public string eventId;
				public State state;
				public long targetProgress;
				public long currentProgress;
				/// <summary>
				/// Reward data is held as raw bytes with no structure on this side.
				/// </summary>
				public byte[] reward;
				
				public enum State {
					STATE_UNKNOWN = 0,
					STATE_NOT_STARTED = 1,
					STATE_NOT_COMPLETED = 2,
					STATE_COMPLETED_NOT_CLAIMED = 3,
					STATE_CLAIMED = 4,
				}
			}
			
			/// <summary>
			/// Quest selector.
			/// </summary>
			public class Select {
				/// <summary>
				/// Must list every selector below. A constant added later but left out of this
				/// array will not be included when the array is used to select all quests.
				/// </summary>
				public static readonly int[] SELECT_ALL_QUESTS = {
					SELECT_ACCEPTED,
					SELECT_COMPLETED,
					SELECT_COMPLETED_UNCLAIMED,
					SELECT_ENDING_SOON,
					SELECT_EXPIRED,
					SELECT_FAILED,
					SELECT_OPEN,
					SELECT_UPCOMING
				};
				/// <summary>
				/// These are not a dense range: 101 and 102 follow 6. Code must not treat the
				/// selectors as array indexes.
				/// </summary>
				public const int SELECT_UPCOMING = 1;
				public const int SELECT_OPEN = 2;
				public const int SELECT_ACCEPTED = 3;
				public const int SELECT_COMPLETED = 4;
				public const int SELECT_EXPIRED = 5;
				public const int SELECT_FAILED = 6;
				/// <summary>
				/// Values above 100 are kept apart from the plain state selectors 1 to 6.
				/// </summary>
				public const int SELECT_COMPLETED_UNCLAIMED = 101;
				public const int SELECT_ENDING_SOON = 102;
			}
			
			/// <summary>
			/// Marks this quest milestone as claimed.
			/// </summary>
			/// <param name="questId">Quest id.</param>
			/// <param name="milestoneId">Milestone id.</param>
			public static void claim(string questId, string milestoneId) {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				var method = AndroidJNI.GetStaticMethodID(cls, "quests_claim", "(Ljava/lang/String;Ljava/lang/String;)V");
				jvalue [] args = new jvalue[2];
				args[0].l = AndroidJNI.NewStringUTF(questId);
				args[1].l = AndroidJNI.NewStringUTF(milestoneId);
				AndroidJNI.CallStaticVoidMethod(cls, method, args);
				AndroidJNI.DeleteLocalRef(args[0].l);
				AndroidJNI.DeleteLocalRef(args[1].l);
				AndroidJNI.DeleteLocalRef(cls);
			}

			/// <summary>
			/// Shows the UI with quests.
			/// </summary>
			/// <param name="request">Quest selector (list Quests.Select.SELECT_* constants).</param>
			public static void show(int[] request) {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				// "[I" is a Java int array. ToIntArray copies the selector list into a new Java
				// array for the call.
				var method = AndroidJNI.GetStaticMethodID(cls, "quests_show", "([I)V");
				jvalue [] args = new jvalue[1];
				args[0].l = AndroidJNI.ToIntArray(request);
				AndroidJNI.CallStaticVoidMethod(cls, method, args);
				AndroidJNI.DeleteLocalRef(args[0].l);
				AndroidJNI.DeleteLocalRef(cls);
			}
			
			/// <summary>
			/// Explicitly load quests list.
			/// </summary>
			/// <param name="request">Quest selector (list Quests.Select.SELECT_* constants).</param>
			public static void load(int[] request) {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				var method = AndroidJNI.GetStaticMethodID(cls, "quests_load", "([I)V");
				jvalue [] args = new jvalue[1];
				// Uses the same selector format as show. For example, new[] { Select.SELECT_OPEN,
				// Select.SELECT_ACCEPTED } covers only open and accepted quests.
				args[0].l = AndroidJNI.ToIntArray(request);
				AndroidJNI.CallStaticVoidMethod(cls, method, args);
				AndroidJNI.DeleteLocalRef(args[0].l);
				AndroidJNI.DeleteLocalRef(cls);
			}
		}

		/// <summary>
		/// Access to Google Play Services Nearby Connection API.
		/// </summary>
		public static class Nearby	{
			/// <summary>
			/// Nearby connection status.
			/// </summary>
			public enum Status {
				/// <summary>
				/// Only ERROR is 0. The other states run from 1023 to 1027, and the raw int read in
				/// state is cast straight to this enum.
				/// </summary>
				STATE_ERROR = 0,
				STATE_IDLE = 1023,
				STATE_READY = 1024,
				STATE_ADVERTISING = 1025,
				STATE_DISCOVERING = 1026,
				STATE_CONNECTED = 1027,
			}

			/// <summary>
			/// Gets current connection status (one of Nearby.Status.* constants)
			/// </summary>
			public static Status state {
				// Each read makes a fresh JNI call, so the value can change between two reads.
				get {
					AndroidJNI.AttachCurrentThread();
					var cls = AndroidJNI.FindClass("up/GameServices");
					var method = AndroidJNI.GetStaticMethodID(cls, "Nearby_getState", "()I");
					// The cast is unchecked. A number outside these members still gives a Status
					// value that matches no name.
					return (Status)AndroidJNI.CallStaticIntMethod(cls, method, new jvalue[0]);
				} 
			} 

			/// <summary>
			/// Sends a ping from Nearby API.
			/// </summary>
			public static void ping() {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				var method = AndroidJNI.GetStaticMethodID(cls, "Nearby_ping", "()V");
				AndroidJNI.CallStaticVoidMethod(cls, method, new jvalue[0]);
			}

			/// <summary>
			/// Starts the advertising phase - make visible to others.
			/// </summary>
			public static void startAdvertising() {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				var method = AndroidJNI.GetStaticMethodID(cls, "Nearby_startAdvertising", "()V");
				AndroidJNI.CallStaticVoidMethod(cls, method, new jvalue[0]);
			}
			
			/// <summary>
			/// Starts the discovery phase - detect other devices.
			/// </summary>
			public static void startDiscovery() {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				var method = AndroidJNI.GetStaticMethodID(cls, "Nearby_startDiscovery", "()V");
				AndroidJNI.CallStaticVoidMethod(cls, method, new jvalue[0]);
			}
			
			/// <summary>
			/// Streams a message to other devices (arbitrary byte array).
			/// </summary>
			/// <param name="data">Raw message.</param>
			public static void sendMessage(byte[] data) {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				var method = AndroidJNI.GetStaticMethodID(cls, "Nearby_sendMessage", "([B)V");
				jvalue [] args = new jvalue[1];
				// The bytes are copied into a new Java byte array. Unlike the byte arrays in
				// Snapshots, this argument is not checked for null before conversion.
				args[0].l = AndroidJNI.ToByteArray(data);
				AndroidJNI.CallStaticVoidMethod(cls, method, args);
				AndroidJNI.DeleteLocalRef(args[0].l);
				AndroidJNI.DeleteLocalRef(cls);
			}
		}

		/// <summary>
		/// Access to Google Play Services Events API.
		/// </summary>
		public static class Events {
			/// <summary>
			/// Event.
			/// </summary>
			public class Event {
				public string id;
				public string name;
				public string description;
				public long value;
			}
			
			/// <summary>
			/// Increments the event.
			/// </summary>
			/// <param name="eventId">Event id.</param>
			/// <param name="incrementAmount">Increment amount.</param>
			public static void increment(string eventId, int incrementAmount)	{
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				var method = AndroidJNI.GetStaticMethodID(cls, "events_increment", "(Ljava/lang/String;I)V");
				jvalue [] args = new jvalue[2];
				args[0].l = AndroidJNI.NewStringUTF(eventId);
				// The amount is a 32-bit int here, while Event.value is a long.
				args[1].i = incrementAmount;
				AndroidJNI.CallStaticVoidMethod(cls, method, args);
				AndroidJNI.DeleteLocalRef(args[0].l);
				AndroidJNI.DeleteLocalRef(cls);
			}

			/// <summary>
			/// Load events from Google Play Services.
			/// </summary>
			/// <param name="forceReload">If set to <c>true</c> no cached results are used.</param>
			public static void load(bool forceReload) {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				var method = AndroidJNI.GetStaticMethodID(cls, "events_load", "(Z)V");
				jvalue [] args = new jvalue[1];
				// The z slot carries a Java boolean.
				args[0].z = forceReload;
				AndroidJNI.CallStaticVoidMethod(cls, method, args);
			}
			
			/// <summary>
			/// Load selected events from Google Play Services.	
			/// </summary>
			/// <param name="forceReload">If set to <c>true</c> no cached results are used.</param>
			/// <param name="eventIds">Identifiers of events to load.</param>
			public static void loadByIds(bool forceReload, string[] eventIds) {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				var method = AndroidJNI.GetStaticMethodID(cls, "events_loadByIds", "(Z[Ljava/lang/String;)V");
				jvalue [] args = new jvalue[2];
				args[0].z = forceReload;
				// Converted with AndroidJNIUtils, not AndroidJNI, to build a Java String array
				// that matches the "[Ljava/lang/String;" signature.
				args[1].l = AndroidJNIUtils.NewStringArray(eventIds);
				AndroidJNI.CallStaticVoidMethod(cls, method, args);
				AndroidJNI.DeleteLocalRef(args[1].l);
				AndroidJNI.DeleteLocalRef(cls);
			}
		}
		
		/// <summary>
		/// Access to Google Play Services App State API.
		/// </summary>
		public static class AppState {
			/// <summary>
			/// Solves App State conflicts, unused.
			/// </summary>
			/// <param name="stateKey">State key.</param>
			/// <param name="resolvedVersion">Resolved version.</param>
			/// <param name="mergedData">Merged data.</param>
			[Obsolete("Use \"Snapshots\" instead")]
			public static void resolve(int stateKey, string resolvedVersion, byte[] mergedData) {
			}

			/// <summary>
			/// Load App State data, please see migrationListener.
			/// </summary>
			/// <param name="keyState">State key (0-3).</param>
			[Obsolete("Use \"Snapshots\" instead")]
			public static void load(int keyState) {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				// The Java method name contains "migration". keyState is described as ranging from
				// 0 to 3, and no range check is made here.
				var method = AndroidJNI.GetStaticMethodID(cls, "appState_migration_load", "(I)V");
				jvalue [] args = new jvalue[1];
				args[0].i = keyState;
				AndroidJNI.CallStaticVoidMethod(cls, method, args);
			}
			
			/// <summary>
			/// Send updated App State data to cloud immediately, please see migrationListener.
			/// </summary>
			/// <param name="keyState">State key (0-3).</param>
			/// <param name="data">Binary data.</param>
			[Obsolete("Use \"Snapshots\" instead")]
			public static void updateImmediate(int keyState, byte[] data) {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				var method = AndroidJNI.GetStaticMethodID(cls, "appState_migration_updateImmediate", "(I[B)V");
				jvalue [] args = new jvalue[2];
				args[0].i = keyState;
				// data is converted without a null check.
				args[1].l = AndroidJNI.ToByteArray(data);
				AndroidJNI.CallStaticVoidMethod(cls, method, args);
				AndroidJNI.DeleteLocalRef(args[1].l);
				AndroidJNI.DeleteLocalRef(cls);
			}
		}

		/// <summary>
		/// Access to Google Play Services Snapshots API.
		/// </summary>
		public static class Snapshots {
			/// <summary>
			/// Opens the snapshot with the specified name. Current snapshot is automatically closed.
			/// </summary>
			/// <param name="fileName">File name.</param>
			public static void open(string fileName) {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				var method = AndroidJNI.GetStaticMethodID(cls, "snapshots_open", "(Ljava/lang/String;)V");
				jvalue [] args = new jvalue[1];
				args[0].l = AndroidJNI.NewStringUTF(fileName);
				AndroidJNI.CallStaticVoidMethod(cls, method, args);
				AndroidJNI.DeleteLocalRef(args[0].l);
				AndroidJNI.DeleteLocalRef(cls);
			}
			
			/// <summary>
			/// Saves the current snapshot with the specified data.
			/// </summary>
			/// <param name="playedTimeMillis">Played time in milliseconds.</param>
			/// <param name="description">Snapshot description.</param>
			/// <param name="bitmap">Snapshot picture in JPEG format.</param>
			/// <param name="data">Snapshot data.</param>
			public static void commitAndClose(long playedTimeMillis, string description, byte[] bitmap, byte[] data) {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				// The argument order is long, String, byte[] and byte[]. It must match both the
				// slots filled below and the Java method.
				var method = AndroidJNI.GetStaticMethodID(cls, "snapshots_commitAndClose", "(JLjava/lang/String;[B[B)V");
				jvalue [] args = new jvalue[4];
				args[0].j = playedTimeMillis;
				args[1].l = AndroidJNI.NewStringUTF(description);
				// A null bitmap or data array is passed to Java as a null reference instead of
				// being converted, so either may be left out.
				args[2].l = bitmap != null ? AndroidJNI.ToByteArray(bitmap) : IntPtr.Zero;
				args[3].l = data != null ? AndroidJNI.ToByteArray(data) : IntPtr.Zero;
				AndroidJNI.CallStaticVoidMethod(cls, method, args);
				AndroidJNI.DeleteLocalRef(args[1].l);
				AndroidJNI.DeleteLocalRef(args[2].l);
				AndroidJNI.DeleteLocalRef(args[3].l);
				AndroidJNI.DeleteLocalRef(cls);
			}
			
			/// <summary>
			/// Show UI with all snapshots.
			/// </summary>
			/// <param name="title">Dialog title.</param>
			/// <param name="allowAddButton">Allow to create new snapshot.</param>
			/// <param name="allowDelete">Allow to delete existing snapshots.</param>
			public static void select(string title, bool allowAddButton, bool allowDelete) {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				// The two flags follow the title in this order: first the add button, then delete.
				var method = AndroidJNI.GetStaticMethodID(cls, "snapshots_select", "(Ljava/lang/String;ZZ)V");
				jvalue [] args = new jvalue[3];
				args[0].l = AndroidJNI.NewStringUTF(title);
				args[1].z = allowAddButton;
				args[2].z = allowDelete;
				AndroidJNI.CallStaticVoidMethod(cls, method, args);
				AndroidJNI.DeleteLocalRef(args[0].l);
				AndroidJNI.DeleteLocalRef(cls);
			}
		}
		
		/// <summary>
		/// Access to Google Play Services Requests API.
		/// </summary>
		public static class Requests {
			/// <summary>
			/// Game request.
			/// </summary>
			public class GameRequest {
				public Status status;
				public Type type;
				public string requestId;
				public long creationTimestamp;
				public long expirationTimestamp;
				public byte[] data;
				public bool mine;
			}
			
			/// <summary>
			/// Request type.
			/// </summary>
			public enum Type {
				TYPE_GIFT = 1,
				TYPE_WISH = 2,
				/// <summary>
				/// TYPE_ALL is a separate value, not a bitwise OR of GIFT and WISH.
				/// </summary>
				TYPE_ALL = 65535,
			}
			/// <summary>
			/// Request status.
			/// </summary>
			public enum Status {
				STATUS_PENDING = 0,
				STATUS_ACCEPTED = 1,
			}

			/// <summary>
			/// Shows the UI for sending a request.
			/// </summary>
			/// <param name="type">Request type.</param>
			/// <param name="payload">Payload data.</param>
			/// <param name="lifetime">Lifetime in hours.</param>
			/// <param name="icon">Request icon.</param>
			/// <param name="description">Request description.</param>
			public static void showSend(Type type, byte[] payload, int lifetime, byte[] icon, string description) {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				// This method name must match the Java method name exactly as spelled there.
				// Changing only one side makes GetStaticMethodID fail.
				var method = AndroidJNI.GetStaticMethodID(cls, "requets_showSend", "(I[BI[BLjava/lang/String;)V");
				jvalue [] args = new jvalue[5];
				args[0].i = (int)type;
				// A null payload or icon is passed as a null Java reference. Lifetime is sent as a
				// plain int in hours.
				args[1].l = payload != null ? AndroidJNI.ToByteArray(payload) : IntPtr.Zero;
				args[2].i = lifetime;
				args[3].l = icon != null ? AndroidJNI.ToByteArray(icon) : IntPtr.Zero;
				args[4].l = AndroidJNI.NewStringUTF(description);
				AndroidJNI.CallStaticVoidMethod(cls, method, args);
				AndroidJNI.DeleteLocalRef(args[1].l);
				AndroidJNI.DeleteLocalRef(args[3].l);
				AndroidJNI.DeleteLocalRef(args[4].l);
				AndroidJNI.DeleteLocalRef(cls);
			}
			
			/// <summary>
			/// Shows the UI with pending/accepted requests.
			/// </summary>
			public static void showInbox() {
				AndroidJNI.AttachCurrentThread();
				var cls = AndroidJNI.FindClass("up/GameServices");
				var method = AndroidJNI.GetStaticMethodID(cls, "requests_showInbox", "()V");
				AndroidJNI.CallStaticVoidMethod(cls, method, new jvalue[0]);
			}
		}
	}
}
