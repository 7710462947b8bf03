// Stand-in for Unity's UnityEngine maths (Vector2, Vector3, Quaternion, Matrix4x4, Color, Mathf, Random),
// written from what src/ calls; System.Numerics does the vector and rotation work.
using System;
using System.Globalization;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator -(Vector2 v)
		{
			return new Vector2(-v.x, -v.y);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3(Numerics.Vector3 v) : this(v.X, v.Y, v.Z)
		{
		}

		internal Numerics.Vector3 N { get { return new Numerics.Vector3(x, y, z); } }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public float this[int index]
		{
			get
			{
				switch (index) {
				case 0: return x;
				case 1: return y;
				case 2: return z;
				}
				throw new IndexOutOfRangeException("Invalid Vector3 index!");
			}
		}

		public void Set(float newX, float newY, float newZ)
		{
			x = newX;
			y = newY;
			z = newZ;
		}

		public static Vector3 operator *(Vector3 v, float d)
		{
			return new Vector3(v.N * d);
		}

		/// <summary>t is clamped to 0..1.</summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		/// <summary>Turns the direction from a toward b and blends the length; t is clamped to 0..1.</summary>
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			float lengthA = a.N.Length();
			float lengthB = b.N.Length();
			if (lengthA == 0 || lengthB == 0)
				return Lerp(a, b, t);
			Numerics.Vector3 from = a.N / lengthA;
			Numerics.Vector3 to = b.N / lengthB;
			double angle = Math.Acos(Mathf.Clamp(Numerics.Vector3.Dot(from, to), -1, 1));
			double sine = Math.Sin(angle);
			// Parallel or opposite directions have no single plane to turn in.
			if (sine < 1e-6)
				return Lerp(a, b, t);
			Numerics.Vector3 direction = from * (float)(Math.Sin((1 - t) * angle) / sine) + to * (float)(Math.Sin(t * angle) / sine);
			return new Vector3(direction * (lengthA + (lengthB - lengthA) * t));
		}

		/// <summary>Nearly equal, as Unity compares.</summary>
		public static bool operator ==(Vector3 a, Vector3 b)
		{
			return Numerics.Vector3.DistanceSquared(a.N, b.N) < 9.99999944E-11f;
		}

		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Vector3 && N.Equals(((Vector3)other).N);
		}

		public override int GetHashCode()
		{
			return N.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		internal Numerics.Quaternion q;

		Quaternion(Numerics.Quaternion q)
		{
			this.q = q;
		}

		public static Quaternion identity { get { return new Quaternion(Numerics.Quaternion.Identity); } }

		/// <summary>Turns about z, then x, then y, by degrees.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		internal static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return new Quaternion(Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.Normalize(axis.N), angle * MathF.PI / 180));
		}

		internal Quaternion Inverse()
		{
			return new Quaternion(Numerics.Quaternion.Inverse(q));
		}

		/// <summary>The rotation b, then a.</summary>
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.q * b.q);
		}

		/// <summary>The x, y and z turns of Euler, in degrees, each 0..360.</summary>
		internal Vector3 eulerAngles
		{
			get
			{
				float x = q.X, y = q.Y, z = q.Z, w = q.W;
				double sinX = Mathf.Clamp(-2 * (y * z - w * x), -1, 1);
				double turnX = Math.Asin(sinX), turnY, turnZ = 0;
				if (Math.Abs(sinX) < 0.99999)
				{
					turnY = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					turnZ = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				}
				else
				{
					// Straight up or down, y and z turn about the same axis: y takes it all.
					turnY = Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
				}
				return new Vector3(Degrees(turnX), Degrees(turnY), Degrees(turnZ));
			}
		}

		static float Degrees(double radians)
		{
			float degrees = (float)(radians * 180 / Math.PI);
			return (degrees % 360 + 360) % 360;
		}
	}

	public struct Matrix4x4
	{
		Numerics.Matrix4x4 m;

		/// <summary>Scales, then rotates, then moves.</summary>
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Matrix4x4 result = new Matrix4x4();
			result.m = Numerics.Matrix4x4.CreateScale(s.N) * Numerics.Matrix4x4.CreateFromQuaternion(q.q) * Numerics.Matrix4x4.CreateTranslation(pos.N);
			return result;
		}

		/// <summary>As in Unity, a * b applies b first (the stored matrices are transposed).</summary>
		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			Matrix4x4 result = new Matrix4x4();
			result.m = b.m * a.m;
			return result;
		}

		public override string ToString()
		{
			return m.ToString();
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		/// <summary>0..3 are r, g, b, a.</summary>
		public float this[int index]
		{
			get
			{
				switch (index) {
				case 0: return r;
				case 1: return g;
				case 2: return b;
				case 3: return a;
				}
				throw new IndexOutOfRangeException("Invalid Color index!");
			}
			set
			{
				switch (index) {
				case 0: r = value; break;
				case 1: g = value; break;
				case 2: b = value; break;
				case 3: a = value; break;
				default: throw new IndexOutOfRangeException("Invalid Color index!");
				}
			}
		}

		/// <summary>t is clamped to 0..1.</summary>
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}

		/// <summary>Eases from from to to as t runs 0..1 (3t^2 - 2t^3); t is clamped.</summary>
		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp(t, 0, 1);
			t = -2 * t * t * t + 3 * t * t;
			return to * t + from * (1 - t);
		}

		/// <summary>2D gradient noise, smooth in x and y, in 0..1.</summary>
		public static float PerlinNoise(float x, float y)
		{
			int cellX = (int)Math.Floor(x), cellY = (int)Math.Floor(y);
			float dx = x - cellX, dy = y - cellY;
			float u = Fade(dx), v = Fade(dy);
			float bottom = Blend(Gradient(cellX, cellY, dx, dy), Gradient(cellX + 1, cellY, dx - 1, dy), u);
			float top = Blend(Gradient(cellX, cellY + 1, dx, dy - 1), Gradient(cellX + 1, cellY + 1, dx - 1, dy - 1), u);
			return Clamp((Blend(bottom, top, v) + 1) / 2, 0, 1);
		}

		static float Fade(float t)
		{
			return t * t * t * (t * (t * 6 - 15) + 10);
		}

		static float Blend(float a, float b, float t)
		{
			return a + (b - a) * t;
		}

		/// <summary>The dot product of the corner's offset with one of eight gradients that the corner hashes to.</summary>
		static float Gradient(int cornerX, int cornerY, float dx, float dy)
		{
			int h = unchecked(cornerX * 73856093 ^ cornerY * 19349663);
			h = unchecked((h ^ (h >> 13)) * 1540483477);
			switch ((h ^ (h >> 15)) & 7) {
			case 0: return dx + dy;
			case 1: return -dx + dy;
			case 2: return dx - dy;
			case 3: return -dx - dy;
			case 4: return dx;
			case 5: return -dx;
			case 6: return dy;
			default: return -dy;
			}
		}
	}

	public static class Random
	{
		static readonly System.Random draw = new System.Random();

		/// <summary>Uniform in [min, max], both ends included.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)(draw.Next(int.MaxValue) / (double)(int.MaxValue - 1));
		}

		/// <summary>In [min, max); min when max &lt;= min.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : draw.Next(min, max);
		}
	}
}
