// Stand-ins for UnityEngine.Bounds, Rect, Ray and LayerMask.
namespace UnityEngine
{
	public struct Bounds
	{
		Vector3 m_center;
		Vector3 m_extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_center = center;
			m_extents = size * 0.5f;
		}

		public Vector3 min => m_center - m_extents;
		public Vector3 max => m_center + m_extents;

		public bool Contains(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y
				&& point.z >= lo.z && point.z <= hi.z;
		}

		public Vector3 ClosestPoint(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			return new Vector3(Mathf.Clamp(point.x, lo.x, hi.x), Mathf.Clamp(point.y, lo.y, hi.y),
				Mathf.Clamp(point.z, lo.z, hi.z));
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) =>
			point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;

		public bool Contains(Vector3 point) => Contains(new Vector2(point.x, point.y));
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 origin { get; }
		public Vector3 direction { get; }

	}

	public struct LayerMask
	{
		public int value { get; set; }

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}
}
