// Stand-in for UnityEngine.Random: one seedable generator for the whole game.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_random = new System.Random();

		public static void InitState(int seed)
		{
			s_random = new System.Random(seed);
		}

		public static float value => (float)s_random.NextDouble();

		/// <summary>
		/// Never yields max, while Unity's float Range can return max.
		/// </summary>
		public static float Range(float min, float max) => min + (max - min) * value;

		public static int Range(int min, int max) => max > min ? s_random.Next(min, max) : min;

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (p.sqrMagnitude <= 1f)
					{
						return p;
					}
				}
			}
		}
	}
}
