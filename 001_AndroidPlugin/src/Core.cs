/*
 * Bridges Unity to the Java class up/Core. It offers a setup step that copies the Java debug flag
 * and installs a persistent GameObject carrying the handler component, plus many small JNI
 * wrappers for device checks, sharing, text calls and app or device properties. DEBUG stays false
 * until Initialize reads it from Java, so Initialize should run before code relies on that field.
 * Each wrapper attaches the thread, resolves the class and static method by descriptor and invokes
 * it; string arguments become Java strings that are released afterwards. The obsolete get-prefixed
 * methods forward to properties, which query Java again on every read.
 */
using UnityEngine;
using System;

namespace AndroidPlugin
{
	public static class Core
	{
		private const string CN = "up/Core";
		/// <summary>
		/// Public and writable. It holds a copy of the Java flag taken in Initialize, and any later
		/// assignment overrides that copy without telling Java.
		/// </summary>
		public static bool DEBUG = false;

		/// <summary>
		/// The handler is stored before the GameObject is created, so it is already in place when
		/// the component is added. A second call replaces the stored handler and reuses the object
		/// if Find still sees it.
		/// </summary>
		public static void Initialize(EventHandler handler)
		{
			DEBUG = getDebug();
			// handler is a static member of PrivateHandler, so one value is shared whatever
			// component instance exists. A null handler is stored as given.
			PrivateHandler.handler = handler;
			CreateEventHandler();
		}

		/// <summary>
		/// Find-or-create by the fixed name "AndroidEventHandler", so repeated calls reuse one
		/// object instead of adding another. GameObject.Find only returns active objects, so a
		/// deactivated one leads to a second being created. Initialize ignores the returned object.
		/// </summary>
		private static GameObject CreateEventHandler()
		{
			GameObject go = GameObject.Find("AndroidEventHandler");
			if (go == null)
			{
				go = new GameObject("AndroidEventHandler");
				go.AddComponent<PrivateHandler>();
				// DontDestroyOnLoad keeps this root object and its component alive across scene
				// loads, beyond the scene that called Initialize.
				GameObject.DontDestroyOnLoad(go);
			}
			return go;
		}

		/// <summary>
		/// Determines whether this instance is Smallest Computer in the World made by Lexibook.
		/// </summary>
		/// <returns><c>true</c> if this instance is Lexibook; otherwise, <c>false</c>.</returns>
		public static bool IsLexibox ()
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			// No arguments, so an empty jvalue array is passed. ()Z means a Java boolean result,
			// returned as is. The other Is and Has checks below follow the same shape.
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "IsLexibox", "()Z");
			return AndroidJNI.CallStaticBooleanMethod(clazz, methodID, new jvalue[0]);
		}

		/// <summary>
		/// Determines whether this instance is a funtab2 tablet made by Funtab.
		/// </summary>
		/// <returns><c>true</c> if this instance is funtab2; otherwise, <c>false</c>.</returns>
		public static bool IsFunTab2 ()
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "IsFunTab2", "()Z");
			return AndroidJNI.CallStaticBooleanMethod(clazz, methodID, new jvalue[0]);
		}

		/// <summary>
		/// Determines whether this instance is a GoogleTV.
		/// </summary>
		/// <returns><c>true</c> if this instance is Google TV; otherwise, <c>false</c>.</returns>
		public static bool IsGoogleTV ()
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "IsGoogleTV", "()Z");
			return AndroidJNI.CallStaticBooleanMethod(clazz, methodID, new jvalue[0]);
		}

		/// <summary>
		/// Determines whether this instance is a amazon kindle.
		/// </summary>
		/// <returns><c>true</c> if this instance is Amazon Kindle; otherwise, <c>false</c>.</returns>
		public static bool IsAmazon ()
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "IsAmazon", "()Z");
			return AndroidJNI.CallStaticBooleanMethod(clazz, methodID, new jvalue[0]);
		}

		/// <summary>
		/// Determines whether this instance has the Facebook App installed.
		/// </summary>
		/// <returns><c>true</c> if this instance has facebook app; otherwise, <c>false</c>.</returns>
		public static bool HasFacebookApp ()
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "HasFacebookApp", "()Z");
			return AndroidJNI.CallStaticBooleanMethod(clazz, methodID, new jvalue[0]);
		}

		/// <summary>
		/// The value travels in the f field to match (F)F. Java's float is returned without any
		/// conversion on this side.
		/// </summary>
		public static float dpi(float value)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "getDPI", "(F)F");
			jvalue[] p = new jvalue[1];
			p[0].f = value;
			return AndroidJNI.CallStaticFloatMethod(clazz, methodID, p);
		}

		/// <summary>
		/// A void call, so the caller gets no sign of whether or when it took effect.
		/// </summary>
		public static void SetFullScreenAsync ()
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "setFullScreenAsync", "()V");
			AndroidJNI.CallStaticVoidMethod(clazz, methodID, new jvalue[0]);
		}

		#region api
		public static void showGooglePlayGamePage ()
		{
			AndroidJNI.AttachCurrentThread ();
			var clazz = AndroidJNI.FindClass (CN);
			// A no-argument void call; the empty jvalue array matches the () in ()V.
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "showGooglePlayGamePage", "()V");
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, new jvalue[0]);
		}

		/// <summary>
		/// Obsolete, so callers get a compiler warning pointing them to native code, but the method
		/// still makes the JNI call.
		/// </summary>
		[System.Obsolete("Use native code instead")]
		public static void showBrowser (string url)
		{
			AndroidJNI.AttachCurrentThread ();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "showBrowser", "(Ljava/lang/String;)V");
			jvalue[] p = new jvalue[1];
			// Strings are passed as new Java strings made from the managed text, released after the call.
			p [0].l = AndroidJNI.NewStringUTF(url);
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
			AndroidJNI.DeleteLocalRef(p [0].l);
			AndroidJNI.DeleteLocalRef(clazz);
		}

		/// <summary>
		/// The descriptor lists only types, so mailto, subject and body must stay in this order in
		/// p. Each string is its own local reference, and all three are deleted with the class
		/// reference.
		/// </summary>
		public static void email (string mailto, string subject, string body)
		{
			AndroidJNI.AttachCurrentThread ();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "email", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			jvalue[] p = new jvalue[3];
			p [0].l = AndroidJNI.NewStringUTF (mailto);
			p [1].l = AndroidJNI.NewStringUTF (subject);
			p [2].l = AndroidJNI.NewStringUTF (body);
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
			AndroidJNI.DeleteLocalRef(p [0].l);
			AndroidJNI.DeleteLocalRef(p [1].l);
			AndroidJNI.DeleteLocalRef(p [2].l);
			AndroidJNI.DeleteLocalRef(clazz);
		}

		/// <summary>
		/// Four Java strings are packed in the order msg, subject, title, facebookUrl. Swapping two
		/// of them would still match the descriptor, so the lookup would not catch it.
		/// </summary>
		public static void share(string msg, string subject, string title, string facebookUrl)
		{
			AndroidJNI.AttachCurrentThread ();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "share", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			jvalue[] p = new jvalue[4];
			p [0].l = AndroidJNI.NewStringUTF(msg);
			p [1].l = AndroidJNI.NewStringUTF(subject);
			p [2].l = AndroidJNI.NewStringUTF(title);
			p [3].l = AndroidJNI.NewStringUTF(facebookUrl);
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
			AndroidJNI.DeleteLocalRef(p [0].l);
			AndroidJNI.DeleteLocalRef(p [1].l);
			AndroidJNI.DeleteLocalRef(p [2].l);
			AndroidJNI.DeleteLocalRef(p [3].l);
			AndroidJNI.DeleteLocalRef(clazz);
		}

		/// <summary>
		/// Obsolete wrapper. CallStaticStringMethod returns a managed string, read before the local
		/// references are deleted, so result stays valid after cleanup. dkryp has the same shape
		/// against the Java method dkryp.
		/// </summary>
		[System.Obsolete("Use native code instead")]
		public static string kryp(string text)
		{
			AndroidJNI.AttachCurrentThread ();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "kryp", "(Ljava/lang/String;)Ljava/lang/String;");
			jvalue[] p = new jvalue[1];
			p [0].l = AndroidJNI.NewStringUTF (text);
			string result = AndroidJNI.CallStaticStringMethod (clazz, methodID, p);
			AndroidJNI.DeleteLocalRef(p [0].l);
			AndroidJNI.DeleteLocalRef(clazz);
			return result;
		}

		[System.Obsolete("Use native code instead")]
		public static string dkryp(string text)
		{
			AndroidJNI.AttachCurrentThread ();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "dkryp", "(Ljava/lang/String;)Ljava/lang/String;");
			jvalue[] p = new jvalue[1];
			p [0].l = AndroidJNI.NewStringUTF (text);
			string result = AndroidJNI.CallStaticStringMethod (clazz, methodID, p);
			AndroidJNI.DeleteLocalRef(p [0].l);
			AndroidJNI.DeleteLocalRef(clazz);
			return result;
		}

		public static void ShowToast (string text)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			// The Java method is named showToast with a lowercase s; lookups are case-sensitive,
			// unlike how the C# name might suggest.
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "showToast", "(Ljava/lang/String;)V");
			jvalue[] p = new jvalue[1];
			p [0].l = AndroidJNI.NewStringUTF(text);
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
			AndroidJNI.DeleteLocalRef(p [0].l);
			AndroidJNI.DeleteLocalRef(clazz);
		}
		#endregion

		#region props
		/// <summary>
		/// Returns one Java string as given; any splitting is left to the caller.
		/// </summary>
		public static string getGLExtensions()
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "getGLExtensions", "()Ljava/lang/String;");
			return AndroidJNI.CallStaticStringMethod (clazz, methodID, new jvalue[0]);
		}

		/// <summary>
		/// A plain int from Java; its meaning is not interpreted here.
		/// </summary>
		public static int getLibBuildDate()
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "getLibBuildDate", "()I");
			return AndroidJNI.CallStaticIntMethod (clazz, methodID, new jvalue[0]);
		}

		/// <summary>
		/// Each read makes a fresh JNI call with no caching, so a value needed often should be kept
		/// by the caller.
		/// </summary>
		public static string LibVersion
		{
			get {
				AndroidJNI.AttachCurrentThread();
				var clazz = AndroidJNI.FindClass (CN);
				var methodID = AndroidJNI.GetStaticMethodID (clazz, "getLibVersion", "()Ljava/lang/String;");
				return AndroidJNI.CallStaticStringMethod (clazz, methodID, new jvalue[0]);
			}
		}
		/// <summary>
		/// Callers of getLibVersion compile with a warning naming the property; the method only
		/// forwards to it. The other obsolete get methods below work the same way.
		/// </summary>
		[System.Obsolete("Use \"LibVersion\" instead")]
		public static string getLibVersion() { return LibVersion; }

		public static bool getVerbose()
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "getVerbose", "()Z");
			return AndroidJNI.CallStaticBooleanMethod(clazz, methodID, new jvalue[0]);
		}

		/// <summary>
		/// getCountry, getLanguage and getLocale are three separate Java calls; their results are
		/// neither combined nor cached here.
		/// </summary>
		public static string getCountry()
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "getCountry", "()Ljava/lang/String;");
			return AndroidJNI.CallStaticStringMethod (clazz, methodID, new jvalue[0]);
		}

		public static string getLanguage()
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "getLanguage", "()Ljava/lang/String;");
			return AndroidJNI.CallStaticStringMethod (clazz, methodID, new jvalue[0]);
		}

		public static string getLocale()
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "getLocale", "()Ljava/lang/String;");
			return AndroidJNI.CallStaticStringMethod (clazz, methodID, new jvalue[0]);
		}

		/// <summary>
		/// Initialize uses this to set DEBUG. Calling it directly queries Java again and ignores
		/// the current field value.
		/// </summary>
		public static bool getDebug()
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "getDebug", "()Z");
			return AndroidJNI.CallStaticBooleanMethod(clazz, methodID, new jvalue[0]);
		}

		public static bool getThrowError()
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "getThrowError", "()Z");
			return AndroidJNI.CallStaticBooleanMethod(clazz, methodID, new jvalue[0]);
		}

		public static string PackageName
		{
			get {
				AndroidJNI.AttachCurrentThread();
				var clazz = AndroidJNI.FindClass (CN);
				var methodID = AndroidJNI.GetStaticMethodID (clazz, "getPackageName", "()Ljava/lang/String;");
				return AndroidJNI.CallStaticStringMethod (clazz, methodID, new jvalue[0]);
			}
		}
		[System.Obsolete("Use \"PackageName\" instead")]
		public static string getPackageName() { return PackageName; }

		/// <summary>
		/// Takes no argument and returns a float via ()F, unlike dpi, which sends a float and gets
		/// one back.
		/// </summary>
		public static float ScreenDensity
		{
			get {
				AndroidJNI.AttachCurrentThread();
				var clazz = AndroidJNI.FindClass (CN);
				var methodID = AndroidJNI.GetStaticMethodID (clazz, "getScreenDensity", "()F");
				return AndroidJNI.CallStaticFloatMethod (clazz, methodID, new jvalue[0]);
			}
		}
		[System.Obsolete("Use \"ScreenDensity\" instead")]
		public static float getScreenDensity() { return ScreenDensity; }

		public static int AndroidSDKVersion
		{
			get {
				AndroidJNI.AttachCurrentThread();
				var clazz = AndroidJNI.FindClass (CN);
				var methodID = AndroidJNI.GetStaticMethodID (clazz, "getAndroidSDKVersion", "()I");
				return AndroidJNI.CallStaticIntMethod (clazz, methodID, new jvalue[0]);
			}
		}
		[System.Obsolete("Use \"AndroidSDKVersion\" instead")]
		public static int getAndroidSDKVersion() { return AndroidSDKVersion; }

		public static string AppVersionName
		{
			get {
				AndroidJNI.AttachCurrentThread();
				var clazz = AndroidJNI.FindClass (CN);
				var methodID = AndroidJNI.GetStaticMethodID (clazz, "getAppVersionName", "()Ljava/lang/String;");
				return AndroidJNI.CallStaticStringMethod (clazz, methodID, new jvalue[0]);
			}
		}
		[System.Obsolete("Use \"AppVersionName\" instead")]
		public static string getAppVersionName() { return AppVersionName; }

		public static int AppVersionCode
		{
			get {
				AndroidJNI.AttachCurrentThread();
				var clazz = AndroidJNI.FindClass (CN);
				var methodID = AndroidJNI.GetStaticMethodID (clazz, "getAppVersionCode", "()I");
				return AndroidJNI.CallStaticIntMethod (clazz, methodID, new jvalue[0]);
			}
		}
		[System.Obsolete("Use \"AppVersionCode\" instead")]
		public static int getAppVersionCode() { return AppVersionCode; }

		/// <summary>
		/// The C# name differs from the Java method getUniqueID; the lookup uses the Java name.
		/// </summary>
		public static string deviceUniqueIdentifier
		{
			get {
				AndroidJNI.AttachCurrentThread();
				var clazz = AndroidJNI.FindClass (CN);
				var methodID = AndroidJNI.GetStaticMethodID (clazz, "getUniqueID", "()Ljava/lang/String;");
				return AndroidJNI.CallStaticStringMethod (clazz, methodID, new jvalue[0]);
			}
		}
		[System.Obsolete("Use \"deviceUniqueIdentifier\" instead")]
		public static string getUniqueID() { return deviceUniqueIdentifier; }

		/// <summary>
		/// Read-only here. The Java method is called UseNearby, with no get prefix, and this class
		/// has no setter for it.
		/// </summary>
		public static bool UseNearby
		{
			get
			{
				AndroidJNI.AttachCurrentThread ();
				var clazz = AndroidJNI.FindClass (CN);
				var methodID = AndroidJNI.GetStaticMethodID (clazz, "UseNearby", "()Z");
				return AndroidJNI.CallStaticBooleanMethod (clazz, methodID, new jvalue[0]);
			}
		}
		#endregion
	}
}
