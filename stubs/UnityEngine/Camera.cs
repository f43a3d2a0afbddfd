// Stand-in for UnityEngine.Camera: a perspective projection from the object's pose and the screen size.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		[SerializeField] float m_fieldOfView = 60f;
		[SerializeField] float m_orthographicSize = 5f;
		[SerializeField] float m_aspect = -1f;

		// The first enabled camera tagged "MainCamera" on an active object.
		public static Camera main
		{
			get
			{
				foreach (Component c in World.ActiveComponents())
				{
					if (c is Camera cam && cam.enabled && c.gameObject.tag == "MainCamera")
					{
						return cam;
					}
				}
				return null;
			}
		}

		public float fieldOfView
		{
			get { return m_fieldOfView; }
			set { m_fieldOfView = value; }
		}

		public float orthographicSize
		{
			get { return m_orthographicSize; }
			set { m_orthographicSize = value; }
		}

		// Screen width / height unless set.
		public float aspect
		{
			get { return m_aspect > 0f ? m_aspect : (float)Screen.width / Screen.height; }
			set { m_aspect = value; }
		}

		public Rect rect => new Rect(0f, 0f, 1f, 1f);

		float TanHalfFov => MathF.Tan(m_fieldOfView * 0.5f * Mathf.Deg2Rad);

		// x, y in 0..1 across the view, z the depth along the camera's forward.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float tan = TanHalfFov;
			return new Vector3(0.5f + d.x / (d.z * tan * aspect) * 0.5f, 0.5f + d.y / (d.z * tan) * 0.5f, d.z);
		}

		// From the camera's position through the screen pixel.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = TanHalfFov;
			Vector3 d = new Vector3((position.x / Screen.width * 2f - 1f) * tan * aspect, (position.y / Screen.height * 2f - 1f) * tan, 1f);
			return new Ray(transform.position, transform.rotation * d);
		}
	}
}
