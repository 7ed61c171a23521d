// Stand-in for the Unity engine's player, the host program that runs the game's scripts: the build's levels, a
// player loop at a fixed 60 frames a second, and the host's input and screen, read from typed commands and printed.
// No rendering, sound or physics: colliders are spheres that report when they start to overlap.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		internal class Call {
			public MonoBehaviour owner;
			public string method;
			public float due, rate;
		}

		static readonly Dictionary<int, (string name, Action build)> levels = new Dictionary<int, (string, Action)> ();
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Call> invokes = new List<Call> ();
		internal static List<(Object obj, float due)> destroys = new List<(Object, float)> ();
		static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)> ();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode> ();
		static int? pending;
		internal static string level;
		internal static bool quit;
		static int frame;

		public static void AddLevel (int index, string name, Action build) => levels[index] = (name, build);

		// An object outside the scene, for Instantiate: it neither runs nor is found.
		public static GameObject Prefab (string name, string tag) => new GameObject (name) { tag = tag, prefab = true };

		// Starts the level and plays it from the commands read.
		public static void Play (string levelName, TextReader input) {
			Time.timeScale = 1;
			Time.time = 0;
			frame = 0;
			quit = false;
			Input.held.Clear ();
			pressed.Clear ();
			Input.touches = new Touch[0];
			Input.acceleration = Input.mousePosition = Vector3.zero;
			GUI.click = null;
			LoadLevel (levelName);
			BuildPending ();
			Run (input);
		}

		// Plays on from the commands read, until Quit or the end of the input.
		public static void Run (TextReader input) {
			string line;
			while (!quit && (line = input.ReadLine ()) != null) {
				var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
				switch (words.FirstOrDefault ()) {
				case "frames":
					for (int i = int.Parse (words[1]); i > 0 && !quit; i--)
						Frame ();
					break;
				case "hold":
					foreach (var key in words.Skip (1).Select (Enum.Parse<KeyCode>))
						if (Input.held.Add (key))
							pressed.Add (key);
					break;
				case "release":
					foreach (var key in words.Skip (1).Select (Enum.Parse<KeyCode>))
						Input.held.Remove (key);
					break;
				case "click":
					GUI.click = new Vector2 (float.Parse (words[1]), float.Parse (words[2]));
					break;
				case "touch":
					Input.touches = words[1] == "off" ? new Touch[0] : new[] { new Touch { position = new Vector2 (float.Parse (words[1]), float.Parse (words[2])) } };
					break;
				case "tilt":
					Input.acceleration = new Vector3 (float.Parse (words[1]), float.Parse (words[2]), float.Parse (words[3]));
					break;
				case "mouse":
					Input.mousePosition = new Vector3 (float.Parse (words[1]), float.Parse (words[2]), 0);
					break;
				case "show":
					Show ();
					break;
				case null:
					break;
				default:
					Console.WriteLine ("unknown command: " + line);
					break;
				}
			}
		}

		internal static void LoadLevel (object key) {
			Console.WriteLine ("LoadLevel " + key);
			var found = levels.Where (l => l.Key.Equals (key) || l.Value.name.Equals (key)).Select (l => (int?)l.Key).FirstOrDefault ();
			if (found == null)
				Console.WriteLine ($"error: level '{key}' is not in the build");
			else
				pending = found;
		}

		// Awake, then Main, as Unity calls them when a script is loaded.
		internal static void Load (MonoBehaviour behaviour) {
			Send (behaviour, "Awake");
			Send (behaviour, "Main");
		}

		static void BuildPending () {
			foreach (var g in objects.ToList ())
				Kill (g);
			invokes.Clear ();
			destroys.Clear ();
			touching.Clear ();
			Time.timeSinceLevelLoad = 0;
			level = levels[pending.Value].name;
			var build = levels[pending.Value].build;
			pending = null;
			build ();
		}

		static List<MonoBehaviour> Behaviours () => objects.Where (g => g.live).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();

		static void Frame () {
			frame++;
			Input.down = pressed;
			pressed = new HashSet<KeyCode> ();
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			var behaviours = Behaviours ();
			foreach (var b in behaviours.Where (b => !b.started)) {
				b.started = true;
				Send (b, "Start");
			}
			foreach (var b in behaviours)
				Send (b, "Update");
			foreach (var call in invokes.Where (c => c.due <= Time.time).ToList ()) {
				if (call.rate < 0)
					invokes.Remove (call);
				call.due += call.rate;
				Send (call.owner, call.method);
			}
			// Unity sends OnCollisionEnter in its physics step, before Update, and only when one
			// of the pair has a non-kinematic Rigidbody. Here any overlapping spheres count,
			// checked after Update and the invokes.
			Collide ();
			GUI.drawn.Clear ();
			foreach (var b in Behaviours ())
				Send (b, "OnGUI");
			GUI.click = null;
			foreach (var d in destroys.Where (d => d.due <= Time.time).ToList ()) {
				destroys.Remove (d);
				Kill (d.obj);
			}
			invokes.RemoveAll (c => c.owner.destroyed);
			if (pending != null)
				BuildPending ();
		}

		static void Kill (Object obj) {
			if (obj is GameObject g) {
				foreach (var child in g.transform.children.ToList ())
					Kill (child.gameObject);
				g.transform.parent = null;
				g.components.ForEach (c => c.destroyed = true);
				objects.Remove (g);
			} else if (obj is Component c)
				c.gameObject.components.Remove (c);
			obj.destroyed = true;
		}

		// OnCollisionEnter on both sides when two colliders start to overlap.
		static void Collide () {
			var colliders = objects.Where (g => g.live).SelectMany (g => g.components.OfType<SphereCollider> ()).ToList ();
			var now = new HashSet<(SphereCollider, SphereCollider)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					var pair = (colliders[i], colliders[j]);
					float reach = pair.Item1.radius + pair.Item2.radius;
					if ((pair.Item1.transform.position - pair.Item2.transform.position).sqrMagnitude < reach * reach && now.Add (pair) && !touching.Contains (pair)) {
						Hit (pair.Item1, pair.Item2);
						Hit (pair.Item2, pair.Item1);
					}
				}
			touching = now;
		}

		static void Hit (SphereCollider self, SphereCollider other) {
			var normal = Vector3.From (System.Numerics.Vector3.Normalize ((self.transform.position - other.transform.position).n));
			var contact = new ContactPoint { point = other.transform.position + normal * other.radius, normal = normal };
			var collision = new Collision { gameObject = other.gameObject, contacts = new[] { contact } };
			foreach (var b in self.gameObject.components.OfType<MonoBehaviour> ().ToList ())
				Send (b, "OnCollisionEnter", collision);
		}

		// Calls the method of that exact name, if the script has one; an exception is printed, as Unity logs it.
		static void Send (MonoBehaviour behaviour, string name, params object[] args) {
			var method = behaviour.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				method?.Invoke (behaviour, method.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
			}
		}

		static void Show () {
			Console.WriteLine ($"level {level} frame {frame} time {Time.time:0.00} timeScale {Time.timeScale}");
			foreach (var g in objects.Where (g => g.live)) {
				Console.Write ($"  {g.name} [{g.tag}] at {g.transform.position} rotation {g.transform.rotation}");
				foreach (var c in g.components)
					Console.Write (c switch {
						GUIText t => $" text \"{t.text}\"",
						GUITexture t => $" rect {t.screenRect}",
						AudioSource a => a.isPlaying ? " playing" : " paused",
						_ => ""
					});
				Console.WriteLine ();
			}
			foreach (var button in GUI.drawn)
				Console.WriteLine ("  button " + button);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// This is always one sixtieth of a second times timeScale, so runs repeat exactly; Unity
		/// measures the real time each frame took.
		/// </summary>
		public static float deltaTime => timeScale / 60;
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum KeyCode { RightArrow, LeftArrow, UpArrow, DownArrow, A, D, W, S, Space, Escape }

	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		internal static HashSet<KeyCode> held = new HashSet<KeyCode> (), down = new HashSet<KeyCode> ();
		public static Vector3 acceleration { get; internal set; }
		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; }
		public static bool GetKey (KeyCode key) => held.Contains (key);
		// True on the first frame the key is held.
		public static bool GetKeyDown (KeyCode key) => down.Contains (key);
	}

	public enum ScreenOrientation { LandscapeLeft }

	public static class Screen {
		/// <summary>
		/// The screen is fixed at 1280 by 720 here; Unity reports the real screen or window size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
		public static ScreenOrientation orientation;
	}

	public static class Application {
		public static string loadedLevelName => Host.level;
		public static void LoadLevel (int index) => Host.LoadLevel (index);
		public static void LoadLevel (string name) => Host.LoadLevel (name);
		/// <summary>
		/// This prints the address, where Unity opens it in the browser.
		/// </summary>
		public static void OpenURL (string url) => Console.WriteLine ("OpenURL " + url);
		/// <summary>
		/// This prints and sets the flag that stops Run before its next frame or command; Unity
		/// closes the player.
		/// </summary>
		public static void Quit () {
			Console.WriteLine ("Quit");
			Host.quit = true;
		}
	}

	public class GUISkin : Object { }

	public class GUIStyle {
		internal string name;
		public static implicit operator GUIStyle (string name) => new GUIStyle { name = name };
	}

	public enum ScaleMode { StretchToFill }

	// Immediate-mode GUI with a top-left origin: a button is true in the OnGUI pass where a typed click falls in it.
	public static class GUI {
		public static GUISkin skin;
		internal static Vector2? click;
		internal static List<string> drawn = new List<string> ();
		public static bool Button (Rect position, string text) {
			drawn.Add ($"\"{text}\" {position}");
			bool hit = click is Vector2 c && position.Contains (c);
			if (hit)
				click = null;
			return hit;
		}
		/// <summary>
		/// This ignores the image and takes the style's name as the label; Unity draws the image in
		/// that style.
		/// </summary>
		public static bool Button (Rect position, Texture image, GUIStyle style) => Button (position, style.name);
		/// <summary>
		/// This draws nothing; Unity draws the texture.
		/// </summary>
		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
	}
}
