// Stand-in for the Unity engine (UnityEngine): value types, math, time, screen, application, input,
// logging. Written from what src/ calls.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public void Set(float newX, float newY, float newZ) { x = newX; y = newY; z = newZ; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>Rotation by z, then x, then y degrees.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			Quaternion qx = Axis(x, 1, 0, 0), qy = Axis(y, 0, 1, 0), qz = Axis(z, 0, 0, 1);
			return qy * qx * qz;
		}
		/// <summary>The x, y and z degrees (0 to 360) that Euler turns back into this rotation.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				double ex = Math.Asin(Math.Max(-1, Math.Min(1, 2 * (w * x - y * z))));
				double ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}
		static float Degrees(double radians) { return (float)((radians * 180 / Math.PI + 360) % 360); }
		static Quaternion Axis(float degrees, float ax, float ay, float az)
		{
			float h = degrees * Mathf.Deg2Rad / 2, s = Mathf.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, Mathf.Cos(h));
		}
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color Lerp(Color x, Color y, float t)
		{
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so every run draws the same numbers until seed is set, whereas Unity
		/// starts from a seed that differs from run to run.
		/// </summary>
		static System.Random rng = new System.Random(0);
		public static int seed { set { rng = new System.Random(value); } }
		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) { return min >= max ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	/// <summary>Game time: each frame is 1/60 s times timeScale.</summary>
	public static class Time
	{
		static double now;
		public static float timeScale = 1f;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Just deltaTime in this stub, where Unity smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		internal static void Advance()
		{
			deltaTime = timeScale / 60f;
			now += deltaTime;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 960 by 640 unless assigned, whereas Unity's Screen.width and height are
		/// read-only and give the real window size.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		/// <summary>
		/// Android unless assigned, whereas Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate;
		/// <summary>The save folder of the PlayerPrefs stores.</summary>
		public static string persistentDataPath = "save";
		/// <summary>Set by Quit; the start program ends after the frame.</summary>
		public static bool quitting;

		public static void OpenURL(string url) { Engine.Output("OpenURL " + url); }
		public static void Quit() { Engine.Output("Application.Quit"); quitting = true; }
	}

	public enum KeyCode { None, Escape, Home, Menu }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		/// <summary>Holds a key down for the next frame (the start program's key command).</summary>
		public static void Hold(KeyCode key) { held.Add(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Output(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Output("Error: " + message); }
	}

	public static class Social
	{
		public static void ShowLeaderboardUI() { Engine.Output("Social.ShowLeaderboardUI"); }
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
