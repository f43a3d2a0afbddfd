/*
 * Fires a single volley once its unit has been attacking for more than a second. A coroutine
 * spawns an ArrowHwacha projectile at each arrow placeholder, 0.05 s apart, hides the placeholder
 * and passes the projectile its hit and ground-hit sound events. Five seconds later the script
 * disables itself and deals 1000 damage to its own unit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hwacha : MonoBehaviour {
	[SerializeField]
	[FMODUnity.EventRef]
	private string mHwachaHitSound;

	[SerializeField]
	[FMODUnity.EventRef]
	private string mHwachaGroundHitSound;

	[SerializeField]
	[FMODUnity.EventRef]
	private string mHwachaShootSound;

	public GameObject[] arrows;

	UnitHandler handler;

	float shootCounter;
	bool done;
	// Use this for initialization
	void Start () {
		handler = transform.root.GetComponent<UnitHandler>();
	}
	
	// Update is called once per frame
	void Update () {
		if (done)
		{
			return;
		}
		if (handler.attacking)
		{
			// shootCounter only grows while attacking and is never reset, so separate stretches of
			// attacking add up toward the one second.
			shootCounter += Time.deltaTime;
			if (shootCounter > 1)
			{
				StartCoroutine(Shoot());
				// done is set in the same frame the coroutine starts, so Update never starts a
				// second volley.
				done = true;
			}
		}
	}

	IEnumerator Shoot()
	{
		foreach (var arrow in arrows)
		{
			var proj = (GameObject)Instantiate(Resources.Load("ArrowHwacha"), arrow.transform.position, arrow.transform.rotation);
			arrow.SetActive(false);
			var p = proj.GetComponent<Projectile>();
			// Each projectile is tied to this machine's root and carries this component's FMOD
			// event paths.
			p.childOf = this.transform.root;
			p.groundHitSoundFromParent = mHwachaGroundHitSound;
			p.hitSoundFromParent = mHwachaHitSound;
			WeaponSoundHandler.Instance.DoStrikeSoundEvent(proj, mHwachaShootSound);
			yield return new WaitForSeconds(0.05f);
		}
		// The 5 s wait begins after the last arrow, so with 10 arrows the self-damage comes about
		// 0.5 + 5 seconds after firing starts.
		yield return new WaitForSeconds(5);
		this.enabled = false;
		handler.TakeDamage(1000, Vector3.zero, "self", this.transform.position);
	}
}
