// Stand-in for Unity's Mathf (float maths helpers).
using System;

namespace UnityEngine {
	/// <summary>
	/// Unlike Unity's Mathf, this stub has no Floor, Round, Approximately, MoveTowards, SmoothDamp
	/// or Epsilon, so calls to them won't compile.
	/// </summary>
	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		/// Clamped: t is kept within 0..1.
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return value < 0 ? 0 : value > 1 ? 1 : value; }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Asin(float f) { return (float)Math.Asin(f); }
		public static float Acos(float f) { return (float)Math.Acos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		/// <summary>
		/// Only the two-argument forms exist; Unity's params overloads for more values are absent.
		/// </summary>
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		/// 1 for zero and positive values, -1 for negative ones.
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }

		/// t wrapped into 0..length.
		public static float Repeat(float t, float length) { return Clamp(t - (float)Math.Floor(t / length) * length, 0, length); }

		/// The shortest signed turn from current to target, in -180..180 (359 to 1 gives 2).
		public static float DeltaAngle(float current, float target) {
			float d = Repeat(target - current, 360);
			if (d > 180) d -= 360;
			return d;
		}
	}
}
