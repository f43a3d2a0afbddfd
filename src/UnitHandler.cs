/*
 * Each frame every living unit scans all units for the nearest living one of another nonzero team,
 * measured between bodies. It exposes that unit's body as target and whether it is within
 * attackRange as attacking, and PhysicsAnimation reads both to walk or stand. Health starts from
 * UnitUIInfo and falls through TakeDamage, which also reports to the fight tracker and the
 * warmachine sound. Reaching zero sets dead, which stops the scan, further damage and movement,
 * and makes other units and StartManager stop counting this one.
 */
using UnityEngine;

/// <summary>
/// A unit's team, health and target. Each frame it picks the nearest living enemy and attacks
/// once that enemy is within attackRange; at zero health it dies.
/// </summary>
public class UnitHandler : MonoBehaviour
{
    public enum UnitType
    {
        normal,
        armored
    }

    public int team;
    public Transform target;
    public bool attacking;
    public float attackRange = 2;
    public bool dead;
    public Transform ownBox;
    public Renderer rend;
    public PhysicsAnimation anim;
    public UnitType unitType;

    private float mHealth;
    private WarmachineSoundhandler mWarmachineSound;

    public bool Alive
    {
        get { return !dead; }
    }

    public Vector3 Position
    {
        get { return Body.position; }
    }

    // The torso when the unit has a PhysicsAnimation with one, else the unit itself.
    private Transform Body
    {
        get
        {
            if (anim != null && anim.torso != null)
            {
                return anim.torso.transform;
            }
            return transform;
        }
    }

    void Awake()
    {
        anim = GetComponent<PhysicsAnimation>();
        mWarmachineSound = GetComponent<WarmachineSoundhandler>();
        if (rend == null)
        {
            rend = GetComponentInChildren<Renderer>();
        }
        if (ownBox == null)
        {
            // Without an assigned box the body stands in for it.
            ownBox = Body;
        }
        // Awake needs a UnitUIInfo on the same object; its health is copied once here.
        mHealth = GetComponent<UnitUIInfo>().health;
    }

    void Update()
    {
        if (dead)
        {
            return;
        }

        UnitHandler nearest = null;
        float nearestDistance = Mathf.Infinity;
        foreach (UnitHandler unit in FindObjectsOfType<UnitHandler>())
        {
            // Team 0 belongs to no side and is never a target.
            if (unit.team == team || unit.team == 0 || !unit.Alive)
            {
                continue;
            }
            float distance = Vector3.Distance(Position, unit.Position);
            if (distance < nearestDistance)
            {
                nearestDistance = distance;
                nearest = unit;
            }
        }

        target = nearest != null ? nearest.Body : null;
        // The test is strict: with attackRange 2 an enemy body 1.5 away sets attacking, one
        // exactly 2 away does not.
        attacking = target != null && Vector3.Distance(Position, target.position) < attackRange;
    }

    public void TakeDamage(float damage, Vector3 direction, string damageType, Vector3 point)
    {
        if (dead)
        {
            return;
        }

        // With 10 health, three hits of 4 leave 6, then 2, then -2, and the third hit kills; hits
        // after that stop at the dead check.
        mHealth -= damage;
        Debug.Log(name + " of team " + team + " took " + damage + " " + damageType + " damage");

        if (FightEventsTracker.Instance != null)
        {
            FightEventsTracker.Instance.RegisterDamage(new DamageEvent(damageType, damage, point));
        }

        if (mWarmachineSound != null && WeaponSoundHandler.Instance != null)
        {
            WeaponSoundHandler.Instance.DoWarmachineHit(gameObject, damage);
        }

        if (mHealth <= 0)
        {
            Die();
        }
    }

    private void Die()
    {
        // Alive reads this flag, so other units skip this one on their next scan.
        dead = true;
        attacking = false;
        target = null;
        foreach (Eye eye in GetComponentsInChildren<Eye>())
        {
            eye.Die();
        }
        Debug.Log(name + " of team " + team + " died");
    }

    /// <summary>
    /// Sets the team, its neon material when asked, and the team colours of the beams below.
    /// </summary>
    public void SetColors(int newTeam, bool setMaterial)
    {
        team = newTeam;

        if (setMaterial)
        {
            GameObject materialHandler = GameObject.FindGameObjectWithTag("MaterialHandler");
            if (materialHandler != null)
            {
                MaterialHandler materials = materialHandler.GetComponent<MaterialHandler>();
                // Team 1 gets the red neon, any other team the blue.
                rend.sharedMaterial = team == 1 ? materials.RedNeon : materials.BlueNeon;
            }
        }

        // The true argument includes switchers on inactive children.
        foreach (BeamerColorSwitcher switcher in GetComponentsInChildren<BeamerColorSwitcher>(true))
        {
            switcher.SetTeam(team);
        }
    }
}
