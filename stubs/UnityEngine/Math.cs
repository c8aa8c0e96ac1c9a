// A plain stand-in for the Unity engine, not Unity itself: its value types and maths, with only the
// members that src/ and the example call.
namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3 (0f, 0f, 1f); } }
		public float magnitude { get { return System.MathF.Sqrt (Dot (this, this)); } }
		// As in Unity, a vector too short to have a direction normalizes to zero.
		public Vector3 normalized { get { float length = magnitude; return length > 1e-5f ? this * (1f / length) : zero; } }

		public void Normalize () {
			this = normalized;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * System.Math.Clamp (t, 0f, 1f);
		}

		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public override string ToString () {
			return string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 axis = new Vector3 (q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross (axis, v);
			return v + q.w * t + Vector3.Cross (axis, t);
		}

		/// <summary>
		/// Takes radians and is internal here, while Unity's public Quaternion.AngleAxis takes
		/// degrees.
		/// </summary>
		internal static Quaternion AngleAxis (float radians, Vector3 axis) {
			Vector3 a = axis * Mathf.Sin (radians / 2f);
			return new Quaternion (a.x, a.y, a.z, Mathf.Cos (radians / 2f));
		}

		// Unity's order in degrees: z first, then x, then y.
		internal static Quaternion Euler (float x, float y, float z) {
			float toRadians = Mathf.PI / 180f;
			return AngleAxis (y * toRadians, Vector3.up) * AngleAxis (x * toRadians, new Vector3 (1f, 0f, 0f)) * AngleAxis (z * toRadians, Vector3.forward);
		}

		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards) {
			Vector3 f = forward.normalized;
			// Yaw and pitch turn the z axis onto forward; a roll about it then turns the y axis
			// toward upwards.
			Quaternion q = AngleAxis (System.MathF.Atan2 (f.x, f.z), Vector3.up) * AngleAxis (-System.MathF.Asin (System.Math.Clamp (f.y, -1f, 1f)), new Vector3 (1f, 0f, 0f));
			Vector3 u = q * Vector3.up;
			Vector3 wanted = Vector3.Cross (f, Vector3.Cross (upwards, f)).normalized;
			return q * AngleAxis (System.MathF.Atan2 (Vector3.Dot (f, Vector3.Cross (u, wanted)), Vector3.Dot (u, wanted)), Vector3.forward);
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = System.Math.Clamp (t, 0f, 1f);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			float sign = dot < 0f ? -1f : 1f;
			float angle = System.MathF.Acos (System.Math.Min (dot * sign, 1f));
			float sin = System.MathF.Sin (angle);
			float wa = sin < 1e-4f ? 1f - t : System.MathF.Sin ((1f - t) * angle) / sin;
			float wb = (sin < 1e-4f ? t : System.MathF.Sin (t * angle) / sin) * sign;
			return new Quaternion (wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color gray { get { return new Color (.5f, .5f, .5f, 1f); } }
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public const float PI = System.MathF.PI;

		public static float Abs (float f) { return System.MathF.Abs (f); }
		public static float Sign (float f) { return f >= 0f ? 1f : -1f; }
		public static float Sin (float f) { return System.MathF.Sin (f); }
		public static float Cos (float f) { return System.MathF.Cos (f); }
	}

	public static class Random {
		static System.Random generator = new System.Random ();

		// Setting a seed makes a run repeatable.
		public static int seed { set { generator = new System.Random (value); } }
		/// <summary>
		/// Gives a value in [0, 1), never 1, while Unity's Random.value can also return 1.
		/// </summary>
		public static float value { get { return (float)generator.NextDouble (); } }
	}
}
