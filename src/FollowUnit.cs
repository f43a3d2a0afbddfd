/*
 * Keeps this object glued to a followed transform. Position is copied exactly each frame, rotation
 * is eased toward the target, and mouse input turns both together.
 */
using UnityEngine;

public class FollowUnit : MonoBehaviour
{
    private const int MAX_DEGREES = 60;

    private Transform target;

    // Use this for initialization
    void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () 
    {
	    if (target != null)
	    {
            transform.position = target.position;
            // A Lerp factor of deltaTime closes about 1.7% of the remaining angle per frame at 60
            // fps.
            transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, Time.deltaTime * 1f);
	    }
	}


    public void AssignNewTarget(Transform t)
    {
        if (t == null)
        {
            Debug.LogError("Tried to assigned NULL target, returning!");
            return;
        }

        // Follows the first child of the given transform rather than the transform itself;
        // GetChild(0) throws when it has no children.
        target = t.GetChild(0);

        Debug.Log("Assigned new target to follow! " + target.name);
    }

    public void Deattachtarget()
    {
        if (target != null)
        {
            Debug.Log("Deattaching current target: " + target.name);
        }

        target = null;
    }

    /// <summary>
    /// Requires a target. Each input unit turns both objects 0.5 degrees, so 10 units of x yaw them
    /// 5 degrees about world up.
    /// </summary>
    public void RecieveMouseInput(Vector3 newMouseRot)
    {
        float rotationSpeed = 0.5f;

        target.Rotate(Vector3.up, newMouseRot.x * rotationSpeed, Space.World);
        target.Rotate(Vector3.right, -newMouseRot.y * rotationSpeed, Space.Self);

        transform.Rotate(Vector3.up, newMouseRot.x * rotationSpeed, Space.World);
        transform.Rotate(Vector3.right, -newMouseRot.y * rotationSpeed, Space.Self);
    }
}
