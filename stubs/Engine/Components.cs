// Stand-in for the engine's built-in components and assets: renderers, materials, colliders,
// bodies, camera and audio keep the values set on them; nothing is drawn, simulated or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Sprite : Object
	{
		public Texture2D texture { get; set; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> _values = new Dictionary<string, object>();
		public Material(string name) { this.name = name; }
		public Material(Material source) { name = source.name; foreach (var v in source._values) _values[v.Key] = v.Value; }
		public void SetFloat(string name, float value) { _values[name] = value; }
		public void SetColor(string name, Color value) { _values[name] = value; }
		public Color GetColor(string name) { return _values.TryGetValue(name, out object v) ? (Color)v : Color.white; }
		public void SetTexture(string name, Texture value) { _values[name] = value; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
		public Material material { get; set; }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
		public Sprite sprite { get; set; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 position { get { return transform.position; } set { transform.position = value; } }
		/// <summary>
		/// The transform moves at once here; in Unity, MovePosition moves the body during the next
		/// physics update.
		/// </summary>
		public void MovePosition(Vector2 position) { transform.position = new Vector3(position.x, position.y, transform.position.z); }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }

	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1, 1);
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
	}

	public class Camera : Behaviour
	{
		public float aspect { get; set; } = 1f;
		public float orthographicSize { get; set; } = 5f;
		/// <summary>The screen is this many pixels high, and as wide as the aspect makes it.</summary>
		internal const float PixelHeight = 1000f;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// Uses a fixed 1000-pixel height, ignores camera rotation and assumes an orthographic
			// camera; Unity uses the real screen size and the camera's full projection.
			return transform.position + new Vector3((position.x / (PixelHeight * aspect) - 0.5f) * 2f * orthographicSize * aspect, (position.y / PixelHeight - 0.5f) * 2f * orthographicSize, 0);
		}

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Component c in PlayerLoop.ActiveComponents())
					if (c is Camera cam && cam.enabled && cam.CompareTag("MainCamera")) return cam;
				return null;
			}
		}
	}

	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			// Only the name is kept and length, channels, frequency and stream are ignored,
			// whereas Unity builds a clip of that length and format.
			return new AudioClip { name = name };
		}
	}

	/// <summary>Plays nothing: it knows its clip, settings and whether it plays, and logs each play and stop.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public float panStereo { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
			if (isPlaying) Debug.Log("[audio] play " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			if (isPlaying) Debug.Log("[audio] stop " + clip.name);
			isPlaying = false;
		}
		public void Pause() { isPlaying = false; }
	}

	public class TextAsset : Object
	{
		public string text { get; set; }
	}
}
