// Stand-in for the Unity engine's maths: vectors, rotations (System.Numerics does the work), random numbers, colours.
using System;
using Num = System.Numerics;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public float magnitude { get { return MathF.Sqrt(x * x + y * y); } }

		public static Vector2 operator -(Vector2 a, Vector2 b) {
			return new Vector2(a.x - b.x, a.y - b.y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3(Num.Vector3 v) : this(v.X, v.Y, v.Z) { }

		internal Num.Vector3 N { get { return new Num.Vector3(x, y, z); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return N.Length(); } }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.N + b.N); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.N - b.N); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.N * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.N / d); }

		public override string ToString() {
			return $"({x:F2}, {y:F2}, {z:F2})";
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		Quaternion(Num.Quaternion q) {
			x = q.X;
			y = q.Y;
			z = q.Z;
			w = q.W;
		}

		Num.Quaternion N { get { return new Num.Quaternion(x, y, z, w); } }
		public static Quaternion identity { get { return new Quaternion(Num.Quaternion.Identity); } }

		// Degrees, turned about z, then x, then y, as the engine does.
		public static Quaternion Euler(float x, float y, float z) {
			float rad = MathF.PI / 180;
			return new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad));
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
			return new Quaternion(Num.Quaternion.Lerp(a.N, b.N, Math.Clamp(t, 0, 1)));
		}

		internal Quaternion Inverse() {
			return new Quaternion(Num.Quaternion.Inverse(N));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.N * b.N); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return new Vector3(Num.Vector3.Transform(v.N, q.N)); }
	}

	public static class Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		/// <summary>
		/// Reseeds System.Random, so a seed yields other numbers than Unity's generator gives for
		/// the same seed.
		/// </summary>
		public static int seed { set { random = new System.Random(value); } }

		// 0 to 1, both included.
		public static float value { get { return random.Next(0x1000001) / (float)0x1000000; } }

		public static float Range(float min, float max) {
			return min + (max - min) * value;
		}

		// Excludes max; with min above max, gives a value above max up to min.
		public static int Range(int min, int max) {
			if (min <= max) return min == max ? min : random.Next(min, max);
			return max + 1 + random.Next(min - max);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() {
			return $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
		}
	}
}
