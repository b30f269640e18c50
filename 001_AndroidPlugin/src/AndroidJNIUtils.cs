using System;
using UnityEngine;

namespace AndroidPlugin
{
	internal static class AndroidJNIUtils
	{
		/// <summary>
		/// Builds a Java String[] from values; null input returns IntPtr.Zero rather than an empty
		/// array. The class and element strings are released here; the caller releases the array.
		/// </summary>
		public static IntPtr NewStringArray(string[] values)
		{
			if (values != null) 
			{
				IntPtr stringClass = AndroidJNI.FindClass("java/lang/String");
				IntPtr arrayObj = AndroidJNI.NewObjectArray(values.Length, stringClass, IntPtr.Zero);
				AndroidJNI.DeleteLocalRef(stringClass);
				for(int i=0; i<values.Length; ++i)
				{
					IntPtr value = AndroidJNI.NewStringUTF(values[i]);
					AndroidJNI.SetObjectArrayElement(arrayObj, i, value);
					AndroidJNI.DeleteLocalRef(value);
				}
				return arrayObj;
			}

			return IntPtr.Zero;
		}
	}
}
