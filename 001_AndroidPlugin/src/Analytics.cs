/*
 * Sends page tracking and index/value pairs to static methods of the Java class up/Analytics over
 * JNI. Each method attaches the thread, looks up the method by descriptor, calls it and releases
 * the references it created. No state is kept on the managed side.
 */
using UnityEngine;

namespace AndroidPlugin
{
	public static class Analytics
	{
		private const string CN = "up/Analytics";

		/// <summary>
		/// The boolean is stored in result first so that the string and class references can be
		/// deleted after the call and before returning.
		/// </summary>
		public static bool track(string page)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "track", "(Ljava/lang/String;)Z");
			jvalue[] p = new jvalue[1];
			p [0].l = AndroidJNI.NewStringUTF (page);
			bool result = AndroidJNI.CallStaticBooleanMethod (clazz, methodID, p);
			AndroidJNI.DeleteLocalRef(p [0].l);
			AndroidJNI.DeleteLocalRef(clazz);
			return result;
		}

		/// <summary>
		/// Same descriptor and cleanup as track; only the Java method name differs.
		/// </summary>
		public static bool trackAndDispatch(string page)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "trackAndDispatch", "(Ljava/lang/String;)Z");
			jvalue[] p = new jvalue[1];
			p [0].l = AndroidJNI.NewStringUTF (page);
			bool result = AndroidJNI.CallStaticBooleanMethod (clazz, methodID, p);
			AndroidJNI.DeleteLocalRef(p [0].l);
			AndroidJNI.DeleteLocalRef(clazz);
			return result;
		}

		/// <summary>
		/// Matches (ILjava/lang/String;)V, with the index in i and the value as a Java string in l.
		/// Only p[1] holds a reference, so it is the one deleted. trackDim has the same shape.
		/// </summary>
		public static void trackStat(int index, string value)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "trackStat", "(ILjava/lang/String;)V");
			jvalue[] p = new jvalue[2];
			p [0].i = index;
			p [1].l = AndroidJNI.NewStringUTF(value);
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
			AndroidJNI.DeleteLocalRef(p [1].l);
			AndroidJNI.DeleteLocalRef(clazz);
		}

		public static void trackDim(int index, string value)
		{
			AndroidJNI.AttachCurrentThread();
			var clazz = AndroidJNI.FindClass (CN);
			var methodID = AndroidJNI.GetStaticMethodID (clazz, "trackDim", "(ILjava/lang/String;)V");
			jvalue[] p = new jvalue[2];
			p [0].i = index;
			p [1].l = AndroidJNI.NewStringUTF(value);
			AndroidJNI.CallStaticVoidMethod (clazz, methodID, p);
			AndroidJNI.DeleteLocalRef(p [1].l);
			AndroidJNI.DeleteLocalRef(clazz);
		}
	}
}
