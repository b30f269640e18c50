// Stand-in for the engine's JNI bridge: FindClass("up/Core") finds the device stand-in class
// up.Core in this assembly, GetStaticMethodID finds its static method by name and JNI signature,
// and CallStatic*Method converts the jvalue slots as the signature says. Java objects (strings,
// arrays) live in a reference table behind IntPtr handles until DeleteLocalRef clears them. A
// missing class or method fails at the call, as on a device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Each field has its own slot here, so setting one leaves the others; Unity's jvalue overlays
	/// all fields at one offset as a union and also has byte, char, short and double fields.
	/// </summary>
	public struct jvalue
	{
		public bool z;
		public int i;
		public long j;
		public float f;
		public IntPtr l;
	}

	public static class AndroidJNI
	{
		static readonly List<object> _refs = new List<object> { null };

		static IntPtr Ref(object value)
		{
			if (value == null) return IntPtr.Zero;
			_refs.Add(value);
			return (IntPtr)(_refs.Count - 1);
		}

		static object Deref(IntPtr handle) { return _refs[(int)handle]; }

		public static int AttachCurrentThread() { return 0; }

		public static IntPtr FindClass(string name)
		{
			if (name == "java/lang/String") return Ref(typeof(string));
			Type type = typeof(AndroidJNI).Assembly.GetType(name.Replace('/', '.'));
			if (type == null) throw new Exception("java.lang.NoClassDefFoundError: " + name);
			return Ref(type);
		}

		public static IntPtr GetStaticMethodID(IntPtr clazz, string name, string sig)
		{
			Type type = (Type)Deref(clazz);
			MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
				.FirstOrDefault(m => m.Name == name && Signature(m) == sig);
			if (method == null) throw new Exception("java.lang.NoSuchMethodError: " + type.Name + "." + name + sig);
			return Ref(method);
		}

		static string Code(Type t)
		{
			if (t == typeof(void)) return "V";
			if (t == typeof(bool)) return "Z";
			if (t == typeof(int)) return "I";
			if (t == typeof(long)) return "J";
			if (t == typeof(float)) return "F";
			if (t == typeof(string)) return "Ljava/lang/String;";
			if (t.IsArray) return "[" + Code(t.GetElementType());
			if (t == typeof(byte)) return "B";
			throw new NotSupportedException(t.Name);
		}

		static string Signature(MethodInfo m)
		{
			return "(" + string.Concat(m.GetParameters().Select(p => Code(p.ParameterType))) + ")" + Code(m.ReturnType);
		}

		static object Call(IntPtr methodID, jvalue[] args)
		{
			MethodInfo method = (MethodInfo)Deref(methodID);
			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[parameters.Length];
			for (int n = 0; n < parameters.Length; n++)
			{
				Type t = parameters[n].ParameterType;
				jvalue v = args[n];
				if (t == typeof(bool)) values[n] = v.z;
				else if (t == typeof(int)) values[n] = v.i;
				else if (t == typeof(long)) values[n] = v.j;
				else if (t == typeof(float)) values[n] = v.f;
				else if (t == typeof(string[])) values[n] = ((object[])Deref(v.l))?.Cast<string>().ToArray();
				else values[n] = Deref(v.l);
			}
			try { return method.Invoke(null, values); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}

		/// <summary>
		/// clazz is ignored in these calls and the method handle alone picks the method; Unity
		/// passes both on to JNI.
		/// </summary>
		public static void CallStaticVoidMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) { Call(methodID, args); }
		public static bool CallStaticBooleanMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) { return (bool)Call(methodID, args); }
		public static int CallStaticIntMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) { return (int)Call(methodID, args); }
		public static float CallStaticFloatMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) { return (float)Call(methodID, args); }
		public static string CallStaticStringMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) { return (string)Call(methodID, args); }

		public static IntPtr NewStringUTF(string bytes) { return Ref(bytes); }
		public static void DeleteLocalRef(IntPtr obj) { if (obj != IntPtr.Zero) _refs[(int)obj] = null; }
		public static IntPtr ToIntArray(int[] array) { return Ref(array?.ToArray()); }
		public static IntPtr ToByteArray(byte[] array) { return Ref(array?.ToArray()); }

		public static IntPtr NewObjectArray(int size, IntPtr clazz, IntPtr obj)
		{
			object[] array = new object[size];
			for (int n = 0; n < size; n++) array[n] = Deref(obj);
			return Ref(array);
		}

		public static void SetObjectArrayElement(IntPtr array, int index, IntPtr obj) { ((object[])Deref(array))[index] = Deref(obj); }
	}
}
