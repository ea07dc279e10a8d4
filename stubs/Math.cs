// Stand-in for UnityEngine's value types and math (the engine is not rebuilt): Vector2, Vector3, Quaternion,
// Rect, Color, Bounds, Plane, Mathf, Random and GeometryUtility's frustum test, as the scripts use them.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		/// <summary>
		/// Components print in full here, where Unity's ToString rounds them to a few decimals; the
		/// same holds for Vector3 and Color below.
		/// </summary>
		public override string ToString() => "(" + x + ", " + y + ")";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static readonly Vector3 forward = new Vector3(0, 0, 1), up = new Vector3(0, 1, 0), right = new Vector3(1, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public float magnitude => MathF.Sqrt(Dot(this, this));
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
		public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, s = d < 0 ? -1 : 1, wa = 1 - t, wb = t;
			d = Math.Min(d * s, 1);
			if (d < 0.9995f)
			{
				float angle = MathF.Acos(d), sin = MathF.Sin(angle);
				wa = MathF.Sin(wa * angle) / sin;
				wb = MathF.Sin(wb * angle) / sin;
			}
			var q = new Quaternion(wa * a.x + wb * s * b.x, wa * a.y + wb * s * b.y, wa * a.z + wb * s * b.z, wa * a.w + wb * s * b.w);
			float n = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0, 1);
		public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
		public static Color green => new Color(0, 1, 0, 1);
		public override string ToString() => "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	/// <summary>Points on the normal's side are inside.</summary>
	public struct Plane
	{
		public Vector3 normal;
		public float distance;
		public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal * (1 / inNormal.magnitude); distance = -Vector3.Dot(normal, inPoint); }
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
		public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
		public static int Clamp(int value, int min, int max) => Math.Max(min, Math.Min(max, value));
		public static float Sign(float f) => f >= 0 ? 1 : -1;
	}

	public static class Random
	{
		/// <summary>
		/// The generator is seeded with 0 here and again by Engine.Reset, so every run draws the
		/// same numbers; Unity seeds its generator differently on each start.
		/// </summary>
		internal static System.Random random = new System.Random(0);
		/// <summary>min inclusive, max exclusive.</summary>
		public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
		/// <summary>min and max inclusive.</summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class GeometryUtility
	{
		/// <summary>Left, right, bottom, top, near and far planes of the camera's view (fov 60, near 0.3, far 1000).</summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			var t = camera.transform;
			Vector3 p = t.position, f = t.rotation * Vector3.forward, u = t.rotation * Vector3.up, r = t.rotation * Vector3.right;
			// The field of view and clip planes are fixed here rather than read from the Camera as
			// Unity does; only the aspect comes from Screen.
			float v = MathF.Tan(MathF.PI / 6), h = v * Screen.width / Screen.height;
			return new[] { new Plane(f * h + r, p), new Plane(f * h - r, p), new Plane(f * v + u, p), new Plane(f * v - u, p),
				new Plane(f, p + f * 0.3f), new Plane(f * -1, p + f * 1000) };
		}

		/// <summary>False when the box lies wholly outside one of the planes.</summary>
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds) => planes.All(pl =>
			Vector3.Dot(pl.normal, bounds.center) + pl.distance
			+ (Math.Abs(pl.normal.x) * bounds.size.x + Math.Abs(pl.normal.y) * bounds.size.y + Math.Abs(pl.normal.z) * bounds.size.z) / 2 >= 0);
	}
}
