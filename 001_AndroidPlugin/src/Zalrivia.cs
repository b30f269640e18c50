/*
 * Static wrappers forward calls from C# to static methods of the Java class named by CN through
 * Unity's AndroidJNI. Each method attaches the current thread to the JVM, looks up the class and
 * the method ID by name and JNI signature, then invokes it. Methods that take strings first create
 * Java strings and delete those local references after the call. No state is kept between calls.
 */
using UnityEngine;

namespace AndroidPlugin {
	
	public class Zalrivia {

		/// <summary>
		/// A JNI class path uses slashes rather than dots, as FindClass expects.
		/// </summary>
		private const string CN = "up/Zalrivia";
		
		[System.Obsolete("Use native code instead")]
		public static void showAbout(string title, string html) {
			// Attaching lets the JNI calls below work even when called from a thread the JVM does
			// not yet know.
			AndroidJNI.AttachCurrentThread();
			var cls = AndroidJNI.FindClass(CN);
			// The signature must match the Java method exactly, two String parameters and a void
			// return, or the lookup finds no method.
			var method = AndroidJNI.GetStaticMethodID(cls, "showAbout", "(Ljava/lang/String;Ljava/lang/String;)V");
			jvalue [] args = new jvalue[2];
			args[0].l = AndroidJNI.NewStringUTF(title);
			args[1].l = AndroidJNI.NewStringUTF(html);
			AndroidJNI.CallStaticVoidMethod(cls, method, args);
			// Releasing the local references after the call keeps them from piling up while the
			// thread stays attached.
			AndroidJNI.DeleteLocalRef(args[0].l);
			AndroidJNI.DeleteLocalRef(args[1].l);
			AndroidJNI.DeleteLocalRef(cls);
		}
		
		public static void showMoreGames() {
			AndroidJNI.AttachCurrentThread();
			var cls = AndroidJNI.FindClass(CN);
			var method = AndroidJNI.GetStaticMethodID(cls, "showMoreGames", "()V");
			// No-argument methods pass an empty jvalue array to match the "()V" signature.
			AndroidJNI.CallStaticVoidMethod(cls, method, new jvalue[0]);
		}
		
		public static void showOtherGames() {
			AndroidJNI.AttachCurrentThread();
			var cls = AndroidJNI.FindClass(CN);
			var method = AndroidJNI.GetStaticMethodID(cls, "showOtherGames", "()V");
			AndroidJNI.CallStaticVoidMethod(cls, method, new jvalue[0]);
		}
		
		public static void showNews() {
			AndroidJNI.AttachCurrentThread();
			var cls = AndroidJNI.FindClass(CN);
			var method = AndroidJNI.GetStaticMethodID(cls, "showNews", "()V");
			AndroidJNI.CallStaticVoidMethod(cls, method, new jvalue[0]);
		}

		public static void sendAppOfTheDay() {
			AndroidJNI.AttachCurrentThread();
			var cls = AndroidJNI.FindClass(CN);
			var method = AndroidJNI.GetStaticMethodID(cls, "sendAppOfTheDay", "()V");
			AndroidJNI.CallStaticVoidMethod(cls, method, new jvalue[0]);
		}
		
		public static void logAppOfDayClick(string idstr) {
			AndroidJNI.AttachCurrentThread();
			var cls = AndroidJNI.FindClass(CN);
			var method = AndroidJNI.GetStaticMethodID(cls, "logAppOfDayClick", "(Ljava/lang/String;)V");
			jvalue [] args = new jvalue[1];
			args[0].l = AndroidJNI.NewStringUTF(idstr);
			AndroidJNI.CallStaticVoidMethod(cls, method, args);
			AndroidJNI.DeleteLocalRef(args[0].l);
			AndroidJNI.DeleteLocalRef(cls);
		}
		
		[System.Obsolete("Use native code instead")]
		public static void showAsk4Rate() {
			AndroidJNI.AttachCurrentThread();
			var cls = AndroidJNI.FindClass(CN);
			var method = AndroidJNI.GetStaticMethodID(cls, "showAsk4Rate", "()V");
			AndroidJNI.CallStaticVoidMethod(cls, method, new jvalue[0]);
		}
		
		[System.Obsolete("Use native code instead")]
		public static void startAsk4Rate() {
			AndroidJNI.AttachCurrentThread();
			var cls = AndroidJNI.FindClass(CN);
			var method = AndroidJNI.GetStaticMethodID(cls, "startAsk4Rate", "()V");
			AndroidJNI.CallStaticVoidMethod(cls, method, new jvalue[0]);
		}
	}
}
