// Stand-in for Unity's math types (Unity cannot be had here): Vector3, Quaternion, Color, Mathf.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		public static Vector3 zero => new (0, 0, 0);
		public static Vector3 one => new (1, 1, 1);
		public static Vector3 up => new (0, 1, 0);
		public static Vector3 down => new (0, -1, 0);
		public static Vector3 left => new (-1, 0, 0);
		public static Vector3 right => new (1, 0, 0);
		public static Vector3 forward => new (0, 0, 1);
		public static Vector3 back => new (0, 0, -1);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => new (a.x / d, a.y / d, a.z / d);
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
		/// <summary>
		/// A zero vector gives NaN components here; Unity's normalized returns the zero vector for
		/// very small ones.
		/// </summary>
		public Vector3 normalized => this / magnitude;
		public static Vector3 Cross (Vector3 a, Vector3 b) => new (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 Min (Vector3 a, Vector3 b) => new (MathF.Min (a.x, b.x), MathF.Min (a.y, b.y), MathF.Min (a.z, b.z));
		public static Vector3 Max (Vector3 a, Vector3 b) => new (MathF.Max (a.x, b.x), MathF.Max (a.y, b.y), MathF.Max (a.z, b.z));
		/// <summary>
		/// Any index other than 0 or 1 gives z here, where Unity throws for indices outside 0 to 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);
		public static Quaternion identity => new (0, 0, 0, 1);
		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			var (s, c) = MathF.SinCos (angle * MathF.PI / 360);
			axis = axis.normalized * s;
			return new (axis.x, axis.y, axis.z, c);
		}
		public static Quaternion Euler (float x, float y, float z) => AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		public static Quaternion LookRotation (Vector3 forward)
		{
			var f = forward.normalized;
			// A zero direction yields NaN here rather than Unity's identity rotation.
			return Euler (-MathF.Asin (f.y) * 180 / MathF.PI, MathF.Atan2 (f.x, f.z) * 180 / MathF.PI, 0);
		}
		public static Quaternion Inverse (Quaternion q) => new (-q.x, -q.y, -q.z, q.w);
		static float Dot (Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		public static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			var d = Dot (from, to);
			if (d < 0)
				(to, d) = (new Quaternion (-to.x, -to.y, -to.z, -to.w), -d);
			var half = MathF.Acos (MathF.Min (1, d));
			var t = maxDegreesDelta * MathF.PI / 360 / half;
			if (half < 1e-4f || t >= 1)
				return to;
			var (a, b) = (MathF.Sin ((1 - t) * half) / MathF.Sin (half), MathF.Sin (t * half) / MathF.Sin (half));
			return new (a * from.x + b * to.x, a * from.y + b * to.y, a * from.z + b * to.z, a * from.w + b * to.w);
		}
		public static Quaternion operator * (Quaternion a, Quaternion b) => new (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var u = new Vector3 (q.x, q.y, q.z);
			var t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
		public static Color clear => new (0, 0, 0, 0);
		public static Color red => new (1, 0, 0);
		public static Color white => new (1, 1, 1);
		public static Color Lerp (Color a, Color b, float t)
		{
			t = Math.Clamp (t, 0, 1);
			return new (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		public override string ToString () => $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
	}

	public static class Mathf
	{
		public static float Max (float a, float b) => MathF.Max (a, b);
	}
}
