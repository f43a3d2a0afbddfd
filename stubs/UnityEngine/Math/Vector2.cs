// Stand-in for UnityEngine.Vector2: a 2D vector (fields only, as the callers use it).
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}
}
