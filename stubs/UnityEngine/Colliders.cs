// Stand-ins for UnityEngine.Collider, SphereCollider and BoxCollider: plain spheres and axis-aligned boxes.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool m_enabled = true;
		[SerializeField] bool m_isTrigger;

		public bool enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; }
		}

		public bool isTrigger
		{
			get { return m_isTrigger; }
			set { m_isTrigger = value; }
		}

		// The nearest Rigidbody on this object or a parent.
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

		public Bounds bounds
		{
			get
			{
				Shape s = WorldShape();
				return new Bounds(s.center, s.box ? s.half * 2f : new Vector3(2f, 2f, 2f) * s.radius);
			}
		}

		internal virtual Shape WorldShape() => new Shape { center = transform.position };

		internal static float MaxAbs(Vector3 v) => MathF.Max(MathF.Abs(v.x), MathF.Max(MathF.Abs(v.y), MathF.Abs(v.z)));
	}

	public class SphereCollider : Collider
	{
		[SerializeField] Vector3 m_center;
		[SerializeField] float m_radius = 0.5f;

		public Vector3 center
		{
			get { return m_center; }
			set { m_center = value; }
		}

		public float radius
		{
			get { return m_radius; }
			set { m_radius = value; }
		}

		internal override Shape WorldShape() =>
			new Shape { center = transform.TransformPoint(m_center), radius = m_radius * MaxAbs(transform.lossyScale) };
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_center;
		[SerializeField] Vector3 m_size = new Vector3(1f, 1f, 1f);

		public Vector3 center
		{
			get { return m_center; }
			set { m_center = value; }
		}

		public Vector3 size
		{
			get { return m_size; }
			set { m_size = value; }
		}

		// The object's rotation is ignored: the box stays aligned with the world axes.
		internal override Shape WorldShape()
		{
			return new Shape
			{
				box = true,
				center = transform.TransformPoint(m_center),
				half = Vector3.Scale(m_size, Shape.Abs(transform.lossyScale)) * 0.5f
			};
		}
	}

	// A collider's shape in world space: a sphere (center, radius) or an axis-aligned box (center, half size).
	internal struct Shape
	{
		public bool box;
		public Vector3 center;
		public float radius;
		public Vector3 half;

		// Whether a and b overlap; normal points from b toward a, point lies between them.
		internal static bool Overlap(Shape a, Shape b, out Vector3 point, out Vector3 normal)
		{
			if (a.box && !b.box)
			{
				bool hit = Overlap(b, a, out point, out normal);
				normal = -normal;
				return hit;
			}
			point = normal = Vector3.zero;
			if (!a.box && !b.box)
			{
				Vector3 d = a.center - b.center;
				float dist = d.magnitude;
				if (dist > a.radius + b.radius)
				{
					return false;
				}
				normal = dist > 1e-6f ? d / dist : Vector3.up;
				point = b.center + normal * (b.radius - (a.radius + b.radius - dist) * 0.5f);
				return true;
			}
			if (!a.box)
			{
				Vector3 q = Clamp(a.center, b.center - b.half, b.center + b.half);
				Vector3 d = a.center - q;
				if (d.sqrMagnitude > a.radius * a.radius)
				{
					return false;
				}
				point = q;
				normal = d.sqrMagnitude > 1e-12f ? d.normalized : LeastPenetration(b.half - Abs(a.center - b.center), a.center - b.center);
				return true;
			}
			Vector3 overlap = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				float lo = MathF.Max(a.center[i] - a.half[i], b.center[i] - b.half[i]);
				float hi = MathF.Min(a.center[i] + a.half[i], b.center[i] + b.half[i]);
				if (hi < lo)
				{
					return false;
				}
				point[i] = (lo + hi) * 0.5f;
				overlap[i] = hi - lo;
			}
			normal = LeastPenetration(overlap, a.center - b.center);
			return true;
		}

		// The axis of the smallest depth, pointing the way the offset points.
		static Vector3 LeastPenetration(Vector3 depth, Vector3 offset)
		{
			int best = 0;
			for (int i = 1; i < 3; i++)
			{
				if (depth[i] < depth[best])
				{
					best = i;
				}
			}
			Vector3 n = Vector3.zero;
			n[best] = offset[best] < 0f ? -1f : 1f;
			return n;
		}

		internal static Vector3 Abs(Vector3 v) => new Vector3(MathF.Abs(v.x), MathF.Abs(v.y), MathF.Abs(v.z));

		static Vector3 Clamp(Vector3 p, Vector3 min, Vector3 max) => new Vector3(Mathf.Clamp(p.x, min.x, max.x),
			Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));

		// First contact of a sphere of the given radius (0 for a ray) moving from o along the unit direction d.
		// A box is widened by the radius on each axis, a close approximation of the rounded shape.
		// Nothing is hit when the start already overlaps the shape.
		internal bool Cast(Vector3 o, Vector3 d, float castRadius, out float t, out Vector3 point, out Vector3 normal)
		{
			t = 0f;
			point = normal = Vector3.zero;
			if (!box)
			{
				float r = radius + castRadius;
				Vector3 m = o - center;
				float b = Vector3.Dot(m, d), c = m.sqrMagnitude - r * r;
				if (c <= 0f || b > 0f || b * b - c < 0f)
				{
					return false;
				}
				t = -b - MathF.Sqrt(b * b - c);
				normal = (o + d * t - center) / r;
				point = center + normal * radius;
				return true;
			}
			Vector3 min = center - half, max = center + half;
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				float lo = min[i] - castRadius, hi = max[i] + castRadius;
				if (MathF.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo || o[i] > hi)
					{
						return false;
					}
					continue;
				}
				float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
				if (t1 > t2)
				{
					(t1, t2) = (t2, t1);
				}
				if (t1 > enter)
				{
					enter = t1;
					axis = i;
				}
				exit = MathF.Min(exit, t2);
			}
			if (axis < 0 || enter > exit || enter <= 0f)
			{
				return false;
			}
			t = enter;
			normal[axis] = d[axis] > 0f ? -1f : 1f;
			point = Clamp(o + d * t, min, max);
			return true;
		}
	}
}
