// Stand-in for the Unity engine's math types: only the members that the game's scripts use.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0f, 0f, 0f);
		public static Vector3 one => new Vector3 (1f, 1f, 1f);
		public static Vector3 up => new Vector3 (0f, 1f, 0f);
		public static Vector3 forward => new Vector3 (0f, 0f, 1f);
		public float magnitude => Mathf.Sqrt (x * x + y * y + z * z);
		/// <summary>
		/// Any index other than 0 or 1 gives z here, while Unity's indexer throws on an index
		/// outside 0 to 2.
		/// </summary>
		internal float this[int i] => i == 0 ? x : i == 1 ? y : z;

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		internal static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0f ? target : current + d / m * maxDistanceDelta;
		}

		public override string ToString () => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString () => $"({x:0.00}, {y:0.00})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		// The stand-in keeps the euler angles that it was made from.
		Vector3 mEuler;
		/// <summary>
		/// Returns the angles exactly as given, so 370 stays 370, while Unity's eulerAngles returns
		/// angles between 0 and 360.
		/// </summary>
		public Vector3 eulerAngles => mEuler;

		/// <summary>Rotates about z, then x, then y, as Unity does.</summary>
		public static Quaternion Euler (Vector3 euler)
		{
			float r = Mathf.PI / 360f;
			float cx = Mathf.Cos (euler.x * r), sx = Mathf.Sin (euler.x * r);
			float cy = Mathf.Cos (euler.y * r), sy = Mathf.Sin (euler.y * r);
			float cz = Mathf.Cos (euler.z * r), sz = Mathf.Sin (euler.z * r);
			return new Quaternion {
				x = cz * cy * sx + cx * sy * sz, y = cz * cx * sy - cy * sx * sz,
				z = cx * cy * sz - cz * sx * sy, w = cx * cy * cz + sx * sy * sz, mEuler = euler
			};
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var u = new Vector3 (q.x, q.y, q.z);
			var t = 2f * Vector3.Cross (u, v);
			return v + q.w * t + Vector3.Cross (u, t);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Sqrt (float f) => (float)Math.Sqrt (f);
		public static float Sin (float f) => (float)Math.Sin (f);
		public static float Cos (float f) => (float)Math.Cos (f);
		public static float Pow (float f, float p) => (float)Math.Pow (f, p);
		public static float Floor (float f) => (float)Math.Floor (f);
		public static float Clamp01 (float value) => Math.Clamp (value, 0f, 1f);
	}

	public static class Random
	{
		static readonly System.Random mRandom = new System.Random ();
		/// <summary>
		/// Never reaches 1 here, unlike Unity's Random.value, whose range includes 1.
		/// </summary>
		public static float value => (float)mRandom.NextDouble ();
		/// <summary>The upper bound is left out.</summary>
		public static int Range (int min, int max) => mRandom.Next (min, max);
	}
}
