using System;
using UnityEngine;

namespace AndroidPlugin
{
	internal static class AndroidJNIUtils
	{
		/// <summary>
		/// Builds a Java String[] from values; null input returns IntPtr.Zero rather than an empty
		/// array.
		/// </summary>
		public static IntPtr NewStringArray(string[] values)
		{
			if (values != null) 
			{
				IntPtr arrayObj = AndroidJNI.NewObjectArray(values.Length, AndroidJNI.FindClass("java/lang/String"), IntPtr.Zero);
				for(int i=0; i<values.Length; ++i)
					AndroidJNI.SetObjectArrayElement(arrayObj, i, AndroidJNI.NewStringUTF(values[i]));
				return arrayObj;
			}

			return IntPtr.Zero;
		}
	}
}
