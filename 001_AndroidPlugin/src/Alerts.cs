using UnityEngine;

namespace AndroidPlugin {
	
	/// <summary>
	/// Static wrappers that forward alert scheduling to the static methods of the Java class named
	/// in CN through JNI.
	/// </summary>
	public static class Alerts {

		public class Alert {
			public long time;
			public string title;
			public string content;
			public string trackPage;
		}

		/// <summary>
		/// JNI class name in slash form. It must match the Java package and class exactly, or
		/// FindClass fails.
		/// </summary>
		private const string CN = "up/Core";

		/// <summary>
		/// Gets the current time in millis.
		/// </summary>
		/// <returns>The current time in millis.</returns>
		public static long currentTimeMillis() {
			System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
			// Milliseconds since the Unix epoch in UTC, on the same scale that add expects. For
			// example, one minute from now is currentTimeMillis() + 60000.
			return (long)(System.DateTime.UtcNow - epochStart).TotalMilliseconds;
		}
		
		/// <summary>
		/// Add an alert at next reboot or now
		/// </summary>
		/// <param name="time">The time in milliseconds at which this alert should fire</param>
		/// <param name="title">The title to use for the notification</param>
		/// <param name="content">The text to be displayed for the notifciation</param>
		/// <param name="trackPage">The Google Analytics page name to track when this alert fires, or null to skip GA calls</param>
		public static void add(long time, string title, string content, string trackPage) {
			// Attaches the calling thread to the Java VM so the JNI calls below are also valid off
			// the main thread.
			AndroidJNI.AttachCurrentThread();
			var cls = AndroidJNI.FindClass(CN);
			// The signature must match the Java method: a long followed by three Strings,
			// returning void.
			var method = AndroidJNI.GetStaticMethodID(cls, "addAlert", "(JLjava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			jvalue [] args = new jvalue[4];
			// The j slot carries a Java long. Putting the time in the l slot would pass a
			// reference instead.
			args[0].j = time;
			args[1].l = AndroidJNI.NewStringUTF(title);
			args[2].l = AndroidJNI.NewStringUTF(content);
			args[3].l = AndroidJNI.NewStringUTF(trackPage);
			AndroidJNI.CallStaticVoidMethod(cls, method, args);
			AndroidJNI.DeleteLocalRef(args[1].l);
			AndroidJNI.DeleteLocalRef(args[2].l);
			AndroidJNI.DeleteLocalRef(args[3].l);
			AndroidJNI.DeleteLocalRef(cls);
		}
		
		/// <summary>
		/// Clear all previously regsitered alerts
		/// </summary>
		public static void clear() {
			AndroidJNI.AttachCurrentThread();
			var cls = AndroidJNI.FindClass(CN);
			var method = AndroidJNI.GetStaticMethodID(cls, "clearAlerts", "()V");
			AndroidJNI.CallStaticVoidMethod(cls, method, new jvalue[0]);
		}
		
		/// <summary>
		/// Call this after all alerts have been registered to schedule the alerts
		/// </summary>
		public static void load() {
			AndroidJNI.AttachCurrentThread();
			var cls = AndroidJNI.FindClass(CN);
			var method = AndroidJNI.GetStaticMethodID(cls, "loadAlerts", "()V");
			AndroidJNI.CallStaticVoidMethod(cls, method, new jvalue[0]);
		}
	}
}
