/*
 * Keeps a held weapon lifted while the character stands: each physics step it pushes the weapon
 * rigidbody upward if the character is grounded. When the hand's fixed joint disappears, it hands
 * the weapon to the character as its climb body and turns itself off.
 */
using UnityEngine;

public class HoldWeapon : MonoBehaviour {

	public Rigidbody rig;

	FixedJoint joint;

	PhysicsAnimation anim;

	public bool offHand;

	bool ignoreJoints;

	public float force = 50;

	// Use this for initialization
	void Start () {
		// Looks for PhysicsAnimation on the root first, then on the nearest parent.
		anim = transform.root.GetComponent<PhysicsAnimation>();
		if (anim == null)
		{
			anim = GetComponentInParent<PhysicsAnimation>();
		}
		if (!offHand)
		joint = anim.rightArm.GetComponent<FixedJoint>();
		else
		{
			joint = anim.leftArm.GetComponent<FixedJoint>();
		}

		// With no joint at start, ignoreJoints stays true, so the joint-loss branch never runs.
		if (joint == null)
		{
			ignoreJoints = true;
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (joint == null && !ignoreJoints)
		{
			this.enabled = false;
			anim.climbRig = rig;
		}

		if (anim.grounded)
		{
			rig.AddForce(Vector3.up * force, ForceMode.Acceleration);
		}
	}
}
