// Stand-in for the Unity engine's scene objects (legacy 4.x API shapes): objects, components, transforms and the
// few components the scripts use. They hold state only: the player loop in Host.cs drives them; nothing renders,
// sounds or simulates physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		// A destroyed object equals null, as in Unity.
		public static bool operator == (Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public static void Destroy (Object obj) => Destroy (obj, 0);
		// Done at the end of the frame in which t seconds of scaled time have passed.
		public static void Destroy (Object obj, float t) => Host.destroys.Add ((obj, Time.time + t));
		public static void DestroyObject (Object obj) => Destroy (obj);
		public static Object Instantiate (Object original) {
			var map = new Dictionary<Object, Object> ();
			(original as GameObject ?? ((Component)original).gameObject).Copy (map);
			foreach (var clone in map.Values.OfType<Component> ()) {
				for (var type = clone.GetType (); type != null; type = type.BaseType)
					foreach (var field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.GetValue (clone) is Object value && map.TryGetValue (value, out var inClone))
							field.SetValue (clone, inClone);
			}
			foreach (var behaviour in map.Values.OfType<MonoBehaviour> ())
				Host.Load (behaviour);
			return map[original];
		}
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var clone = Instantiate (original);
			var transform = (clone as GameObject)?.transform ?? ((Component)clone).transform;
			transform.position = position;
			transform.rotation = rotation;
			return clone;
		}
	}

	public class GameObject : Object {
		public string name, tag = "Untagged";
		internal bool prefab;
		internal readonly List<Component> components = new List<Component> ();
		public Transform transform;
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.objects.Add (this);
		}
		// In the scene: not destroyed, and not part of a prefab.
		internal bool live => !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.live);
		public GUITexture guiTexture => GetComponent<GUITexture> ();
		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();
		public Component GetComponent (string type) => components.FirstOrDefault (c => c.GetType ().Name == type);
		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour behaviour && live)
				Host.Load (behaviour);
			return component;
		}
		internal GameObject Copy (Dictionary<Object, Object> map) {
			// The copy keeps the original's name, where Unity adds (Clone) to it, so Find with a
			// prefab's name finds its clones here.
			var copy = new GameObject (name) { tag = tag };
			map[this] = copy;
			copy.components.Clear ();
			foreach (var component in components) {
				// Clone copies every field, private ones too, and shares arrays and lists with the
				// original. Unity's Instantiate copies only serialized fields and gives the clone
				// its own arrays and lists.
				var clone = component.Clone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
				map[component] = clone;
			}
			copy.transform = (Transform)map[transform];
			copy.transform.children = new List<Transform> ();
			copy.transform.parent = null;
			foreach (var child in transform.children)
				child.gameObject.Copy (map).transform.parent = copy.transform;
			return copy;
		}
		public static GameObject Find (string path) {
			var names = path.Split ('/');
			foreach (var found in Host.objects.Where (g => g.live && g.name == names[0])) {
				var transform = found.transform;
				foreach (var name in names.Skip (1))
					transform = transform?.children.FirstOrDefault (c => c.gameObject.name == name);
				if (transform != null)
					return transform.gameObject;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag (string tag) => FindGameObjectsWithTag (tag).FirstOrDefault ();
		public static GameObject[] FindGameObjectsWithTag (string tag) => Host.objects.Where (g => g.live && g.tag == tag).ToArray ();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.GetComponent<Renderer> ();
		public GUIText guiText => gameObject.GetComponent<GUIText> ();
		internal Component Clone () => (Component)MemberwiseClone ();
	}

	public enum Space { World, Self }

	// Position and rotation are kept relative to the parent; children follow it.
	public class Transform : Component {
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.Euler (0, 0, 0);
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Transform parent {
			get => parentTransform;
			set { parentTransform?.children.Remove (this); parentTransform = value; value?.children.Add (this); }
		}
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation.Apply (localPosition);
			set => localPosition = parent == null ? value : Quaternion.From (N.Quaternion.Inverse (parent.rotation.n)).Apply (value - parent.position);
		}
		// Normalised when set, as the scripts set one component alone.
		public Quaternion rotation {
			get => parent == null ? localRotation : Quaternion.From (parent.rotation.n * localRotation.n);
			set => localRotation = Quaternion.From (N.Quaternion.Normalize (parent == null ? value.n : N.Quaternion.Inverse (parent.rotation.n) * value.n));
		}
		public void Translate (Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : rotation.Apply (translation);
		public void Rotate (Vector3 eulerAngles) => Rotate (eulerAngles.x, eulerAngles.y, eulerAngles.z);
		public void Rotate (float x, float y, float z) => localRotation = Quaternion.From (localRotation.n * Quaternion.Euler (x, y, z).n);
		// Points forward at the target, with no roll.
		public void LookAt (Transform target) {
			var d = target.position - position;
			rotation = Quaternion.Euler (-MathF.Asin (d.y / MathF.Sqrt (d.sqrMagnitude)) * 180 / MathF.PI, MathF.Atan2 (d.x, d.z) * 180 / MathF.PI, 0);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public void Invoke (string methodName, float time) => InvokeRepeating (methodName, time, -1);
		// A negative rate calls once.
		public void InvokeRepeating (string methodName, float time, float repeatRate) => Host.invokes.Add (new Host.Call { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
	}

	public class Camera : Component {
		public static Camera main => GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> ();
	}

	public class SphereCollider : Component {
		public float radius = 0.5f;
	}

	public class Collision {
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public struct ContactPoint {
		public Vector3 point, normal;
	}

	public class AudioSource : Component {
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play and Pause only flip isPlaying; no sound is made, unlike in Unity.
		/// </summary>
		public void Play () => isPlaying = true;
		public void Pause () => isPlaying = false;
	}

	public class Texture : Object { }

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material own;
		// Each renderer's own, made when first asked for.
		public Material material => own ??= new Material ();
	}

	public class GUIText : Component {
		public string text = "";
	}

	public class GUITexture : Component {
		public Rect pixelInset;
		// Bottom-left origin: the position in viewport units times the screen size, plus pixelInset.
		internal Rect screenRect => new Rect (transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		public bool HitTest (Vector3 screenPosition) => screenRect.Contains (screenPosition);
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}
}
