/*
 * On start, detaches every active UnitHandler below this object to the scene root, keeping each
 * one's world position.
 */
using UnityEngine;

public class YouAreAllFreeNow : MonoBehaviour {

    void Start()
    {
        UnitHandler[] children = GetComponentsInChildren<UnitHandler>();
        foreach (var child in children)
        {
            child.transform.SetParent(null, true);
        }
    }
}
