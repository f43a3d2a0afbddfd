// Stand-in for UnityEngine.Time: the loop's clock, advanced by Engine.Frame.
namespace UnityEngine
{
	public static class Time
	{
		internal static float s_fixedAccumulator;

		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Fixed at 0.02 s and read-only here; Unity lets fixedDeltaTime be set.
		/// </summary>
		public static float fixedDeltaTime => 0.02f;
		public static float time { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float timeSinceLevelLoad { get; internal set; }

		internal static void Reset()
		{
			deltaTime = time = unscaledDeltaTime = timeSinceLevelLoad = s_fixedAccumulator = 0f;
			timeScale = 1f;
		}

		internal static void Advance(float unscaled)
		{
			unscaledDeltaTime = unscaled;
			deltaTime = unscaled * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			s_fixedAccumulator += deltaTime;
		}
	}
}
