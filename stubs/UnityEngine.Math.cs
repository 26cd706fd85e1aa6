// Stand-in for the Unity engine's value types: Vector3, Quaternion, Color, Color32 and Rect. Unity is a
// host program and is not rebuilt here: this plain stand-in holds only what the detector calls.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A point or direction in 3D space.
	/// </summary>
	public struct Vector3
	{
		/// <summary>
		/// The x component.
		/// </summary>
		public float x;

		/// <summary>
		/// The y component.
		/// </summary>
		public float y;

		/// <summary>
		/// The z component.
		/// </summary>
		public float z;

		/// <summary>
		/// Makes a vector from its components.
		/// </summary>
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// (0, 0, 0).
		/// </summary>
		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		/// <summary>
		/// (0, 0, 1).
		/// </summary>
		public static Vector3 forward
		{
			get { return new Vector3(0f, 0f, 1f); }
		}
	}

	/// <summary>
	/// A rotation.
	/// </summary>
	public struct Quaternion
	{
		/// <summary>
		/// The x component.
		/// </summary>
		public float x;

		/// <summary>
		/// The y component.
		/// </summary>
		public float y;

		/// <summary>
		/// The z component.
		/// </summary>
		public float z;

		/// <summary>
		/// The w component.
		/// </summary>
		public float w;

		/// <summary>
		/// No rotation.
		/// </summary>
		public static Quaternion identity
		{
			get { return new Quaternion { w = 1f }; }
		}

		/// <summary>
		/// The rotation by z, then x, then y degrees about those axes.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			double toHalfRadians = Math.PI / 360.0;
			float sx = (float)Math.Sin(x * toHalfRadians), cx = (float)Math.Cos(x * toHalfRadians);
			float sy = (float)Math.Sin(y * toHalfRadians), cy = (float)Math.Cos(y * toHalfRadians);
			float sz = (float)Math.Sin(z * toHalfRadians), cz = (float)Math.Cos(z * toHalfRadians);
			return new Quaternion
			{
				x = cy * sx * cz + sy * cx * sz,
				y = sy * cx * cz - cy * sx * sz,
				z = cy * cx * sz - sy * sx * cz,
				w = cy * cx * cz + sy * sx * sz
			};
		}
	}

	/// <summary>
	/// A colour with channels from 0 to 1.
	/// </summary>
	public struct Color
	{
		/// <summary>
		/// Red.
		/// </summary>
		public float r;

		/// <summary>
		/// Green.
		/// </summary>
		public float g;

		/// <summary>
		/// Blue.
		/// </summary>
		public float b;

		/// <summary>
		/// Alpha.
		/// </summary>
		public float a;

		/// <summary>
		/// Makes a colour from its channels.
		/// </summary>
		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		/// <summary>
		/// Opaque black.
		/// </summary>
		public static Color black
		{
			get { return new Color(0f, 0f, 0f, 1f); }
		}

		/// <summary>
		/// Equal when all four channels are.
		/// </summary>
		public static bool operator ==(Color lhs, Color rhs)
		{
			return lhs.r == rhs.r && lhs.g == rhs.g && lhs.b == rhs.b && lhs.a == rhs.a;
		}

		/// <summary>
		/// The opposite of ==.
		/// </summary>
		public static bool operator !=(Color lhs, Color rhs)
		{
			return !(lhs == rhs);
		}

		/// <summary>
		/// Each 0 to 255 channel as 0 to 1.
		/// </summary>
		public static implicit operator Color(Color32 c)
		{
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}

		/// <summary>
		/// Each 0 to 1 channel as 0 to 255, rounded.
		/// </summary>
		public static implicit operator Color32(Color c)
		{
			return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
		}

		private static byte ToByte(float channel)
		{
			return (byte)Math.Round(Math.Clamp(channel, 0f, 1f) * 255f);
		}

		/// <inheritdoc />
		public override bool Equals(object other)
		{
			return other is Color && this == (Color)other;
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			return HashCode.Combine(r, g, b, a);
		}
	}

	/// <summary>
	/// A colour with channels from 0 to 255.
	/// </summary>
	public struct Color32
	{
		/// <summary>
		/// Red.
		/// </summary>
		public byte r;

		/// <summary>
		/// Green.
		/// </summary>
		public byte g;

		/// <summary>
		/// Blue.
		/// </summary>
		public byte b;

		/// <summary>
		/// Alpha.
		/// </summary>
		public byte a;

		/// <summary>
		/// Makes a colour from its channels.
		/// </summary>
		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>
	/// A rectangle from its corner, width and height.
	/// </summary>
	public struct Rect
	{
		/// <summary>
		/// The corner's x.
		/// </summary>
		public float x;

		/// <summary>
		/// The corner's y.
		/// </summary>
		public float y;

		/// <summary>
		/// The width.
		/// </summary>
		public float width;

		/// <summary>
		/// The height.
		/// </summary>
		public float height;

		/// <summary>
		/// Makes a rectangle.
		/// </summary>
		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
