// Stand-in for the Unity engine, which can't run here: values, time, input, random numbers and resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 right => new Vector2(1, 0);
		public static Vector2 up => new Vector2(0, 1);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Sprite : Object {
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) {
		}
	}

	public static class Time {
		/// <summary>The frame's step times timeScale.</summary>
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { None, A, D, E, Q, S, W, UpArrow, DownArrow, RightArrow, LeftArrow, RightShift, RightControl }

	/// <summary>The host presses and releases keys between frames.</summary>
	public static class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);

		public static void Press(KeyCode key) {
			if (held.Add(key)) {
				down.Add(key);
			}
		}

		public static void Release(KeyCode key) {
			if (held.Remove(key)) {
				up.Add(key);
			}
		}

		internal static void EndFrame() {
			down.Clear();
			up.Clear();
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();

		public static void InitState(int seed) {
			generator = new System.Random(seed);
		}

		/// <summary>Both ends included.</summary>
		public static float Range(float min, float max) {
			return min + (max - min) * (float)(generator.Next(int.MaxValue) / (double)(int.MaxValue - 1));
		}

		/// <summary>The max left out.</summary>
		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}
	}

	public static class Resources {
		/// <summary>A Sprite named after the file when Resources/path.* is shipped beside the program, else null.</summary>
		public static T Load<T>(string path) where T : Object {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string name = Path.GetFileName(path);
			if (!Directory.Exists(folder) || Directory.GetFiles(folder, name + ".*").Length == 0) {
				return null;
			}
			return new Sprite { name = name } as T;
		}
	}
}
