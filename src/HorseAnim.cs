/*
 * Drives a physics horse. Each frame it casts a ray down from the forward transform to decide
 * whether the horse is grounded. Only when grounded does it twist the legs, turn the body by the
 * handler's target, hold the head up, push the body along the flat forward direction and play
 * movement sound. On destroy it removes the child audio sources and joints.
 */
using UnityEngine;

public class HorseAnim : MonoBehaviour {
	public Rigidbody head;
	public Rigidbody body;
	public Rigidbody tail;
	public float standForce;
	public float speed;
	public float torsoToGroundLength;
	public LayerMask justGround;

	public Transform forward;

	public bool grounded;

	public UnitHandler handler;

	public Rigidbody[] legs;

	private WarmachineSoundhandler mCurrentSoundHandler;
	
	private void Awake()
	{
		// Fetched in Awake so it is set before any Update; a missing handler only logs an error.
		mCurrentSoundHandler = base.GetComponentInParent<WarmachineSoundhandler>();
		if (mCurrentSoundHandler == null)
		{
			Debug.LogError("No Warmachine SOundhandler could be found for object: " + gameObject.name, gameObject);
		}
	}
	// Use this for initialization
	void Start () {
	}

	void OnDestroy()
	{
		var sources = GetComponentsInChildren<AudioSource>();
		foreach (var item in sources)
		{
		    Destroy(item);
		}

		var joints = GetComponentsInChildren<HingeJoint>();
		foreach (var item in joints)
		{
		    Destroy(item);
		}

		var fixedJoints = GetComponentsInChildren<FixedJoint>();
		foreach (var item in fixedJoints)
		{
		   Destroy(item);
		}
	}
	// Update is called once per frame
	void Update () {
		CheckGround();

		if (grounded)
		{
			foreach (var leg in legs)
			{
				// Each leg gets a random half- to full-strength torque about its own right axis,
				// scaled by frame time.
				leg.AddTorque(leg.transform.right * 200000 * Time.deltaTime * Random.Range(.5f,1f));
			}

			if (handler.target != null)
			{
				var local = body.transform.InverseTransformPoint(handler.target.position);
				// local.z is how far the target lies ahead of (positive) or behind the body,
				// clamped to ±100. A target 20 units ahead gives a torque of 600000 × deltaTime
				// about world up.
				body.AddTorque(Time.deltaTime * Vector3.up * 30000 * (Mathf.Clamp(local.z, -100, 100)));
			}

			head.AddForce(Vector3.up * standForce * 5 * Time.deltaTime);
		
			// Zeroing y keeps the push horizontal whatever the pitch of the forward transform.
			body.AddForce( new Vector3(forward.forward.x, 0, forward.forward.z) * speed * Time.deltaTime);
		
			mCurrentSoundHandler.DoMove(transform);
		}
	}

	void CheckGround()
	{
		Ray groundRay = new Ray(forward.position , Vector3.down);
		RaycastHit hit;
		// The return value is unused. Grounded comes from whether hit got a transform, which stays
		// null when nothing on justGround lies within torsoToGroundLength.
		Physics.Raycast(groundRay, out hit, torsoToGroundLength, justGround);
		
		
		if (hit.transform == null)
		{
			grounded = false;
		}
		else
		{
			grounded = true;
		}
	}
}
