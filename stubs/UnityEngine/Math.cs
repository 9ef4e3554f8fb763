// Plain stand-in for the Unity engine: vectors, rotations about z, colours and random numbers.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z = 0){
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b){
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public static Vector3 operator -(Vector3 a, Vector3 b){
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
		public static Vector3 operator -(Vector3 a){
			return new Vector3 (-a.x, -a.y, -a.z);
		}
		public static Vector3 operator *(Vector3 a, float f){
			return new Vector3 (a.x * f, a.y * f, a.z * f);
		}
		public static float Magnitude(Vector3 v){
			return (float)Math.Sqrt (v.x * v.x + v.y * v.y + v.z * v.z);
		}
		public static implicit operator Vector2(Vector3 v){
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}
	}

	// Only rotations about z occur in this game, so a rotation is its z angle in degrees.
	public struct Quaternion {
		internal float z;
		/// <summary>
		/// The x and y angles are dropped here, whereas Unity's Euler applies all three axes.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z){
			return new Quaternion { z = z };
		}
		public static Quaternion Euler(Vector3 euler){
			return Euler (euler.x, euler.y, euler.z);
		}
		public Vector3 eulerAngles { get { return new Vector3 (0, 0, (z % 360 + 360) % 360); } }
		public static Quaternion operator *(Quaternion a, Quaternion b){
			return new Quaternion { z = a.z + b.z };
		}
		public static Vector3 operator *(Quaternion q, Vector3 v){
			double r = q.z * Math.PI / 180, cos = Math.Cos (r), sin = Math.Sin (r);
			return new Vector3 ((float)(v.x * cos - v.y * sin), (float)(v.x * sin + v.y * cos), v.z);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public static float Pow(float f, float p){
			return (float)Math.Pow (f, p);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static void InitState(int seed){
			random = new System.Random (seed);
		}
		// The upper bound is excluded.
		public static int Range(int min, int max){
			return random.Next (min, max);
		}
	}
}
