/*
 * In Awake, caches the transform of the first FirstPersonCameraTAG on this object or its children,
 * exposed read-only as CachedTarget.
 */
using UnityEngine;

public class FirstPersonCameraTarget : MonoBehaviour
{
    Transform mCachedTarget;
    public Transform CachedTarget
    {
        get { return mCachedTarget; }
    }

	// Use this for initialization
	void Awake () {
        mCachedTarget = GetComponentInChildren<FirstPersonCameraTAG>().transform;
	}
}
