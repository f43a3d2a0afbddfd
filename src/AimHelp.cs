/*
 * Each frame, if the root UnitHandler's target lies within aimFix degrees of this object's forward
 * axis, eases the first child's rotation toward that target.
 */
using UnityEngine;

public class AimHelp : MonoBehaviour
{
    UnitHandler handler;
    public float aimFix = 15;
    public float speed = 5;
    // Use this for initialization
    void Start()
    {

        handler = transform.root.GetComponent<UnitHandler>();

    }

    // Update is called once per frame
    void Update()
    {
        if (handler.target)

            if (Vector3.Angle(transform.forward, handler.target.position - transform.position) < aimFix)
            {

                // At speed 5 and 60 fps, each frame closes about 8% of the remaining turn.
                transform.GetChild(0).rotation = Quaternion.Lerp(transform.GetChild(0).rotation, Quaternion.LookRotation(handler.target.position - transform.position), Time.deltaTime * speed);
            }

    }
}
