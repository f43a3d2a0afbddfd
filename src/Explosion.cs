/*
 * Applies an area blast to every rigidbody within range. Each is pushed either along this object's
 * forward at a random 50–100% of force, or by a radial explosion force. Colliders named Bip001
 * Head also damage their unit and set its stun time. The blast fires on Start unless auto is
 * false, in which case Explode must be called.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

    public float dmg;
    public float range;
    public float force;
    public float stun;

    public bool onlyFoward;

    public bool auto = true;

	// Use this for initialization
	void Start ()
	{
	    if(!auto)
            return;

        Explode();
	}

    public void Explode()
    {
        Collider[] cols = Physics.OverlapSphere(transform.position, range);

        foreach (var item in cols)
        {
            Rigidbody rig = item.GetComponent<Rigidbody>();
            if (rig)
            {

                if (onlyFoward)
                    rig.AddForce(transform.forward* force* Random.Range(0.5f, 1f), ForceMode.Acceleration);
                else
                    rig.AddExplosionForce(force, transform.position, range, 1f, ForceMode.Acceleration);

                // Damage and stun go only through the head collider, not once per body part in
                // range; armored units take 30%, e.g. dmg 100 becomes 30.
                if(item.transform.name=="Bip001 Head")
                {
                    UnitHandler handle = item.transform.root.GetComponent<UnitHandler>();
                    if (handle)
                    {
                        float damage = dmg;
                        if(handle.unitType== UnitHandler.UnitType.armored)
                        {
                            damage *= 0.3f;
                        }

                        handle.TakeDamage(damage, item.transform.position - transform.position, "explosive", transform.position);

                        if(handle.anim)
                            rig.transform.root.GetComponent<PhysicsAnimation>().stunTime = stun;
                    }
                }
                
            }
        }
    }
}
