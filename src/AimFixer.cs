using UnityEngine;

/// <summary>
/// Snaps the first child to look at the unit's target, but only while the target lies inside the
/// aim cone.
/// </summary>
public class AimFixer : MonoBehaviour
{
    UnitHandler handler;
    public float aimFix = 15;
    // Use this for initialization
    void Start()
    {

        handler = transform.root.GetComponent<UnitHandler>();

    }

    // Update is called once per frame
    void Update()
    {
        // The root UnitHandler may have no target, and then the child keeps its current rotation.
        if (handler.target)

            if (Vector3.Angle(transform.forward, handler.target.position - transform.position) < aimFix)
            {

                // An instant snap; AimHelp eases toward the target instead.
                transform.GetChild(0).LookAt(handler.target);
            }




    }
}
