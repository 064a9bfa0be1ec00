// A stand-in for the Unity engine: vectors, colours and random numbers, with the members the scripts call.
using System;
using System.Globalization;

#pragma warning disable 660, 661

namespace UnityEngine {

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public static Vector3 zero = new Vector3 (0, 0, 0);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 (float x, float y) : this (x, y, 0) {
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float f) {
			return new Vector3 (a.x * f, a.y * f, a.z * f);
		}

		static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		/// <summary>
		/// Equal when less than 1e-5 apart.
		/// </summary>
		public static bool operator == (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return Dot (d, d) < 1e-10f;
		}

		public static bool operator != (Vector3 a, Vector3 b) {
			return !(a == b);
		}

		/// <summary>
		/// Moves as a critically damped spring that settles in about smoothTime, one frame of Time.deltaTime,
		/// and stops at the target rather than pass it.
		/// </summary>
		public static Vector3 SmoothDamp (Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) {
			float omega = 2f / smoothTime;
			float t = Time.deltaTime;
			float decay = (float)Math.Exp (-omega * t);
			Vector3 offset = current - target;
			Vector3 spring = currentVelocity + offset * omega;
			Vector3 next = target + (offset + spring * t) * decay;
			currentVelocity = (currentVelocity - spring * (omega * t)) * decay;
			if (Dot (next - target, offset) < 0) {
				currentVelocity = zero;
				return target;
			}
			return next;
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Vector4 {
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4 (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static implicit operator Color (Vector4 v) {
			return new Color (v.x, v.y, v.z, v.w);
		}
	}

	/// <summary>
	/// Channels are not clamped.
	/// </summary>
	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static bool operator == (Color x, Color y) {
			return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		}

		public static bool operator != (Color x, Color y) {
			return !(x == y);
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Quaternion {
		public static Quaternion identity = new Quaternion ();
	}

	public static class Random {
		static System.Random random = new System.Random ();

		/// <summary>
		/// min to max - 1.
		/// </summary>
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}

		/// <summary>
		/// min to max, both included.
		/// </summary>
		public static float Range (float min, float max) {
			return min + (max - min) * (random.Next (0x1000001) / (float)0x1000000);
		}
	}
}
