/*
 * Damage zone that hurts units touching its trigger. Update turns a cooldown counter into a
 * one-frame dmgNow pulse until lifeTime runs out. OnTriggerStay deals damage on those pulses when
 * stayDamage is set, and OnTriggerEnter deals damage on entry when enterDamage is set. In once
 * mode the first stay contact deals damage and the component removes itself on the next Update.
 * Units hit can be recolored with a team material.
 */
using UnityEngine;

public class TriggerDamage : MonoBehaviour
{
    public float dmg = 20;
    public float cd = 0.3f;
    public float lifeTime = 8;
    public bool stayDamage = true;
    /// <summary>
    /// Starts at 0, so the first Update already goes negative and opens a damage pulse.
    /// </summary>
    private float counter;

    public float attackForce;

    public bool enterDamage;

    public bool once;
    bool dmgNow;

    public Material team1Mat, team2Mat;

    bool onceDone;

    void Start()
    {
        if (once)
        {
            onceDone = false;
            return;
        }
    }

    void Update()
    {
        if (onceDone && once)
        {
            // Every collider reported in that physics step has already been hit, so once mode can
            // damage several units before this runs.
            DestroyImmediate(this);
            return;
        }

        // dmgNow is true for one frame per cd seconds. With cd 0.3, stay damage lands at most
        // about every 0.3 s. When lifeTime runs out, stay damage stops.
        dmgNow = false;
        lifeTime -= Time.deltaTime;
        if (lifeTime < 0)
        {
            return;
        }

        counter -= Time.deltaTime;

        if (counter < 0)
        {
            counter = cd;
            dmgNow = true;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (!once)
        {
            if (!stayDamage)
            {
                return;
            }
            if (!dmgNow)
            {
                return;
            }
        }
        else
        {
            // Once mode deals damage regardless of stayDamage, dmgNow and lifeTime.
            onceDone = true;
        }

        if (other.GetComponent<PhysicsDamageChecker>())
        {
            // Only colliders with a PhysicsDamageChecker count, and the UnitHandler is taken from
            // the hierarchy root.
            UnitHandler handler = other.transform.root.GetComponent<UnitHandler>();
            handler.TakeDamage(dmg, Vector3.up, "Fire", transform.position);
            if (attackForce > 0)
            {
                Rigidbody rgd = other.GetComponent<Rigidbody>();
                if (rgd)
                {
                    rgd.AddForce(transform.forward * attackForce, ForceMode.Impulse);
                }
            }

            if (team1Mat && handler.team == 1)
            {
                handler.rend.sharedMaterial = team1Mat;
            }
            if (team2Mat && handler.team == 2)
            {
                handler.rend.sharedMaterial = team2Mat;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (once)
        {
            return;
        }
        if (!enterDamage)
        {
            return;
        }

        if (other.GetComponent<PhysicsDamageChecker>())
        {
            UnitHandler handler = other.transform.root.GetComponent<UnitHandler>();
            handler.TakeDamage(dmg, Vector3.up, "Trigger", transform.position);

            if (team1Mat && handler.team == 1)
            {
                handler.rend.sharedMaterial = team1Mat;
            }
            if (team2Mat && handler.team == 2)
            {
                handler.rend.sharedMaterial = team2Mat;
            }
        }
    }
}
