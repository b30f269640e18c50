/*
 * Forwards ad requests from Unity to static methods of the Java class up/Adskit over raw JNI. Each
 * method and property accessor follows the same steps: attach the thread, resolve the class, look
 * up the static method by name and type descriptor, pack the arguments into a jvalue array in
 * descriptor order, then invoke it. Enums cross as their int values, strings as new Java strings,
 * and a keyword array as one comma-joined string. Later calls name an ad by an int index, and no
 * method here stores or returns one.
 */
using UnityEngine;

namespace AndroidPlugin
{
    public static class Adskit
	{
		/// <summary>
		/// Slash-separated class name, the form FindClass expects; it is resolved again on every
		/// call.
		/// </summary>
		private const string CN = "up/Adskit";

		/// <summary>
		/// Sent across JNI as its int value, for example MOPUB as 3. The Java side receives the
		/// number, not the name, so renumbering changes what is sent.
		/// </summary>
		public enum AdProvider
		{
			NONE = 0,
			DEBUG = 1,
			ADMOBMEDIATION = 2,
			MOPUB = 3,
		}

		/// <summary>
		/// Also crosses JNI as a raw int and starts at 1, so SMARTBANNER is sent as 5.
		/// </summary>
		public enum AdType
		{
			BANNER = 1,
			/// <summary>
			/// Tablet only
			/// </summary>
			SQUARE = 2,
			/// <summary>
			/// Tablet only
			/// </summary>
			LEADERBOARD = 3,
			/// <summary>
			/// Tablet only
			/// </summary>
			LARGEBANNER = 4,
			SMARTBANNER = 5,
		}
		
		/// <summary>
		/// Each flag is one bit, so positions combine with |. For example, TOP | CENTER_HORIZONTAL
		/// is 0x0002 | 0x0020 = 0x0022, sent as the int 34. No combination is checked here.
		/// </summary>
		[System.Flags]
		public enum AdPos
		{
			LEFT = 0x0001,
			TOP = 0x0002,
			RIGHT = 0x0004,
			BOTTOM = 0x0008,
			CENTER_VERTICAL = 0x0010,
			CENTER_HORIZONTAL = 0x0020,
			CENTER = 0x0040
		};

		public static int getAdWidth(int index)
		{
			// Attaching first lets this run on a thread the Java VM has not seen yet; JNI calls
			// need an attached thread.
			AndroidJNI.AttachCurrentThread ();
			var clazz = AndroidJNI.FindClass (CN);
			// The name and descriptor must match the Java declaration exactly, or the lookup finds
			// no method to call.
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "getAdWidth", "(I)I");
			jvalue[] p = new jvalue[1];
			p [0].i = index;
			return AndroidJNI.CallStaticIntMethod (clazz, methodID, p);
		}

		public static int getAdHeight(int index)
		{
			AndroidJNI.AttachCurrentThread ();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "getAdHeight", "(I)I");
			jvalue[] p = new jvalue[1];
			p [0].i = index;
			return AndroidJNI.CallStaticIntMethod (clazz, methodID, p);
		}

		/// <summary>
		/// The descriptor (Ljava/lang/String;III)V fixes the order in p: the id string, then
		/// provider, type and alignment flags as ints.
		/// </summary>
		public static void addAdView(string pID, AdProvider pProvider, AdType pType, AdPos pAlign)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "addAdView", "(Ljava/lang/String;III)V");
			jvalue[] p = new jvalue[4];
			// NewStringUTF makes a JNI local reference holding a Java copy of pID. It is deleted
			// after the call, together with the class reference.
			p [0].l = AndroidJNI.NewStringUTF(pID);
			p [1].i = (int)pProvider;
			p [2].i = (int)pType;
			p [3].i = (int)pAlign;
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
			AndroidJNI.DeleteLocalRef(p [0].l);
			AndroidJNI.DeleteLocalRef(clazz);
		}

		/// <summary>
		/// The extra int gives the descriptor (Ljava/lang/String;IIII)V, which selects a different
		/// Java overload of addAdView. That overload takes the position pX, pY instead of alignment
		/// flags.
		/// </summary>
		public static void addAdView(string pID, AdProvider pProvider, AdType pType, int pX, int pY)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "addAdView", "(Ljava/lang/String;IIII)V");
			jvalue[] p = new jvalue[5];
			p [0].l = AndroidJNI.NewStringUTF(pID);
			p [1].i = (int)pProvider;
			p [2].i = (int)pType;
			p [3].i = pX;
			p [4].i = pY;
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
			AndroidJNI.DeleteLocalRef(p [0].l);
			AndroidJNI.DeleteLocalRef(clazz);
		}

		/// <summary>
		/// Keywords are joined with commas, so {"kids", "puzzle"} becomes "kids,puzzle". An empty
		/// array sends "". A null array makes string.Join throw before the Java method is called. A
		/// keyword that contains a comma cannot be told apart from two keywords.
		/// </summary>
		public static void setKeywords(int index, string[] keywords)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "setKeywords", "(ILjava/lang/String;)V");
			jvalue[] p = new jvalue[2];
			p [0].i = index;
			p [1].l = AndroidJNI.NewStringUTF(string.Join(",", keywords));
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
			AndroidJNI.DeleteLocalRef(p [1].l);
			AndroidJNI.DeleteLocalRef(clazz);
		}

		/// <summary>
		/// Same joining and edge cases as setKeywords, sent to the Java method
		/// setInterstitialKeywords.
		/// </summary>
		public static void setInterstitialKeywords(int index, string[] keywords)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "setInterstitialKeywords", "(ILjava/lang/String;)V");
			jvalue[] p = new jvalue[2];
			p [0].i = index;
			p [1].l = AndroidJNI.NewStringUTF(string.Join(",", keywords));
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
			AndroidJNI.DeleteLocalRef(p [1].l);
			AndroidJNI.DeleteLocalRef(clazz);
		}

		/// <summary>
		/// showAds, hideAds, moveAds and requeryAds pass only ints, so no Java string is created
		/// before the call.
		/// </summary>
		public static void showAds(int index)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "showAds", "(I)V");
			jvalue[] p = new jvalue[1];
			p [0].i = index;
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
		}

		public static void hideAds(int index)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "hideAds", "(I)V");
			jvalue[] p = new jvalue[1];
			p [0].i = index;
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
		}

		/// <summary>
		/// Takes the same flags as the alignment overload of addAdView, sent as one int. For
		/// example, BOTTOM | CENTER_HORIZONTAL is 0x0008 | 0x0020 = 0x0028, sent as 40.
		/// </summary>
		public static void moveAds(int index, AdPos align)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "moveAds", "(II)V");
			jvalue[] p = new jvalue[2];
			p [0].i = index;
			p [1].i = (int)align;
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
		}

		public static void requeryAds(int index)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "requeryAds", "(I)V");
			jvalue[] p = new jvalue[1];
			p [0].i = index;
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
		}

		/// <summary>
		/// Registers an interstitial by unit id and returns nothing. The index later passed to
		/// preloadInterstitialAd and showInterstitialAd does not come from this call.
		/// </summary>
		public static void addInterstitialAd(string adUnitId)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "addInterstitialAd", "(Ljava/lang/String;)V");
			jvalue[] p = new jvalue[1];
			p [0].l = AndroidJNI.NewStringUTF(adUnitId);
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
			AndroidJNI.DeleteLocalRef(p [0].l);
			AndroidJNI.DeleteLocalRef(clazz);
		}

		/// <summary>
		/// Preloading and showing are separate Java calls; nothing here requires preload to run
		/// before show.
		/// </summary>
		public static void preloadInterstitialAd(int index)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "preloadInterstitialAd", "(I)V");
			jvalue[] p = new jvalue[1];
			p [0].i = index;
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
		}

		public static void showInterstitialAd(int index)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "showInterstitialAd", "(I)V");
			jvalue[] p = new jvalue[1];
			p [0].i = index;
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
		}

		/// <summary>
		/// Reads and writes go to separate Java getter and setter methods, so no value is cached
		/// here. UseExpand works the same way.
		/// </summary>
		public static bool UseHeader
		{
			get {
				AndroidJNI.AttachCurrentThread();
				var clazz = AndroidJNI.FindClass (CN);
				var methodID = AndroidJNI.GetStaticMethodID (clazz, "getUseHeader", "()Z");
				return AndroidJNI.CallStaticBooleanMethod (clazz, methodID, new jvalue[0]);
			}
			set {
				AndroidJNI.AttachCurrentThread();
				var clazz = AndroidJNI.FindClass (CN);
				var methodID = AndroidJNI.GetStaticMethodID (clazz, "setUseHeader", "(Z)V");
				jvalue[] p = new jvalue[1];
				// A bool goes in the z field to match the Z in (Z)V.
				p [0].z = value;
				AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
			}
		}
		
		public static bool UseExpand
		{
			get {
				AndroidJNI.AttachCurrentThread();
				var clazz = AndroidJNI.FindClass (CN);
				var methodID = AndroidJNI.GetStaticMethodID (clazz, "getUseExpand", "()Z");
				return AndroidJNI.CallStaticBooleanMethod (clazz, methodID, new jvalue[0]);
			}
			set {
				AndroidJNI.AttachCurrentThread();
				var clazz = AndroidJNI.FindClass (CN);
				var methodID = AndroidJNI.GetStaticMethodID (clazz, "setUseExpand", "(Z)V");
				jvalue[] p = new jvalue[1];
				p [0].z = value;
				AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
			}
		}
		
		/// <summary>
		/// Java takes a signed int. In the default unchecked context the casts keep all 32 bits, so
		/// setting 0xFF000000 sends -16777216, and reading -16777216 back gives 0xFF000000.
		/// </summary>
		public static uint ExpandColor
		{
			get {
				AndroidJNI.AttachCurrentThread();
				var clazz = AndroidJNI.FindClass (CN);
				var methodID = AndroidJNI.GetStaticMethodID (clazz, "getExpandColor", "()I");
				return (uint)AndroidJNI.CallStaticIntMethod (clazz, methodID, new jvalue[0]);
			}
			set {
				AndroidJNI.AttachCurrentThread();
				var clazz = AndroidJNI.FindClass (CN);
				var methodID = AndroidJNI.GetStaticMethodID (clazz, "setExpandColor", "(I)V");
				jvalue[] p = new jvalue[1];
				p [0].i = (int)value;
				AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
			}
		}

		/// <summary>
		/// Both ids are sent as Java strings in parameter order. Both local references and the
		/// class reference are deleted after the call.
		/// </summary>
		public static void setupVideo(string pAdColonyAppID, string pAdColonyZoneID)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "setupVideo", "(Ljava/lang/String;Ljava/lang/String;)V");
			jvalue[] p = new jvalue[2];
			p [0].l = AndroidJNI.NewStringUTF(pAdColonyAppID);
			p [1].l = AndroidJNI.NewStringUTF(pAdColonyZoneID);
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
			AndroidJNI.DeleteLocalRef(p [0].l);
			AndroidJNI.DeleteLocalRef(p [1].l);
			AndroidJNI.DeleteLocalRef(clazz);
		}
		
		public static void addVideo(string pAdUnitID)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "addVideo", "(Ljava/lang/String;)V");
			jvalue[] p = new jvalue[1];
			p [0].l = AndroidJNI.NewStringUTF(pAdUnitID);
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
			AndroidJNI.DeleteLocalRef(p [0].l);
			AndroidJNI.DeleteLocalRef(clazz);
		}
		
		public static void preloadVideo(int pIndex)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "preloadVideo", "(I)V");
			jvalue[] p = new jvalue[1];
			p [0].i = pIndex;
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
		}
		
		public static void showVideo(int pIndex)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "showVideo", "(I)V");
			jvalue[] p = new jvalue[1];
			p [0].i = pIndex;
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
		}
		
		/// <summary>
		/// A Java boolean read fresh on each call, useful as a check before showVideo. Nothing is
		/// stored between calls.
		/// </summary>
		public static bool isVideoLoaded(int pIndex)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "isVideoLoaded", "(I)Z");
			jvalue[] p = new jvalue[1];
			p [0].i = pIndex;
			return AndroidJNI.CallStaticBooleanMethod (clazz, methodID, p);
		}
	}
}
