/*
 * Moves a fired projectile by physics and detects hits by casting ahead of it each frame. Awake
 * tilts the rotation randomly by up to spread degrees per axis, launches the Rigidbody with a
 * velocity change plus an optional upward push, and adds random spin when rot is positive. Update,
 * also run once from Start, only acts when pierce is set. It aligns with the velocity, casts a ray
 * or a sphere, and picks a hit while skipping the shooter root (childOf) and the last pierced
 * root. It then plays effects and spawns an optional Resources prefab. Once pierces run out it
 * sticks or embeds, and it pushes and damages the target unless armor absorbed the hit.
 */
using System;
using UnityEngine;

public class Projectile : ProjectileBase {

	public float upForce = 0;
	bool used;

	[SerializeField]
	string mProjectileName;
	Rigidbody rig;
	public LayerMask mask;
	public string spawn;
	public bool forwardSpawn = false;
	public AudioSource hitSound;
	public float rot;
	public bool pierce = false;
	public bool ignoreArmor = false;
	public bool physicsStick = false;
	public bool remove = false;
	public int NumOfPierce = 0;
	public ParticleSystem hitPart;
	public float size = 0;
	void Awake()
    {
		transform.rotation = Quaternion.Euler (transform.rotation.eulerAngles.x+UnityEngine.Random.Range(-spread,spread), transform.rotation.eulerAngles.y+UnityEngine.Random.Range(-spread,spread), transform.rotation.eulerAngles.z+UnityEngine.Random.Range(-spread,spread));
		rig = GetComponent<Rigidbody> ();
		// VelocityChange ignores mass; the default force 100 times 0.015 gives 1.5 units per
		// second forward.
		rig.AddForce (rig.transform.forward * force * 0.015f+Vector3.up * upForce, ForceMode.VelocityChange);
		if (rot > 0) {
			rig.AddTorque (UnityEngine.Random.Range(-rot,rot), UnityEngine.Random.Range(-rot,rot), UnityEngine.Random.Range(-rot,rot));
		}
    }
	
	void Start()
    {
		// Runs one hit check at once, on top of the regular per-frame calls.
		Update ();
    }

	public float force = 100f;
	public float dmg = 100f;
    public float attackForce = 1000f;
    public float spread = 1f;
	public float rayLength = 2f;
    [HideInInspector]
    public Transform childOf;
    Transform lastHit;
	void Update()
    {
		if (!pierce)
			return;

		if (used)
			return;

		// Only realigns when moving faster than 5 and the game is not slowed below half speed.
		if (rig.velocity.magnitude > 5f && Time.timeScale > 0.5f)
			transform.rotation = Quaternion.LookRotation (rig.velocity);

		RaycastHit ray = new RaycastHit ();
		bool lightArmor = false;
		if (size == 0) {
			// Ray length shrinks with timeScale: rayLength 2 at timeScale 0.5 reaches 1 unit. The
			// sphere cast below uses the unscaled length.
			RaycastHit[] rays = Physics.RaycastAll (new Ray (transform.position, transform.forward), rayLength * Time.timeScale, mask); // physics.raycast naturally only uses layermask
			foreach (RaycastHit info in rays) {
                
				if (info.collider.transform.GetComponent<ArmorTag> () == null && info.collider.transform.tag == "weapon") // ignore weapon collisions
					continue;

                if (info.transform.root == childOf || info.transform.root == lastHit) // ignore self and what was already pierced
                    continue;

                if (ray.transform == null)
					ray = info;

				// An armored collider overrides the chosen hit and ends the scan; attackForce
				// stays halved for any later hits, and damage is skipped below.
				if (info.collider.transform.GetComponent<ArmorTag> () && !ignoreArmor) {
					ray = info;
					lightArmor = true;
					attackForce *= 0.5f;
					break;
				}
			}
		} else {
			RaycastHit[] rays = Physics.SphereCastAll (new Ray (transform.position, transform.forward), size, rayLength, mask); // if size is above zero, then do spherecast
			foreach (RaycastHit info in rays) {
                if (info.transform.root == childOf || info.transform.root == lastHit) // ignore self and what was already pierced
                    continue;
                if (ray.transform == null)
					ray = info;
				// In sphere mode the weapon tag, not ArmorTag, marks the blocking hit.
				if (info.collider.transform.tag == "weapon" && !ignoreArmor) {
					ray = info;
					lightArmor = true;
					attackForce *= 0.5f;
					break;
				}
			}
		}
		if (ray.transform != null && !used) {
			if(hitPart)
				hitPart.Play ();
			// With NumOfPierce 2 the first hit leaves 1 and the projectile flies on; the second
			// leaves 0 and it stops. used is set only by a hit that starts at 0 or below.
			if (NumOfPierce <= 0) {
				used = true;
			}
			NumOfPierce--;
			lastHit = ray.transform.root;

            CheckForGroundHit(ray);

            if (hitSound)
				hitSound.PlayOneShot (hitSound.clip);
			if (spawn != string.Empty) {
				Quaternion spawnRotation = transform.rotation;
				if(!forwardSpawn)
					spawnRotation = Quaternion.LookRotation(ray.normal);
				GameObject go = (GameObject)Instantiate(Resources.Load(spawn),ray.point,spawnRotation);
				// Cleared so the prefab spawns only on the first hit.
				spawn = string.Empty;
			}

			if (NumOfPierce <= 0) {
                if (StopThisScript)
                    StopThisScript.enabled = false;
				transform.position = ray.point;
				if(physicsStick)
					GetComponent<Collider>().enabled = true;
				// Sticks via a FixedJoint that breaks at 3000 force or torque; otherwise the
				// projectile embeds, becomes kinematic, disables itself and is parented to what it
				// hit, keeping its world pose.
				if (physicsStick && ray.rigidbody) {
					FixedJoint fj = gameObject.AddComponent<FixedJoint>();
					fj.connectedBody = ray.rigidbody;
					fj.breakForce = 3000; // force at which the joint breaks
					fj.breakTorque = 3000;
					rig.drag = 2;
					rig.angularDrag = 2;
					Debug.Log ("Sticking!");
				}else
				{
					rig.isKinematic = true;
					rig.useGravity = false;
					GetComponent<Projectile>().enabled = false; 
					Strip();
					if(ray.rigidbody)
						transform.SetParent(ray.rigidbody.transform,true);
					else
						transform.SetParent(ray.collider.transform,true);
				}
			}
			if(lightArmor)
				return;

			Rigidbody rigid = ray.transform.GetComponent<Rigidbody>();
			// Only rigidbodies heavier than 0.5 are pushed.
			if(rigid != null && rigid.mass > 0.5f)
                rigid.AddForce(transform.forward * attackForce);

			UnitHandler unit = ray.transform.root.GetComponent<UnitHandler>();
			// A unit takes damage and is removed once pierces run out; a non-unit hit is removed
			// whenever remove is set.
			if(unit != null)
			{
				if (WeaponSoundHandler.Instance)
					WeaponSoundHandler.Instance.DoHitEvent (gameObject, hitSoundFromParent, dmg);
				unit.TakeDamage(dmg, this.transform.forward, mProjectileName, ray.point);
                if(NumOfPierce <= 0 && remove)
					Remove();
			}else if(remove)
            {
				Remove();
			}
		}
	}
    /// <summary>
    /// Hides every child mesh and disables every collider but keeps the GameObject alive.
    /// </summary>
    void Remove()
    {
		MeshRenderer[] ms = GetComponentsInChildren<MeshRenderer> ();
		for (int i = 0;i<ms.Length;i++) {
			ms[i].enabled = false;
		}
		Collider[] cs = GetComponentsInChildren<Collider> ();
		for (int i = 0;i<cs.Length;i++) {
			cs[i].enabled = false;
		}
	}

    void CheckForGroundHit(RaycastHit hit)
    {
        GameObject go = hit.collider.gameObject;
        int layer = go.layer;

        int Ground = 8;

        // Only colliders on layer 8 fire the ground-hit sound event, with zero damage.
        if (layer == Ground)
        {
            if (WeaponSoundHandler.Instance)
                WeaponSoundHandler.Instance.DoHitEvent(gameObject, groundHitSoundFromParent, 0);
        }
    }
    void Strip()
    {
		// Destroy applies at the end of the frame; the Rigidbody was already made kinematic before
		// this.
		Destroy(GetComponent<Rigidbody>());
		Destroy (GetComponent<InterpolateFixer> ());
    }

    /// <summary>
    /// Optional component disabled when the projectile stops.
    /// </summary>
    public MonoBehaviour StopThisScript;
}
