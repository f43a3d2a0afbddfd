/*
 * Physics-driven melee attack: each Attack call swings one of two weapon rigidbodies with an
 * impulse toward the current target, alternating between them, and can push the torso back or up.
 * Start reads the arms and their FixedJoints from PhysicsAnimation; if neither armed side yields a
 * joint, the unit counts as martial arts. While grounded, FixedUpdate lifts jointed weapons and
 * calls Dissarm once the cached joints are gone.
 */
using UnityEngine;

public class SwingAttack : AttackTypeBase
{
    private UnitHandler handler;

    [Header("Weapon")]
    public Rigidbody weapon1;
    public float weapon1Up = 0;
    public float swingUp1;
    public float backForce1;
    public float upForce1;
    private FixedJoint weapon1Joint;

    [Header("Weapon 2")]
    public Rigidbody weapon2;
    public float weapon2Up = 0;
    public float swingUp2;
    public float backForce2;
    public float upForce2;
    private FixedJoint weapon2Joint;

    [Header("Stats")]
    public float rangeRestriction = Mathf.Infinity;
    public float swingForce1 = 2000;
    public float swingForce2 = 2000;

    private Rigidbody torso, leftHand, rightHand;
    private PhysicsAnimation anim;

    public bool punch;
    private bool dissarmed;
    private bool martialArts;

    /// <summary>
    /// Starts true, so the first swing uses weapon2 when it exists.
    /// </summary>
    private bool right = true;

    void Start ()
    {
        handler = GetComponent<UnitHandler> ();
        anim = GetComponent<PhysicsAnimation> ();
        torso = anim.torso;
        leftHand = anim.leftArm;
        rightHand = anim.rightArm;

        if (weapon1)
        {
            weapon1Joint = anim.rightArm.GetComponent<FixedJoint>();
        }
        if (weapon2)
        {
            weapon2Joint = anim.leftArm.GetComponent<FixedJoint>();
        }

        if (weapon1Joint == null && weapon2Joint == null)
        {
            martialArts = true;
        }

        // Runs after the joint lookup, so punch mode does not change martialArts; the right hand
        // becomes weapon1.
        if (punch)
        {
            weapon1 = rightHand;
            weapon2 = leftHand;
        }
    }

    private void FixedUpdate()
    {
        if (!anim.grounded)
        {
            return;
        }

        //We lift the weapon a bit
        if (weapon1 != null && weapon1Up > 0 && weapon1Joint != null)
        {
            weapon1.AddForce(Vector3.up * weapon1Up, ForceMode.Acceleration);
        }
        if (weapon2 != null && weapon2Up > 0 && weapon2Joint != null)
        {
            weapon2.AddForce(Vector3.up * weapon2Up, ForceMode.Acceleration);
        }
        // Unity's null comparison is true for destroyed joints, so losing both joints triggers
        // Dissarm; the dissarmed flag stops it repeating.
        if (weapon1 != null && weapon1Joint == null && weapon2Joint == null && !dissarmed && !punch && !martialArts)
        {
            Dissarm();
        }
    }

    /// <summary>
    /// Switches to bare hands: forces reset to 2000, torso recoil is removed and attack range drops
    /// to 2.
    /// </summary>
    public void Dissarm()
    {
        anim.climbRig = torso;
        punch = true;
        weapon1 = leftHand;
        weapon2 = rightHand;
        handler.attackRange = 2;        //Attack range in melee should reflect our actual melee range.....
        swingForce1 = 2000;
        swingForce2 = 2000;
        backForce1 = 0;
        backForce2 = 0;

        dissarmed = true;
    }

    public override void Attack()
    {
        if (rangeRestriction < Vector3.Distance(handler.ownBox.position, handler.target.position))
        {
            return;
        }

        if (weapon2 != null && right)
        {
            Swing(weapon2, swingForce2, swingUp2, backForce2, upForce2);
        }
        else
        {
            Swing(weapon1, swingForce1, swingUp1, backForce1, upForce1);
        }

        // Toggles even when weapon2 is null, in which case every call uses weapon1.
        right = !right;
    }

    private void Swing(Rigidbody weapon, float swingForce, float swingUp, float backForce, float upForce)
    {
        if (weapon != null)
        {
            // Scaled by 0.01: with swingForce 2000 and swingUp 0, the weapon gets an impulse of 20
            // toward the target.
            weapon.AddForce(
                (handler.target.position - weapon.transform.position).normalized * swingForce * 0.01f +
                Vector3.up * swingUp * 0.01f, ForceMode.Impulse);
        }

        if (backForce != 0)
        {
            // Uses the facing direction flattened to the horizontal plane, so recoil never pushes
            // vertically.
            torso.AddForce(new Vector3(anim.forward.forward.x, 0f, anim.forward.forward.z) * -backForce);
        }

        if (upForce != 0)
        {
            torso.AddForce(Vector3.up * upForce);
        }

        if (weapon != null && WeaponSoundHandler.Instance != null)
        {
            WeaponSoundHandler.Instance.DoStrikeSoundEvent (weapon.gameObject, weaponStrikeSound);
        }
    }

    public override void Attack2()
    {
    }

    public override void CloseAttack()
    {
    }
}
