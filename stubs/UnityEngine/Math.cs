// Stand-in for the Unity engine: Vector2, Vector3, Quaternion, Mathf, Random and Color, with the
// behaviour Unity documents for them.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public Vector3 normalized
		{
			get
			{
				float length = magnitude;
				return length > 1e-5f ? this / length : zero;
			}
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		/// <summary>Moves current toward target by at most maxDistanceDelta, without overshooting.</summary>
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 toTarget = target - current;
			float distance = toTarget.magnitude;
			if (distance <= maxDistanceDelta || distance == 0)
				return target;
			return current + toTarget / distance * maxDistanceDelta;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object other) { return other is Vector3 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>Rotates z degrees around z, then x around x, then y around y, as Unity does.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		/// <summary>Angles in degrees from 0 to 360, for the same z-x-y order as Euler.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				double m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				double m12 = 2 * (y * z - w * x);
				double ax = Math.Asin(Math.Max(-1, Math.Min(1, -m12)));
				return new Vector3(Degrees(ax), Degrees(Math.Atan2(m02, m22)), Degrees(Math.Atan2(m10, m11)));
			}
		}

		static float Degrees(double radians)
		{
			double degrees = radians * 180 / Math.PI % 360;
			if (degrees < 0)
				degrees += 360;
			return degrees >= 359.9999 ? 0 : (float)degrees;
		}

		public static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		/// <summary>Spherical interpolation; t is clamped to 0..1.</summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0)
			{
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			double wa, wb;
			if (dot > 0.9995)
			{
				wa = 1 - t;
				wb = t;
			}
			else
			{
				double angle = Math.Acos(dot);
				double sin = Math.Sin(angle);
				wa = Math.Sin((1 - t) * angle) / sin;
				wb = Math.Sin(t * angle) / sin;
			}
			var q = new Quaternion((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
			float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion result = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(result.x, result.y, result.z);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Rad2Deg = 180f / PI;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		/// <summary>Seeds the generator, so that a run can be repeated.</summary>
		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		/// <summary>A whole number from min up to, but not including, max.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}

		/// <summary>A number from min to max, both included.</summary>
		public static float Range(float min, float max)
		{
			return min + value * (max - min);
		}

		public static float value
		{
			get { return generator.Next(0, int.MaxValue) / (float)(int.MaxValue - 1); }
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}
}
