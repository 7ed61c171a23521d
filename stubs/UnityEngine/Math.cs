// Stand-in for the Unity engine's maths types (legacy 4.x API shapes), so that the game's scripts run without
// Unity. Vector and quaternion maths are handed on to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public float sqrMagnitude => n.LengthSquared ();
		internal N.Vector3 n => new N.Vector3 (x, y, z);
		internal static Vector3 From (N.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => From (a.n + b.n);
		public static Vector3 operator - (Vector3 a, Vector3 b) => From (a.n - b.n);
		public static Vector3 operator * (Vector3 a, float d) => From (a.n * d);
		// Vectors closer than 1e-5 are equal, as in Unity.
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		/// <summary>
		/// This prints up to three decimals here; Unity prints one.
		/// </summary>
		public override string ToString () => $"({x:0.###}, {y:0.###}, {z:0.###})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		const float Rad = MathF.PI / 180;
		internal N.Quaternion n => new N.Quaternion (x, y, z, w);
		internal static Quaternion From (N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
		internal Vector3 Apply (Vector3 v) => Vector3.From (N.Vector3.Transform (v.n, n));
		// Degrees, applied z first, then x, then y, as Unity does.
		public static Quaternion Euler (float x, float y, float z) => From (N.Quaternion.CreateFromYawPitchRoll (y * Rad, x * Rad, z * Rad));
		public Vector3 eulerAngles {
			get {
				Vector3 f = Apply (Vector3.forward), u = Apply (Vector3.up), r = Apply (new Vector3 (1, 0, 0));
				return new Vector3 (Deg (MathF.Asin (Math.Clamp (-f.y, -1, 1))), Deg (MathF.Atan2 (f.x, f.z)), Deg (MathF.Atan2 (r.y, u.y)));
			}
		}
		static float Deg (float radians) => (radians / Rad + 360) % 360;
		public static Quaternion FromToRotation (Vector3 from, Vector3 to) =>
			From (N.Quaternion.Normalize (new N.Quaternion (N.Vector3.Cross (from.n, to.n), MathF.Sqrt (from.sqrMagnitude * to.sqrMagnitude) + N.Vector3.Dot (from.n, to.n))));
		/// <summary>
		/// This prints Euler angles in degrees; Unity prints the four components.
		/// </summary>
		public override string ToString () => eulerAngles.ToString ();
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		internal bool Contains (Vector3 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		public override string ToString () => $"({x}, {y}, {width}, {height})";
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public static float Clamp (float value, float min, float max) => Math.Clamp (value, min, max);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Math.Clamp (t, 0, 1);
		public static int RoundToInt (float f) => (int)Math.Round (f);
		// A critically damped spring, exact for one frame, that closes on target in about smoothTime seconds.
		public static float SmoothDamp (float current, float target, ref float velocity, float smoothTime) {
			float omega = 2 / smoothTime, change = current - target, temp = (velocity + omega * change) * Time.deltaTime;
			float decay = MathF.Exp (-omega * Time.deltaTime);
			velocity = (velocity - omega * temp) * decay;
			return target + (change + temp) * decay;
		}
		// Takes the shorter way round to target, in degrees.
		public static float SmoothDampAngle (float current, float target, ref float velocity, float smoothTime) =>
			SmoothDamp (current, current + ((target - current) % 360 + 540) % 360 - 180, ref velocity, smoothTime);
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();
		// max included
		public static float Range (float min, float max) => min + (max - min) * random.Next (0x1000001) / 0x1000000;
		// max excluded
		public static int Range (int min, int max) => random.Next (min, max);
	}
}
