/*
 * DoIt deactivates the grandparent object, hiding it together with this one.
 */
using UnityEngine;

public class DissableMe : MonoBehaviour
{
    public void DoIt()
    {
        transform.parent.parent.gameObject.SetActive(false);
    }
}
