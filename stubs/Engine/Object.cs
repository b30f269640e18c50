// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, ScriptableObject): a headless, in-memory scene with the engine's
// lifecycle messages, found by reflection and driven by PlayerLoop. No rendering or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0 }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool _destroyed;
		private string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }
		public HideFlags hideFlags { get; set; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)PlayerLoop.Clone(original);
		}

		/// <summary>
		/// The object goes at once, inside this call; Unity's Destroy waits until the end of the
		/// current frame, so the object stays usable until then.
		/// </summary>
		public static void Destroy(Object obj) { DestroyImmediate(obj); }

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			if (obj is GameObject go) go.DestroyAll();
			else if (obj is Component c) c.gameObject.RemoveComponent(c);
			else obj._destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject._keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return PlayerLoop.ActiveComponents().FirstOrDefault(type.IsInstanceOfType);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return PlayerLoop.ActiveComponents().OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _keep;
		internal bool _prefab;
		private bool _activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			tag = "Untagged";
			AddComponentInternal(typeof(Transform), false);
			PlayerLoop._objects.Add(this);
		}

		/// <summary>A template kept out of the scene: never active, woken only through Instantiate.</summary>
		public static GameObject CreatePrefab(string name) { return new GameObject(name) { _prefab = true }; }

		public Transform transform { get { return (Transform)_components[0]; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; }
		public int layer { get; set; }
		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (_destroyed || !_activeSelf || _prefab) return false;
				Transform parent = transform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			if (was != activeInHierarchy) PlayerLoop.HierarchyChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) { return AddComponentInternal(type, true); }

		internal Component AddComponentInternal(Type type, bool wake)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			_components.Add(c);
			// While a scene builds, Awake waits for LoadScene's wake pass; Unity runs it inside
			// AddComponent.
			if (wake && activeInHierarchy && !PlayerLoop._loading && c is MonoBehaviour mb) mb.Wake();
			return c;
		}

		internal void RemoveComponent(Component c)
		{
			// Only OnDisable is sent, here and in DestroyAll; Unity also sends OnDestroy to each
			// awakened script it destroys.
			if (c is MonoBehaviour mb) mb.Disable();
			c._destroyed = true;
			_components.Remove(c);
		}

		internal void DestroyAll()
		{
			foreach (Transform child in transform._children.ToArray()) child.gameObject.DestroyAll();
			foreach (Component c in _components.ToArray())
			{
				if (c is MonoBehaviour mb) mb.Disable();
				c._destroyed = true;
			}
			if (transform.parent != null) transform.parent._children.Remove(transform);
			_destroyed = true;
			PlayerLoop._objects.Remove(this);
		}

		public T GetComponent<T>() { return _components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return _components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!_activeSelf && !includeInactive) return;
			found.AddRange(_components.OfType<T>());
			foreach (Transform child in transform._children) child.gameObject.Collect(found, includeInactive);
		}

		public static GameObject Find(string name)
		{
			// Names must match whole and exactly; Unity's Find also takes a slash-separated path
			// through the hierarchy.
			return PlayerLoop._objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (MonoBehaviour mb in _components.OfType<MonoBehaviour>().ToArray())
					received |= mb.Call(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			// The options argument is ignored, so no error is logged when nothing answers; Unity
			// logs one under RequireReceiver.
			for (Transform t = transform; t != null; t = t.parent)
			{
				t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

		public bool CompareTag(string tag) { return _gameObject.CompareTag(tag); }
		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			_gameObject.SendMessageUpwards(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour mb)
				{
					if (value && gameObject.activeInHierarchy && mb._awoken) mb.Wake();
					else if (!value) mb.Disable();
				}
			}
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		internal bool _done;
		internal object _wait;
		internal int _frame;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken, _started, _onEnabled;
		internal readonly List<Coroutine> _routines = new List<Coroutine>();

		static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			if (_methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return _methods[(type, name)] = found;
		}

		internal bool Call(string name, object arg = null)
		{
			MethodInfo m = Find(GetType(), name);
			if (m == null) return false;
			PlayerLoop.Invoke(() => m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }));
			return true;
		}

		internal void Wake()
		{
			if (!_awoken)
			{
				_awoken = true;
				Call("Awake");
			}
			if (enabled && gameObject.activeInHierarchy && !_onEnabled && !_destroyed)
			{
				_onEnabled = true;
				Call("OnEnable");
			}
		}

		internal void Disable()
		{
			// Coroutines end on every disable, including enabled set to false; Unity stops them
			// only when the GameObject is deactivated or the script is destroyed.
			_routines.Clear();
			if (!_onEnabled) return;
			_onEnabled = false;
			Call("OnDisable");
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// The routine starts even when the object is inactive; Unity refuses and logs an
			// error.
			Coroutine c = new Coroutine();
			c._stack.Push(routine);
			_routines.Add(c);
			PlayerLoop.Step(this, c);
			return c;
		}

		public void StopAllCoroutines() { _routines.Clear(); }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			T instance = (T)Activator.CreateInstance(typeof(T), true);
			// Only OnEnable is called; Unity calls Awake first, then OnEnable.
			MonoBehaviour.Find(typeof(T), "OnEnable")?.Invoke(instance, null);
			return instance;
		}
	}
}
