/*
 * Lifts nearby rigidbodies on start: gravity is turned off for each one and a one-off velocity
 * change is applied. After m_duration seconds gravity is restored for all of them. Trigger records
 * the bodies in m_affected, Update counts down only while triggered, and UnTrigger empties the
 * list so the next trigger starts fresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class GravityPulse : MonoBehaviour {
	[SerializeField]
	private float m_radius = 1.0f;
	[SerializeField]
	private float m_duration = 1.0f;
	[SerializeField]
	private Vector3 m_triggerForce = Vector3.up;

	private float m_originalDuration;
	private bool m_triggered;
	private List<Rigidbody> m_affected = new List<Rigidbody>();
	// Use this for initialization
	void Start () {
		Trigger();
		// The configured duration is saved so that each countdown can restart from it once Update
		// has run it down.
		m_originalDuration = m_duration;
	}
	
	// Update is called once per frame
	void Update () {
		if (m_triggered)
		{
			m_duration -= Time.deltaTime;
			if (m_duration <= 0)
			{
				m_duration = m_originalDuration;
				UnTrigger();
                m_triggered = false;
            }
		}
	}

	public void Trigger()
	{
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, m_radius);
		m_triggered = true;

		foreach (var collider in hitColliders)
		{
			Rigidbody rigidBody = collider.GetComponent<Rigidbody>();

			if (rigidBody == null)
			{
				continue;
			}

			m_affected.Add(rigidBody);
			rigidBody.useGravity = false;
			// VelocityChange ignores mass, so a 1 kg body and a 100 kg body both gain exactly
			// m_triggerForce, e.g. (0, 1, 0) m/s.
			rigidBody.AddForce(m_triggerForce, ForceMode.VelocityChange);
		}
	}

	private void UnTrigger()
	{
		foreach (var item in m_affected)
		{
			item.useGravity = true;
		}
		m_affected.Clear();
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.position, m_radius);
	}
}
