// Stand-in for the Unity engine, which is not on this machine: only the members that the game's
// scripts, the start and the tests call, each doing its plain work. Engine.Frame plays Unity's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var prefab = (GameObject)original;
			// Unlike Unity, which names the copy with a (Clone) suffix and also copies child
			// objects, this keeps the prefab's name and copies only the object's own components,
			// shallowly.
			var copy = new GameObject(prefab.name) { layer = prefab.layer };
			foreach (var c in prefab.components.Where(c => !(c is Transform)))
			{
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public static readonly List<GameObject> Live = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool alive;
		public int layer;
		public readonly Transform transform;

		// A prefab is kept out of the live objects, as an asset is in Unity.
		public GameObject(string name, bool prefab = false)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			alive = !prefab;
			if (alive)
				Live.Add(this);
		}
		public static GameObject Find(string name) => Live.Find(g => g.name == name);
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
		public AudioSource audio => GetComponent<AudioSource>();
		public GUIText guiText => GetComponent<GUIText>();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public Collider2D collider2D => GetComponent<Collider2D>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class Transform : Component
	{
		private Vector3 pos;
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform>();
		public Quaternion rotation;

		// Children keep their place relative to their parent when it moves.
		public Vector3 position
		{
			get => pos;
			set
			{
				var move = value - pos;
				pos = value;
				children.ForEach(c => c.position += move);
			}
		}
		public Transform parent
		{
			get => parentTransform;
			// Unlike Unity, this does not remove the object from the old parent's children, and
			// null throws here, where Unity moves the object to the root.
			set { parentTransform = value; value.children.Add(this); }
		}
		public Transform Find(string name) => children.Find(c => c.gameObject.name == name);
		public void Translate(Vector3 move) => position += move;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 operator *(Vector3 v, float k) => new Vector3(v.x * k, v.y * k, v.z * k);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Quaternion { }

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
		public static Color blue => new Color(0, 0, 1, 1);
	}

	// Blank placeholder art: only a size.
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object { }

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState();
	}

	public class GUISkin
	{
		public Font font;
		public GUIStyle button = new GUIStyle();
	}

	public class GUIContent
	{
		public Texture image;
	}

	// Each frame keeps what OnGUI drew on the screen: textures and buttons by name and place, labels by text.
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Color backgroundColor;
		public static readonly List<string> Drawn = new List<string>();

		static void Draw(Rect r, string what)
		{
			if (r.x + r.width > 0 && r.x < Screen.width && r.y + r.height > 0 && r.y < Screen.height)
				Drawn.Add(what);
		}
		public static void DrawTexture(Rect r, Texture image) => Draw(r, $"{image.name}@{r.x:0},{r.y:0}");
		public static void Label(Rect r, string text) => Draw(r, $"\"{text}\"");
		/// <summary>
		/// The style is ignored here, whereas Unity draws the label with it.
		/// </summary>
		public static void Label(Rect r, string text, GUIStyle style) => Label(r, text);
		public static bool Button(Rect r, GUIContent content)
		{
			DrawTexture(r, content.image);
			return Engine.Click is Vector2 click && r.Contains(click);
		}
	}

	public class GUIText : Component
	{
		public string text;
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	public static class Application
	{
		// Drops the live objects and builds the scene again through the builder that the start registers.
		public static void LoadLevel(int index)
		{
			GameObject.Live.ForEach(g => g.alive = false);
			GameObject.Live.Clear();
			// The scene is built at once here, while Unity completes the load at the next frame;
			// objects dropped here are skipped for the rest of the current frame through their
			// alive flag.
			Engine.Scenes(index);
		}
	}

	// Kept for the life of the process.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, float> values = new Dictionary<string, float>();
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static float GetFloat(string key) => values.GetValueOrDefault(key);
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
		/// <summary>
		/// Unity's float Range can return max, but this one stays below it.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float time;
		/// <summary>
		/// Fixed here, whereas Unity's deltaTime varies from frame to frame.
		/// </summary>
		public const float deltaTime = 0.02f;
	}

	public static class Debug
	{
		public static void Log(object message) => System.Diagnostics.Trace.WriteLine(message);
	}

	public static class LayerMask
	{
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "Water", "UI", "Dat" };
		public static int NameToLayer(string name) => Array.IndexOf(layers, name);
	}

	public class Collider2D : Component
	{
		public bool enabled = true;
		public Vector2 size = new Vector2(1, 1);
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	public static class Physics2D
	{
		static IEnumerable<Collider2D> Colliders() =>
			GameObject.Live.Select(g => g.GetComponent<Collider2D>()).Where(c => c != null && c.enabled);

		// Clips the segment to the collider's box, one axis at a time.
		static bool Crosses(Vector2 a, Vector2 b, Collider2D c)
		{
			float t0 = 0, t1 = 1;
			bool Axis(float from, float to, float centre, float half)
			{
				float lo = centre - half - from, hi = centre + half - from, d = to - from;
				if (d == 0)
					return lo <= 0 && hi >= 0;
				t0 = Math.Max(t0, Math.Min(lo / d, hi / d));
				t1 = Math.Min(t1, Math.Max(lo / d, hi / d));
				return t0 <= t1;
			}
			var p = c.transform.position;
			return Axis(a.x, b.x, p.x, c.size.x / 2) && Axis(a.y, b.y, p.y, c.size.y / 2);
		}
		public static bool Linecast(Vector2 start, Vector2 end, int layerMask) =>
			Colliders().Any(c => (layerMask & 1 << c.gameObject.layer) != 0 && Crosses(start, end, c));

		// Gravity changes each body's velocity and moves it; a falling body with its collider on comes to rest on top of another.
		internal static void Step()
		{
			foreach (var body in GameObject.Live.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
			{
				// Only a falling body landing on a top is resolved here; Unity's physics also
				// stops bodies at sides and from below.
				body.velocity.y += -9.81f * body.gravityScale * Time.deltaTime;
				var from = body.transform.position;
				var to = from + new Vector3(body.velocity.x, body.velocity.y, 0) * Time.deltaTime;
				var own = body.collider2D;
				if (own != null && own.enabled && body.velocity.y < 0)
					foreach (var c in Colliders().Where(c => c != own))
					{
						var p = c.transform.position;
						float top = p.y + c.size.y / 2, half = own.size.y / 2;
						if (Math.Abs(p.x - from.x) < (c.size.x + own.size.x) / 2 && from.y - half >= top && to.y - half < top)
						{
							to.y = top + half;
							body.velocity.y = 0;
						}
					}
				body.transform.position = to;
			}
		}
	}

	public class Renderer : Component
	{
		public string sortingLayerName;
	}

	public class Animator : Component
	{
		public readonly List<string> Triggers = new List<string>();
		public void SetTrigger(string name) => Triggers.Add(name);
	}

	public class AudioSource : Component
	{
		public bool isPlaying;
		public int Plays;
		public void Play() { isPlaying = true; Plays++; }
		public void Pause() => isPlaying = false;
		public void Stop() => isPlaying = false;
	}

	public class ParticleSystem : Component
	{
		public int Plays;
		public void Play() => Plays++;
	}

	// The engine's part: one call runs one frame in Unity's order; the host's input comes after Start, as Unity's does.
	public static class Engine
	{
		public static Action<int> Scenes;
		public static Vector2? Click;

		static void Call(MonoBehaviour script, string message)
		{
			if (script.gameObject.alive)
				script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		public static void Frame(Action input = null)
		{
			var scripts = GameObject.Live.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var s in scripts.Where(s => !s.started))
			{
				s.started = true;
				Call(s, "Start");
			}
			input?.Invoke();
			scripts.ForEach(s => Call(s, "Update"));
			Physics2D.Step();
			GUI.Drawn.Clear();
			// OnGUI runs once per frame here, whereas Unity may call it several times per frame,
			// once for each GUI event.
			scripts.ForEach(s => Call(s, "OnGUI"));
			Click = null;
			Time.time += Time.deltaTime;
		}
	}
}
