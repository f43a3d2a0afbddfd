// Stand-in for UnityEngine.Mathf: the float helpers the game calls.
using System;

namespace UnityEngine
{
	public struct Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = MathF.PI / 180f;
		public const float Rad2Deg = 180f / MathF.PI;

		public static float Abs(float f) => MathF.Abs(f);
		public static float Pow(float f, float p) => MathF.Pow(f, p);
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;

		public static float Max(params float[] values)
		{
			float m = values.Length > 0 ? values[0] : 0f;
			foreach (float v in values)
			{
				m = v > m ? v : m;
			}
			return m;
		}

		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Clamp01(float value) => Clamp(value, 0f, 1f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	}
}
