// Stand-ins for UnityEngine.Rigidbody (velocity integration without contact response) and the joints (plain data).
namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		Acceleration,
		Impulse,
		VelocityChange
	}

	public enum RigidbodyInterpolation
	{
		None,
		Interpolate,
		Extrapolate
	}

	public sealed class Rigidbody : Component
	{
		[SerializeField] float m_mass = 1f;
		[SerializeField] float m_drag;
		[SerializeField] float m_angularDrag = 0.05f;
		[SerializeField] bool m_useGravity = true;
		[SerializeField] bool m_isKinematic;
		[SerializeField] RigidbodyInterpolation m_interpolation;

		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public Vector3 position => transform.position;

		public float mass
		{
			get { return m_mass; }
			set { m_mass = value; }
		}

		public float drag
		{
			get { return m_drag; }
			set { m_drag = value; }
		}

		public float angularDrag
		{
			get { return m_angularDrag; }
			set { m_angularDrag = value; }
		}

		public bool useGravity
		{
			get { return m_useGravity; }
			set { m_useGravity = value; }
		}

		public bool isKinematic
		{
			get { return m_isKinematic; }
			set { m_isKinematic = value; }
		}

		public RigidbodyInterpolation interpolation
		{
			get { return m_interpolation; }
			set { m_interpolation = value; }
		}

		Vector3 Change(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: return f / m_mass * Time.fixedDeltaTime;
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				case ForceMode.Impulse: return f / m_mass;
				default: return f;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// The velocity changes at once here, even on a kinematic body; Unity applies added
			// force at the next physics step and ignores it on kinematic bodies.
			velocity += Change(force, mode);
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			// Force and Impulse torque are divided by the mass here, as a force would be; Unity
			// divides torque by the inertia tensor and caps spin at maxAngularVelocity.
			angularVelocity += Change(torque, mode);
		}

		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force)
		{
			AddTorque(new Vector3(x, y, z), mode);
		}

		// Pushes away from the explosion (lowered by upwardsModifier), fading linearly to nothing at the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius,
			float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			float distance = Vector3.Distance(position, explosionPosition);
			if (distance > explosionRadius)
			{
				return;
			}
			Vector3 direction = (position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
			AddForce(direction * explosionForce * (1f - distance / explosionRadius), mode);
		}

		internal void Integrate(float dt)
		{
			if (m_useGravity)
			{
				velocity += Physics.gravity * dt;
			}
			velocity *= 1f / (1f + m_drag * dt);
			angularVelocity *= 1f / (1f + m_angularDrag * dt);
			if (velocity.sqrMagnitude > 0f)
			{
				transform.position += velocity * dt;
			}
			if (angularVelocity.sqrMagnitude > 0f)
			{
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
			}
		}
	}

	public class Joint : Component
	{
		[SerializeField] Rigidbody m_connectedBody;
		[SerializeField] float m_breakForce = Mathf.Infinity;
		[SerializeField] float m_breakTorque = Mathf.Infinity;

		public Rigidbody connectedBody
		{
			get { return m_connectedBody; }
			set { m_connectedBody = value; }
		}

		public float breakForce
		{
			get { return m_breakForce; }
			set { m_breakForce = value; }
		}

		public float breakTorque
		{
			get { return m_breakTorque; }
			set { m_breakTorque = value; }
		}
	}

	public class FixedJoint : Joint
	{
	}

	public class HingeJoint : Joint
	{
	}
}
