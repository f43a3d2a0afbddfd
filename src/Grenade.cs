/*
 * Launches its rigidbody forward and up at start. It then spawns a prefab, loaded from Resources
 * by name, at its own position and destroys itself. That happens either when the fuse runs out or
 * on a lasting contact after its first 0.05 seconds; the fuse only counts down while hasLanded or
 * instantFuse is set.
 */
using UnityEngine;

public class Grenade : MonoBehaviour {

	public bool instantFuse;

	[Header("FUSE")]
	public float fuse = 1;
	[Header("FORCE")]
	public float force = 20;
	public float upForce;
	public bool straightUp;
	[Header("SPAWN")]
	public string spawnedObject = string.Empty;

	bool hasLanded;
	bool done;
	Rigidbody rig;
	float counter;

	void Start()
	{
		rig = GetComponent<Rigidbody>();
		rig.AddForce(transform.forward * force, ForceMode.VelocityChange);
		rig.AddForce(Vector3.up * upForce, ForceMode.VelocityChange);
	}
	// Update is called once per frame
	void Update ()
	{
		counter += Time.deltaTime;
		if (hasLanded || instantFuse)
		{
			fuse -= Time.deltaTime;
		}
		if (fuse < 0)
		{
			Explode();
		}
	}

	void OnCollisionStay(Collision col)
	{
		// Contacts during the first 0.05 s after spawning are ignored.
		if (counter > 0.05f)
		{
			Explode();
		}
	}

	void Explode()	
	{
		// Destroy takes effect at the end of the frame, so done keeps a second call in the same
		// frame from spawning a second object.
		if (done)
		{
			return;
		}
		Instantiate(Resources.Load(spawnedObject), transform.position, Quaternion.Euler(-90,0,90));

		Destroy(this.gameObject);

		done = true;
	} 
	
}
