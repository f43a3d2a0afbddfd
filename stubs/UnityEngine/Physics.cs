// Stand-in for UnityEngine.Physics: geometric queries, the fixed-step integration and contact messages.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum QueryTriggerInteraction
	{
		UseGlobal,
		Ignore,
		Collide
	}

	public struct RaycastHit
	{
		internal Collider m_collider;

		public Collider collider => m_collider;
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => m_collider?.transform;
		public Rigidbody rigidbody => m_collider?.attachedRigidbody;
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	public class Collision
	{
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		const int AllLayers = ~0;

		static HashSet<(int, int)> s_touching = new HashSet<(int, int)>();

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
			int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return First(Cast(ray.origin, ray.direction, 0f, maxDistance, layerMask, queryTriggerInteraction), out hitInfo);
		}

		/// <summary>
		/// Results are sorted by distance here, while Unity gives no order for RaycastAll results.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
			Cast(ray.origin, ray.direction, 0f, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal).ToArray();

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo,
			float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return First(Cast(origin, direction, radius, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal), out hitInfo);
		}

		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = Mathf.Infinity,
			int layerMask = DefaultRaycastLayers) =>
			Cast(ray.origin, ray.direction, radius, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal).ToArray();

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			Shape sphere = new Shape { center = position, radius = radius };
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders(AllLayers, QueryTriggerInteraction.UseGlobal))
			{
				if (Shape.Overlap(sphere, c.WorldShape(), out _, out _))
				{
					found.Add(c);
				}
			}
			return found.ToArray();
		}

		static bool First(List<RaycastHit> hits, out RaycastHit hitInfo)
		{
			hitInfo = hits.Count > 0 ? hits[0] : default;
			return hits.Count > 0;
		}

		// Hits sorted by distance.
		static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask,
			QueryTriggerInteraction query)
		{
			direction = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders(layerMask, query))
			{
				if (c.WorldShape().Cast(origin, direction, radius, out float t, out Vector3 point, out Vector3 normal) && t <= maxDistance)
				{
					hits.Add(new RaycastHit { m_collider = c, point = point, normal = normal, distance = t });
				}
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}

		// Enabled colliders on active scene objects in the layer mask.
		static List<Collider> Colliders(int layerMask, QueryTriggerInteraction query)
		{
			List<Collider> list = new List<Collider>();
			foreach (Component c in World.ActiveComponents())
			{
				if (c is Collider col && col.enabled && (layerMask & (1 << c.gameObject.layer)) != 0
					&& !(col.isTrigger && query == QueryTriggerInteraction.Ignore))
				{
					list.Add(col);
				}
			}
			return list;
		}

		// One fixed step: move the bodies, then send trigger and collision messages for overlapping colliders.
		internal static void Step(float dt)
		{
			foreach (Component c in World.ActiveComponents())
			{
				if (c is Rigidbody body && !body.isKinematic)
				{
					body.Integrate(dt);
				}
			}
			List<Collider> cols = Colliders(AllLayers, QueryTriggerInteraction.UseGlobal);
			Shape[] shapes = cols.ConvertAll(c => c.WorldShape()).ToArray();
			Rigidbody[] bodies = cols.ConvertAll(c => c.attachedRigidbody).ToArray();
			HashSet<(int, int)> touching = new HashSet<(int, int)>();
			for (int i = 0; i < cols.Count; i++)
			{
				for (int j = i + 1; j < cols.Count; j++)
				{
					bool trigger = cols[i].isTrigger || cols[j].isTrigger;
					// Only non-trigger pairs need a Rigidbody in this stub, so two colliders with
					// no body still get trigger messages, while Unity sends trigger messages only
					// when at least one of the pair has a Rigidbody.
					if (bodies[i] is not null && bodies[i] == (object)bodies[j] || !trigger && bodies[i] is null && bodies[j] is null
						|| !Shape.Overlap(shapes[i], shapes[j], out Vector3 point, out Vector3 normal))
					{
						continue;
					}
					(int, int) key = cols[i].m_id < cols[j].m_id ? (cols[i].m_id, cols[j].m_id) : (cols[j].m_id, cols[i].m_id);
					touching.Add(key);
					bool enter = !s_touching.Contains(key);
					if (trigger)
					{
						Touch(cols[i], "OnTrigger", enter, cols[j]);
						Touch(cols[j], "OnTrigger", enter, cols[i]);
					}
					else
					{
						Touch(cols[i], "OnCollision", enter, Hit(cols[j], bodies[j], bodies[i], point, normal));
						Touch(cols[j], "OnCollision", enter, Hit(cols[i], bodies[i], bodies[j], point, -normal));
					}
				}
			}
			// Pairs that stop overlapping just drop out of this set, so OnTriggerExit and
			// OnCollisionExit are never sent, unlike Unity.
			s_touching = touching;
		}

		static Collision Hit(Collider other, Rigidbody otherBody, Rigidbody ownBody, Vector3 point, Vector3 normal) => new Collision
		{
			collider = other,
			rigidbody = otherBody,
			relativeVelocity = (ownBody?.velocity ?? Vector3.zero) - (otherBody?.velocity ?? Vector3.zero),
			contacts = new[] { new ContactPoint { point = point, normal = normal } }
		};

		static void Touch(Collider receiver, string prefix, bool enter, object other)
		{
			if (receiver.m_destroyed || !receiver.gameObject.activeInHierarchy)
			{
				return;
			}
			if (enter)
			{
				World.SendToObject(receiver.gameObject, prefix + "Enter", other);
			}
			World.SendToObject(receiver.gameObject, prefix + "Stay", other);
		}

		internal static void Reset()
		{
			s_touching.Clear();
		}
	}
}
