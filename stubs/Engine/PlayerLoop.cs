// Stand-in for the engine's player loop and scene manager: the host registers a builder per scene,
// loads scenes and runs frames on a virtual clock, so every run is repeatable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static readonly List<GameObject> _objects = new List<GameObject>();
		internal static bool _loading;
		static string _pendingScene;
		static float _fixedAccum;
		static readonly List<string> _sceneNames = new List<string>();
		static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();

		/// <summary>Length of one frame in seconds of unscaled time.</summary>
		public static float FrameTime = 0.02f;
		/// <summary>Exceptions thrown by scripts the engine called, logged as the engine does.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static string LoadedScene { get; private set; }
		/// <summary>Set once the game has quit.</summary>
		public static bool Quitted { get; internal set; }
		internal static int LoadedIndex { get { return _sceneNames.IndexOf(LoadedScene); } }

		public static void RegisterScene(string name, Action build)
		{
			if (!_scenes.ContainsKey(name)) _sceneNames.Add(name);
			_scenes[name] = build;
		}

		internal static string SceneName(int index) { return _sceneNames[index]; }

		internal static void RequestScene(string name) { _pendingScene = name; }

		/// <summary>Destroys what the last scene left (bar DontDestroyOnLoad), builds the scene, then wakes it.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in _objects.ToArray())
				if (go.transform.parent == null && !go._keep && !go._destroyed) go.DestroyAll();
			LoadedScene = name;
			_loading = true;
			try { _scenes[name](); }
			finally { _loading = false; }
			foreach (GameObject go in _objects.ToArray())
				foreach (MonoBehaviour mb in go._components.OfType<MonoBehaviour>().ToArray())
					if (go.activeInHierarchy) mb.Wake();
			Debug.Log("[engine] scene " + name + " loaded");
		}

		/// <summary>Destroys every object, kept ones included, and rewinds the clock.</summary>
		public static void Reset()
		{
			foreach (GameObject go in _objects.ToArray()) if (!go._destroyed) go.DestroyAll();
			_objects.Clear();
			Errors.Clear();
			LoadedScene = null;
			Quitted = false;
			_pendingScene = null;
			_fixedAccum = 0;
			Time.Reset();
			Input._pressed.Clear();
			Input._touch = null;
			GUILayout._clicks.Clear();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			if (Quitted) return;
			Time.Advance(FrameTime);
			foreach (MonoBehaviour b in Live().Where(b => !b._started).ToArray())
			{
				if (!IsLive(b) || b._started) continue;
				b._started = true;
				b.Call("Start");
			}
			_fixedAccum += FrameTime * Time.timeScale;
			float delta = Time.deltaTime;
			// A frame may run any number of fixed steps; Unity limits this catch-up by
			// Time.maximumDeltaTime.
			while (_fixedAccum >= Time.fixedDeltaTime - 1e-5f)
			{
				_fixedAccum -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
			}
			Time.deltaTime = delta;
			Each("Update");
			foreach (MonoBehaviour b in Live().ToArray())
				foreach (Coroutine c in b._routines.ToArray())
					if (IsLive(b) && b._routines.Contains(c) && Ready(c)) Step(b, c);
			GUILayout.Drawn.Clear();
			// OnGUI runs once per frame; Unity calls it at least twice, for the layout and repaint
			// events, and once more for each input event.
			Each("OnGUI");
			Input._pressed.Clear();
			GUILayout._clicks.Clear();
			if (_pendingScene != null)
			{
				string scene = _pendingScene;
				_pendingScene = null;
				LoadScene(scene);
			}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Live().ToArray())
				if (IsLive(b)) b.Call(message);
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return _objects.ToArray().Where(o => o.activeInHierarchy)
				.SelectMany(o => o._components.OfType<MonoBehaviour>()).Where(IsLive);
		}

		static bool IsLive(MonoBehaviour b)
		{
			return !b._destroyed && b._awoken && b.enabled && b.gameObject.activeInHierarchy;
		}

		internal static IEnumerable<Component> ActiveComponents()
		{
			return _objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o._components);
		}

		internal static void Invoke(Action call)
		{
			try { call(); }
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Errors.Add(inner);
				Debug.LogError(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c._frame >= Time.frameCount) return false;
			switch (c._wait)
			{
				case WaitForSeconds w: return Time.time >= w._until;
				case Coroutine inner: return inner._done;
				default: return true;
			}
		}

		internal static void Step(MonoBehaviour owner, Coroutine c)
		{
			while (true)
			{
				if (c._stack.Count == 0)
				{
					c._done = true;
					owner._routines.Remove(c);
					return;
				}
				IEnumerator top = c._stack.Peek();
				bool moved = false, failed = true;
				Invoke(() => { moved = top.MoveNext(); failed = false; });
				if (failed) c._stack.Clear();
				if (failed || !moved)
				{
					if (c._stack.Count > 0) c._stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator nested)
				{
					c._stack.Push(nested);
					continue;
				}
				c._wait = top.Current;
				c._frame = Time.frameCount;
				if (c._wait is WaitForSeconds w) w._until = Time.time + w._seconds;
				return;
			}
		}

		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			Object copy = map[original];
			// Inside a scene build, the clone is woken later by LoadScene's wake pass; Unity wakes
			// it inside Instantiate.
			if (!_loading) WakeTree(clone);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.SetActive(source.activeSelf);
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.eulerAngles = source.transform.eulerAngles;
			if (parent != null) go.transform.SetParentLocal(parent);
			foreach (Component c in source._components.Skip(1))
				map[c] = go.AddComponentInternal(c.GetType(), false);
			foreach (Transform child in source.transform._children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (engine || (f.IsPublic && !f.IsNotSerialized))
						f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			// Other objects, such as instances of serializable classes, are shared by reference
			// with the original; Unity gives the clone its own deep copies.
			return value;
		}

		static void WakeTree(GameObject root)
		{
			if (!root.activeInHierarchy) return;
			foreach (MonoBehaviour mb in root._components.OfType<MonoBehaviour>().ToArray())
				if (root.activeInHierarchy) mb.Wake();
			foreach (Transform child in root.transform._children.ToArray()) WakeTree(child.gameObject);
		}

		internal static void HierarchyChanged(GameObject root, bool nowActive)
		{
			if (nowActive)
			{
				if (!_loading) WakeTree(root);
				return;
			}
			foreach (MonoBehaviour mb in root._components.OfType<MonoBehaviour>().ToArray()) mb.Disable();
			foreach (Transform child in root.transform._children.ToArray())
				if (child.gameObject.activeSelf) HierarchyChanged(child.gameObject, false);
		}
	}
}
