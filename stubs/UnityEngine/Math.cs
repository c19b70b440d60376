// Stand-in for the Unity engine (UnityEngine): vectors, rotations, colors, rectangles, Mathf and Random.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2( float x, float y ) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
		public static Vector3 one { get { return new Vector3( 1, 1, 1 ); } }
		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator *( float d, Vector3 a ) { return a * d; }
		public override string ToString() { return string.Format( CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z ); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion( float x, float y, float z, float w ) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion( 0, 0, 0, 1 ); } }

		public static Quaternion operator *( Quaternion a, Quaternion b )
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z );
		}

		// Degrees; Unity's order: z first, then x, then y.
		public static Quaternion Euler( float x, float y, float z )
		{
			return Axis( 0, 1, 0, y ) * Axis( 1, 0, 0, x ) * Axis( 0, 0, 1, z );
		}

		static Quaternion Axis( float ax, float ay, float az, float degrees )
		{
			float h = degrees * Mathf.Deg2Rad / 2, s = Mathf.Sin( h );
			return new Quaternion( ax * s, ay * s, az * s, Mathf.Cos( h ) );
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color( float r, float g, float b, float a ) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color( float r, float g, float b ) : this( r, g, b, 1f ) { }
		public static Color white { get { return new Color( 1, 1, 1, 1 ); } }
	}

	public struct Rect
	{
		public float x { get; set; }
		public float y { get; set; }
		public float width { get; set; }
		public float height { get; set; }
		public Rect( float x, float y, float width, float height ) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public static float Sin( float f ) { return (float)Math.Sin( f ); }
		public static float Cos( float f ) { return (float)Math.Cos( f ); }
		public static float Abs( float f ) { return Math.Abs( f ); }
	}

	public static class Random
	{
		/// <summary>
		/// Never reseeded, unlike Unity's Random, whose sequence Random.InitState can fix, so runs
		/// here cannot be replayed.
		/// </summary>
		static readonly System.Random s_Random = new System.Random();

		// max exclusive (min when max <= min)
		public static int Range( int min, int max ) { return max > min ? s_Random.Next( min, max ) : min; }

		// max inclusive
		public static float Range( float min, float max ) { return min + ( max - min ) * ( s_Random.Next( 0x1000001 ) / (float)0x1000000 ); }
	}
}
