// Stand-in for the Unity engine (UnityEngine): vectors, rotations and the small value types that
// src/ and the example use. Not Unity's code; only the members that they call.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public void Set (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		// The unsigned angle between two directions, in degrees.
		public static float Angle (Vector2 from, Vector2 to) {
			double lengths = Math.Sqrt ((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
			if (lengths == 0) return 0;
			double cos = Math.Max (-1, Math.Min (1, (from.x * to.x + from.y * to.y) / lengths));
			return (float)(Math.Acos (cos) * 180 / Math.PI);
		}
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		/// <summary>
		/// This stub prints up to two decimals and drops trailing zeros, as (0, 0.5, 10), while
		/// Unity's Vector3.ToString writes a fixed number of decimals.
		/// </summary>
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		// Turns about z, then x, then y, as Unity does.
		public static Quaternion Euler (float x, float y, float z) {
			return Turn (0, 1, 0, y) * Turn (1, 0, 0, x) * Turn (0, 0, 1, z);
		}
		public static Quaternion Euler (Vector3 euler) { return Euler (euler.x, euler.y, euler.z); }
		static Quaternion Turn (float ax, float ay, float az, float degrees) {
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin (half);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (half));
		}

		// The Euler angles of Euler (), each in 0 to 360.
		public Vector3 eulerAngles {
			get {
				double ex = Math.Asin (Math.Max (-1, Math.Min (1, 2 * (w * x - y * z))));
				double ey = Math.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
			}
		}
		static float Degrees (double radians) {
			float d = (float)(radians * 180 / Math.PI) % 360;
			return d < 0 ? d + 360 : d;
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Cross (u, v) * 2;
			return v + t * q.w + Cross (u, t);
		}
		static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public static class Mathf {
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
		public static float Ceil (float f) { return (float)Math.Ceiling (f); }
		public static float Sin (float f) { return (float)Math.Sin (f); }
	}
}
