using UnityEngine;

/// <summary>
/// Moves a unit's body: checks the ground under the torso, counts the stun down and walks the torso
/// toward the target at the unit's speed. It stands still while attacking and leaves the body to
/// the physics while stunned or in the air.
/// </summary>
public class PhysicsAnimation : MonoBehaviour
{
    public Rigidbody torso;
    public Rigidbody leftArm;
    public Rigidbody rightArm;
    public Rigidbody climbRig;
    public Transform forward;

    public bool grounded;
    public float stunTime;

    public LayerMask groundMask;
    public float groundCheckLength = 2;

    private UnitHandler mHandler;
    private UnitUIInfo mInfo;

    void Awake()
    {
        mHandler = GetComponent<UnitHandler>();
        mInfo = GetComponent<UnitUIInfo>();
    }

    void FixedUpdate()
    {
        if (mHandler.dead)
        {
            return;
        }

        RaycastHit hit;
        grounded = Physics.Raycast(new Ray(torso.position, Vector3.down), out hit, groundCheckLength, groundMask);

        stunTime -= Time.deltaTime;

        if (!grounded || stunTime > 0 || mHandler.target == null)
        {
            return;
        }

        Vector3 dir = mHandler.target.position - torso.position;
        dir.y = 0;
        dir = dir.normalized;

        if (mHandler.attacking)
        {
            torso.velocity = new Vector3(0, torso.velocity.y, 0);
        }
        else
        {
            torso.velocity = new Vector3(dir.x * mInfo.speed, torso.velocity.y, dir.z * mInfo.speed);
        }

        forward.rotation = Quaternion.LookRotation(dir);
    }
}
