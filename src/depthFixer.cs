/*
 * Each frame, sphere-casts 200 units forward and eases the target transform toward the hit point.
 * If none is assigned, it creates a target object.
 */
using UnityEngine;

public class depthFixer : MonoBehaviour
{

    public Transform target;

    void Start()
    {
        if (target == null)
            target = new GameObject().transform;
        target.name = "depthFixerTarget";
    }

    void Update()
    {
        RaycastHit hit;
        if (Physics.SphereCast(transform.position, 2, transform.forward, out hit, 200))
        {
            // The lerp factor of Time.deltaTime × 5 moves about 8% of the remaining distance per
            // frame at 60 fps.
            target.position = Vector3.Lerp(target.position, hit.point, Time.deltaTime * 5);
        }
    }
}
