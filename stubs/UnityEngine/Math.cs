// Stand-in for Unity's engine (not Unity): the vector, rotation and colour types that the game calls.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		/// <summary>
		/// Prints up to two decimals with trailing zeros dropped, as (1, 2.5), where Unity prints a
		/// fixed count of decimals, such as (1.0, 2.5).
		/// </summary>
		public override string ToString () { return string.Format ("({0:0.##}, {1:0.##})", x, y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		internal static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public void Normalize () { this = normalized; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		internal static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		internal static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

		// Turns the direction from a toward b by the angle between them and blends the lengths.
		public static Vector3 Slerp (Vector3 a, Vector3 b, float t) {
			t = Mathf.Clamp01 (t);
			float ma = a.magnitude, mb = b.magnitude;
			Vector3 na = a.normalized, nb = b.normalized;
			double angle = Math.Acos (Math.Max (-1, Math.Min (1, Dot (na, nb))));
			if (ma < 1e-5f || mb < 1e-5f || angle < 1e-4)
				return a + (b - a) * t;
			float s = (float)Math.Sin (angle);
			Vector3 dir = na * ((float)Math.Sin ((1 - t) * angle) / s) + nb * ((float)Math.Sin (t * angle) / s);
			return dir * (ma + (mb - ma) * t);
		}
		/// <summary>
		/// Same format as Vector2, so Look and Screen show values like (0, 0.3, 51).
		/// </summary>
		public override string ToString () { return string.Format ("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		internal static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }
		internal Quaternion inverse { get { return new Quaternion (-x, -y, -z, w); } }

		// Unity's order: z, then x, then y, in degrees.
		public static Quaternion Euler (float ex, float ey, float ez) {
			return Axis (0, 1, 0, ey) * Axis (1, 0, 0, ex) * Axis (0, 0, 1, ez);
		}
		internal static Quaternion Euler (Vector3 e) { return Euler (e.x, e.y, e.z); }
		static Quaternion Axis (float ax, float ay, float az, float deg) {
			double h = deg * Math.PI / 360;
			float s = (float)Math.Sin (h);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (h));
		}

		internal Vector3 eulerAngles {
			get {
				double sx = 2 * (w * x - y * z);
				double ex = Math.Asin (Math.Max (-1, Math.Min (1, sx)));
				double ey = Math.Atan2 (2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2 (2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				return new Vector3 (Deg (ex), Deg (ey), Deg (ez));
			}
		}
		static float Deg (double r) {
			double d = r * 180 / Math.PI % 360;
			return (float)(d < 0 ? d + 360 : d);
		}

		public static Quaternion LookRotation (Vector3 forward) {
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross (Vector3.up, f).normalized;
			if (r.magnitude < 0.5f)
				r = new Vector3 (1, 0, 0);
			Vector3 u = Vector3.Cross (f, r);
			// the rotation whose columns are right, up and forward
			float m00 = r.x, m11 = u.y, m22 = f.z, tr = m00 + m11 + m22;
			if (tr > 0) {
				float s = (float)Math.Sqrt (tr + 1) * 2;
				return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (m00 > m11 && m00 > m22) {
				float s = (float)Math.Sqrt (1 + m00 - m11 - m22) * 2;
				return new Quaternion (s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (m11 > m22) {
				float s = (float)Math.Sqrt (1 + m11 - m00 - m22) * 2;
				return new Quaternion ((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float s2 = (float)Math.Sqrt (1 + m22 - m00 - m11) * 2;
			return new Quaternion ((f.x + r.z) / s2, (f.y + u.z) / s2, s2 / 4, (r.y - u.x) / s2);
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01 (t);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) {
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			float wa = 1 - t, wb = t;
			if (dot < 0.9995f) {
				double angle = Math.Acos (dot), s = Math.Sin (angle);
				wa = (float)(Math.Sin ((1 - t) * angle) / s);
				wb = (float)(Math.Sin (t * angle) / s);
			}
			var q = new Quaternion (a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
			float m = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			var u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
		internal static float Clamp01 (float t) { return t < 0 ? 0 : t > 1 ? 1 : t; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		internal static Color white { get { return new Color (1, 1, 1, 1); } }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		/// <summary>
		/// Rounds to whole numbers without labels, as (100, 50, 200, 40), where Unity prints
		/// labelled fields such as x: and width: with decimals.
		/// </summary>
		public override string ToString () { return string.Format ("({0:0}, {1:0}, {2:0}, {3:0})", x, y, width, height); }
	}
}
