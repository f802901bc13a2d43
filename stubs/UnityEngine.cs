// Stand-in for the Unity engine (Unity 4 API): only the types and members that src/ and the start call.
// It does the engine's work plainly: objects with components, scenes built by the start's builders, a
// frame loop with a fixed step, taps, recorded GUI draws, PlayerPrefs in a text file and plain 2D box
// physics. Nothing is rendered and no sound is played: sounds and logs print a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 up { get { return new Vector2 (0, 1); } }

		public static Vector2 operator * (float d, Vector2 a) { return new Vector2 (d * a.x, d * a.y); }

		public static Vector2 operator * (Vector2 a, float d) { return d * a; }

		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }

		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }

		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator * (float d, Vector3 a) { return new Vector3 (d * a.x, d * a.y, d * a.z); }

		public static Vector3 operator * (Vector3 a, float d) { return d * a; }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;

		public static float Floor (float f) { return (float)Math.Floor (f); }

		public static float Cos (float f) { return (float)Math.Cos (f); }

		public static float Sin (float f) { return (float)Math.Sin (f); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		/// <summary>
		/// An integer from min up to, not including, max
		/// </summary>
		public static int Range (int min, int max) { return random.Next (min, max); }

		public static float Range (float min, float max) { return min + (float)random.NextDouble () * (max - min); }
	}

	public class Object {
		public string name;

		/// <summary>
		/// Clones a game object with its components, active as the original
		/// </summary>
		public static Object Instantiate (Object original) {
			var source = (GameObject)original;
			var copy = new GameObject (source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
			copy.components.Clear ();
			foreach (var component in source.components) {
				var clone = (Component)typeof (object).GetMethod ("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (component, null);
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			copy.transform = copy.GetComponent<Transform> ();
			return copy;
		}
	}

	public class Texture : Object {
		public int width, height;
		public TextureWrapMode wrapMode;
	}

	public class Texture2D : Texture {
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
	}

	public enum TextureWrapMode { Repeat }

	public class Material : Object {
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class GUISkin : Object { }

	public class RectOffset {
		public int left, right, top, bottom;
	}

	public class GUIStyle {
		public string name = "";
		public int fontSize;
		public RectOffset padding = new RectOffset ();
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf = true;

		/// <summary>
		/// A new object in the current scene, with its transform
		/// </summary>
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SetActive (bool value) { activeSelf = value; }

		/// <summary>
		/// The active object of that name, or null
		/// </summary>
		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (o => o.activeSelf && o.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }

		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class Transform : Component {
		public Vector3 position;

		public void Translate (Vector3 translation) { position = position + translation; }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }

	/// <summary>
	/// Plays the sprite animations, which are not rendered here
	/// </summary>
	public class Animator : Behaviour {
		public void SetInteger (string name, int value) { }
	}

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) { Console.WriteLine ("sound " + clip.name); }
	}

	public class Renderer : Component {
		public Material material;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class Rigidbody2D : Component {
		public float mass = 1;
		public Vector2 velocity;
		internal Vector2 force;

		/// <summary>
		/// Applied over the next physics step
		/// </summary>
		public void AddForce (Vector2 force) { this.force = new Vector2 (this.force.x + force.x, this.force.y + force.y); }
	}

	/// <summary>
	/// A box of the given size around its object, solid or a trigger
	/// </summary>
	public class Collider2D : Component {
		public Vector2 size = new Vector2 (1, 1);
		public bool isTrigger;
	}

	public class Collision2D {
		/// <summary>
		/// The other collider
		/// </summary>
		public Collider2D collider;
	}

	public enum TouchPhase { Began }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {
		internal static Touch[] touches = new Touch[0];
		public static bool multiTouchEnabled;

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch (int index) { return touches[index]; }
	}

	public class Event {
		public static Event current = new Event ();
		public bool isMouse;
	}

	public static class Screen {
		public static int width, height;
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Resources {
		public static Object Load (string path) { return Engine.prefabs.GetValueOrDefault (path); }
	}

	public static class Application {
		public static int loadedLevel;

		public static void LoadLevel (string name) { LoadLevel (Engine.scenes.FindIndex (s => s.name == name)); }

		/// <summary>
		/// Switches to that scene at the end of the frame
		/// </summary>
		public static void LoadLevel (int index) { Engine.level = index; }
	}

	/// <summary>
	/// Kept in PlayerPrefs.txt beside the program, a key=value line each, written by Save
	/// </summary>
	public static class PlayerPrefs {
		static readonly string file = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
		static readonly Dictionary<string, int> values = File.Exists (file)
			? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1]))
			: new Dictionary<string, int> ();

		public static int GetInt (string key) { return values.GetValueOrDefault (key); }

		public static void SetInt (string key, int value) { values[key] = value; }

		public static void Save () { File.WriteAllLines (file, values.Select (p => p.Key + "=" + p.Value)); }
	}

	public static class GUI {
		public static GUISkin skin;

		public static void DrawTexture (Rect position, Texture image) { Draw ("texture " + image.name, position); }

		public static void Label (Rect position, string text, GUIStyle style) { Draw ("label " + Text (text, style), position); }

		public static bool Button (Rect position, Texture image) { return Draw ("button " + image.name, position); }

		public static bool Button (Rect position, string text, GUIStyle style) { return Draw ("button " + Text (text, style), position); }

		static string Text (string text, GUIStyle style) { return "\"" + text + "\"" + (style.name == "" ? "" : " " + style.name); }

		/// <summary>
		/// Records the draw; true when this frame's tap lies in the rect
		/// </summary>
		static bool Draw (string what, Rect r) {
			Engine.draws.Add (string.Format ("{0} ({1:0}, {2:0}, {3:0}, {4:0})", what, r.x, r.y, r.width, r.height));
			var tap = Engine.tap;
			return tap != null && tap.Value.x >= r.x && tap.Value.x < r.x + r.width && tap.Value.y >= r.y && tap.Value.y < r.y + r.height;
		}
	}

	public static class Social {
		public static ISocialPlatform Active;

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore (long score, string board, Action<bool> callback) { Active.ReportScore (score, board, callback); }

		public static void ReportProgress (string achievement, double progress, Action<bool> callback) {
			Active.ReportProgress (achievement, progress, callback);
		}
	}

	/// <summary>
	/// The host's side of the engine: the scenes and prefabs that the start registers, and the frame loop
	/// </summary>
	public static class Engine {
		public const float step = 0.02f;
		const float gravity = -9.81f;
		public static readonly List<(string name, Action build)> scenes = new List<(string, Action)> ();
		public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		public static readonly List<GameObject> objects = new List<GameObject> ();

		/// <summary>
		/// What the last frame's GUI passes drew
		/// </summary>
		public static readonly List<string> draws = new List<string> ();
		internal static int? level;
		internal static Vector2? tap;
		static List<Action> later = new List<Action> ();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)> ();

		/// <summary>
		/// Keeps the object out of the scene, for Resources.Load under that path
		/// </summary>
		public static void Prefab (string path, GameObject prefab) {
			objects.Remove (prefab);
			prefabs[path] = prefab;
		}

		/// <summary>
		/// Runs on the next frame, as a service answers after its own screen
		/// </summary>
		internal static void Later (Action action) { later.Add (action); }

		public static void Wait (float seconds) {
			for (int i = (int)Math.Round (seconds / step); i > 0; i--)
				Frame ();
		}

		/// <summary>
		/// One frame, with a tap at that screen pixel (from the top left) if given
		/// </summary>
		public static void Frame (Vector2? tapAt = null) {
			var answers = later;
			later = new List<Action> ();
			answers.ForEach (a => a ());

			Time.deltaTime = step;
			Time.time += step;
			tap = tapAt;
			Input.touches = tapAt == null ? new Touch[0]
				: new[] { new Touch { phase = TouchPhase.Began, position = new Vector2 (tapAt.Value.x, Screen.height - tapAt.Value.y) } };
			Event.current.isMouse = tapAt != null;

			Send ("Start");
			Physics ();
			Send ("Update");
			draws.Clear ();
			Send ("OnGUI");

			tap = null;
			Input.touches = new Touch[0];
			Event.current.isMouse = false;
			if (level != null) {
				var scene = scenes[level.Value];
				Application.loadedLevel = level.Value;
				level = null;
				objects.Clear ();
				draws.Clear ();
				contacts.Clear ();
				Console.WriteLine ("scene " + scene.name);
				scene.build ();
			}
		}

		/// <summary>
		/// Calls the message on each enabled component of the active objects; Start only once
		/// </summary>
		static void Send (string message) {
			foreach (var component in objects.Where (o => o.activeSelf).SelectMany (o => o.components).ToList ()) {
				if (!component.gameObject.activeSelf || component is Behaviour b && !b.enabled || message == "Start" && component.started)
					continue;
				component.started = true;
				Call (component, message);
			}
		}

		static void Call (Component component, string message, params object[] args) {
			if (component.gameObject.activeSelf)
				component.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (component, args);
		}

		static void Tell (Collider2D to, string message, object arg) {
			foreach (var component in to.gameObject.components.ToList ())
				Call (component, message, arg);
		}

		/// <summary>
		/// Moves the bodies, then sends the enter messages of the boxes that began to touch and pushes
		/// bodies out of solid boxes
		/// </summary>
		static void Physics () {
			foreach (var body in objects.Where (o => o.activeSelf).Select (o => o.GetComponent<Rigidbody2D> ()).Where (b => b != null)) {
				body.velocity = new Vector2 (body.velocity.x + body.force.x * step / body.mass,
				                             body.velocity.y + (body.force.y / body.mass + gravity) * step);
				body.force = new Vector2 ();
				body.transform.Translate (body.velocity * step);
			}

			var boxes = objects.Where (o => o.activeSelf).Select (o => o.GetComponent<Collider2D> ()).Where (c => c != null).ToList ();
			var touching = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					Collider2D a = boxes[i], b = boxes[j];
					Vector3 p = a.transform.position, q = b.transform.position;
					float dx = (a.size.x + b.size.x) / 2 - Math.Abs (p.x - q.x);
					float dy = (a.size.y + b.size.y) / 2 - Math.Abs (p.y - q.y);
					if (!a.gameObject.activeSelf || !b.gameObject.activeSelf || dx < -1e-4f || dy < -1e-4f)
						continue;
					touching.Add ((a, b));
					bool solid = !a.isTrigger && !b.isTrigger;
					var body = a.rigidbody2D ?? b.rigidbody2D;
					if (solid && body != null && dx > 0 && dy > 0) {
						var other = body.gameObject == a.gameObject ? q : p;
						var position = body.transform.position;
						var velocity = body.velocity;
						if (dx < dy) {
							position.x += position.x < other.x ? -dx : dx;
							velocity.x = 0;
						} else {
							position.y += position.y < other.y ? -dy : dy;
							velocity.y = 0;
						}
						body.transform.position = position;
						body.velocity = velocity;
					}
					if (contacts.Contains ((a, b)))
						continue;
					if (solid) {
						Tell (a, "OnCollisionEnter2D", new Collision2D { collider = b });
						Tell (b, "OnCollisionEnter2D", new Collision2D { collider = a });
					} else {
						Tell (a, "OnTriggerEnter2D", b);
						Tell (b, "OnTriggerEnter2D", a);
					}
				}
			contacts = touching;
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ISocialPlatform {
		ILocalUser localUser { get; }

		void ReportScore (long score, string board, Action<bool> callback);

		void ReportProgress (string achievement, double progress, Action<bool> callback);
	}

	public interface ILocalUser {
		bool authenticated { get; }

		void Authenticate (Action<bool> callback);
	}
}
