// A plain stand-in of the Unity engine's maths types (2D: rotations are about z only); not the engine.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static Vector2 one { get { return new Vector2 (1, 1); } }
		public static Vector2 up { get { return new Vector2 (0, 1); } }
		public static Vector2 left { get { return new Vector2 (-1, 0); } }
		public static Vector2 right { get { return new Vector2 (1, 0); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }
		public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public void Normalize () { this = normalized; }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator - (Vector2 a) { return new Vector2 (-a.x, -a.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static Vector2 operator * (float d, Vector2 a) { return a * d; }
		public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }

		public static float Distance (Vector2 a, Vector2 b) { return (a - b).magnitude; }
		public static Vector2 Max (Vector2 a, Vector2 b) { return new Vector2 (Math.Max (a.x, b.x), Math.Max (a.y, b.y)); }

		public static Vector2 MoveTowards (Vector2 current, Vector2 target, float maxDistanceDelta)
		{
			Vector2 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
		}

		// Each axis damped on its own, as Mathf.SmoothDamp does.
		public static Vector2 SmoothDamp (Vector2 current, Vector2 target, ref Vector2 currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			// Each axis is damped on its own, so maxSpeed caps each axis and a diagonal move may
			// reach about 1.41 times it; Unity's Vector2.SmoothDamp instead caps the change by the
			// vector's length and checks overshoot along the vector.
			return new Vector2 (Mathf.SmoothDamp (current.x, target.x, ref currentVelocity.x, smoothTime, maxSpeed, deltaTime),
			                    Mathf.SmoothDamp (current.y, target.y, ref currentVelocity.y, smoothTime, maxSpeed, deltaTime));
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3 (float x, float y) : this (x, y, 0) { }

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01 (t); }

		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4 (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	// A rotation about z only, kept as its angle in degrees.
	public struct Quaternion
	{
		internal float m_angle;

		public static Quaternion identity { get { return new Quaternion (); } }
		/// <summary>
		/// Only z is kept; x and y are ignored here, unlike Unity, whose Euler rotates about all
		/// three axes.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { m_angle = z }; }
		public Vector3 eulerAngles { get { return new Vector3 (0, 0, Mathf.Repeat (m_angle, 360f)); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color (1, 1, 1); } }
		public static Color yellow { get { return new Color (1, 0.92f, 0.016f); } }
		public static Color cyan { get { return new Color (0, 1, 1); } }

		public static implicit operator Color (Vector4 v) { return new Color (v.x, v.y, v.z, v.w); }
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;
		public const float Deg2Rad = 0.017453292f;

		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
		public static float Max (float a, float b) { return Math.Max (a, b); }
		public static float Min (float a, float b) { return Math.Min (a, b); }
		public static int CeilToInt (float f) { return (int)Math.Ceiling (f); }
		public static int Clamp (int value, int min, int max) { return Math.Min (Math.Max (value, min), max); }
		public static float Clamp01 (float value) { return Math.Min (Math.Max (value, 0f), 1f); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
		public static float Repeat (float t, float length) { return t - (float)Math.Floor (t / length) * length; }

		public static float DeltaAngle (float current, float target)
		{
			float d = Repeat (target - current, 360f);
			return d > 180f ? d - 360f : d;
		}

		public static float MoveTowardsAngle (float current, float target, float maxDelta)
		{
			float d = DeltaAngle (current, target);
			return Math.Abs (d) <= maxDelta ? current + d : current + Math.Sign (d) * maxDelta;
		}

		// A critically damped spring towards target, its change limited to maxSpeed * smoothTime, never overshooting.
		public static float SmoothDamp (float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			smoothTime = Math.Max (0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float maxChange = maxSpeed * smoothTime;
			float change = Math.Min (Math.Max (current - target, -maxChange), maxChange);
			float goal = current - change;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			float output = goal + (change + temp) * decay;
			if ((target - current > 0f) == (output > target)) {
				output = target;
				currentVelocity = 0;
			}
			return output;
		}

		public static float SmoothDampAngle (float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed)
		{
			target = current + DeltaAngle (current, target);
			return SmoothDamp (current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
		}
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so every run draws the same numbers, unlike Unity, whose seed differs
		/// from run to run.
		/// </summary>
		internal static System.Random m_random = new System.Random (0);

		/// <summary>
		/// NextDouble stays below 1, so max itself never comes back here, unlike Unity's float
		/// Range, which can return max.
		/// </summary>
		public static float Range (float min, float max) { return min + (float)m_random.NextDouble () * (max - min); }
		public static int Range (int min, int max) { return max > min ? m_random.Next (min, max) : min; }
	}
}
