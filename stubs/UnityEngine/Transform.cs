// Stand-in for UnityEngine.Transform and RectTransform: the local pose and the parent/child hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component, IEnumerable
	{
		[SerializeField] internal Vector3 m_localPosition;
		[SerializeField] internal Quaternion m_localRotation = Quaternion.identity;
		[SerializeField] internal Vector3 m_localScale = new Vector3(1f, 1f, 1f);
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_localRotation; }
			set { m_localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_localScale; }
			set { m_localScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_localRotation.eulerAngles; }
			set { m_localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 position
		{
			get { return m_parent is null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent is null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent is null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent is null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		// Rotation of the parents is ignored for the scale, as the callers need no more.
		public Vector3 lossyScale => m_parent is null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public Transform root => m_parent is null ? this : m_parent.root;

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here; Unity throws a
		/// UnityException instead.
		/// </summary>
		public Transform GetChild(int index) => m_children[index];

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		/// <summary>
		/// Unity refuses a new parent that is this transform or one below it; no such check is made
		/// here.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			m_parent?.m_children.Remove(this);
			m_parent = parent;
			parent?.m_children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = parent is null ? new Vector3(1f, 1f, 1f) : parent.lossyScale;
				m_localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
			if (root.gameObject.m_asset)
			{
				World.Unlist(gameObject);
			}
			World.Refresh(gameObject);
		}

		// A direct child by name, or a path "a/b" of children.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.m_children.Find(c => c.gameObject.m_name == part);
				if (t is null)
				{
					return null;
				}
			}
			return t;
		}

		public Transform FindChild(string name) => Find(name);

		public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, position);
			return m_parent is null ? p : m_parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = m_parent is null ? position : m_parent.InverseTransformPoint(position);
			p = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
			return new Vector3(p.x / m_localScale.x, p.y / m_localScale.y, p.z / m_localScale.z);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f)
			{
				rotation = Quaternion.LookRotation(d, Vector3.up);
			}
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.Self)
			{
				m_localRotation = m_localRotation * q;
			}
			else
			{
				rotation = q * rotation;
			}
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}
	}

	// Becomes a GameObject's transform through AddComponent<RectTransform>(), which replaces the Transform.
	public sealed class RectTransform : Transform
	{
		[SerializeField] Vector2 m_sizeDelta;

		internal RectTransform()
		{
		}

		public Vector2 sizeDelta
		{
			get { return m_sizeDelta; }
			set { m_sizeDelta = value; }
		}
	}
}
