// Stand-in for the Unity engine: the value types (vectors, rotation, colour, bounds) and Mathf.
// Written from how the game calls it; not Unity's code.
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Holds only the members the game uses, so Unity's vector addition, subtraction and equality
	/// operators are absent.
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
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

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1, 1, 1); }
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	/// <summary>
	/// Holds its Euler angles, which is all the game sets and the host reads.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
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

		public static Color white
		{
			get { return new Color(1, 1, 1, 1); }
		}

		public static Color gray
		{
			get { return new Color(0.5f, 0.5f, 0.5f, 1); }
		}

		public override string ToString()
		{
			return string.Format("RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a);
		}
	}

	public struct Bounds
	{
		public Vector3 size { get; set; }
	}

	public static class Mathf
	{
		public static int FloorToInt(float f)
		{
			return (int)System.Math.Floor(f);
		}

		/// <summary>
		/// An empty argument list throws here, whereas Unity returns 0.
		/// </summary>
		public static int Max(params int[] values)
		{
			return values.Max();
		}
	}
}
