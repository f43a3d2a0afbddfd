/*
 * Lets the player pick a unit to follow in first person by right-clicking while the game is
 * playing. A ray from the screen center looks for a FirstPersonCameraTarget above the hit
 * collider. Its cached transform is recorded and handed to the sibling FollowUnit, while a miss or
 * a hit without one detaches the current target.
 */
using UnityEngine;

public class FirstPersonCameraHandler : MonoBehaviour
{
    [SerializeField]
    private LayerMask mDefaultMask;

    private Camera mGameCamera;

    private FollowUnit mFollowUnitRef;

    private Transform mCurrentTargetAssigned;

    /// <summary>
    /// Euler angles of the target, captured when it was picked and not updated afterwards.
    /// </summary>
    private Vector3 mInitialRotation;


    public bool HasTargetAssigned
    {
        get { return mCurrentTargetAssigned != null; }
    }

    public Transform CurrentTargetAssigned
    {
        get { return mCurrentTargetAssigned; }
    }

    public Vector3 InitialRotation
    {
        get { return mInitialRotation; }
    }


    private void Awake()
    {
        mGameCamera = GetComponentInChildren<Camera>();

        mFollowUnitRef = GetComponent<FollowUnit>();
    }
       
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (!StartManager.Instance.Playing)
	    {
	        return;
	    }

        SearchForFirstPersonTarget();
	}

    private void SearchForFirstPersonTarget()
    {
        if (Input.GetMouseButtonDown(1))
        {
            // Integer center of the screen, so the pick follows the middle of the view rather than
            // the mouse. For example, 1920 by 1080 gives (960, 540).
            int x = Screen.width / 2;
            int y = Screen.height / 2;

            Vector3 centerScreen = new Vector3(x, y, 0);

            Ray ray = mGameCamera.ScreenPointToRay(centerScreen);

            Debug.DrawRay(ray.origin, ray.direction, Color.red, 2f);

            RaycastHit hit;

            // Trigger colliders are skipped. On a miss within 500 units the hit stays default with
            // a null collider, which sends the code to the detach branch.
            Physics.Raycast(ray, out hit, 500f, mDefaultMask, QueryTriggerInteraction.Ignore);

            Collider col = hit.collider;

            if (col)
            {
                FirstPersonCameraTarget holder = col.GetComponentInParent<FirstPersonCameraTarget>();

                if (holder != null)
                {
                    mCurrentTargetAssigned = holder.CachedTarget;

                    if (mCurrentTargetAssigned != null)
                    {
                        mInitialRotation = mCurrentTargetAssigned.rotation.eulerAngles;
                    }

                    mFollowUnitRef.AssignNewTarget(mCurrentTargetAssigned);
                }
                else
                {
                    DeattachCurrentTarget();
                }


            }
            else //Deattach current unit
            {
                DeattachCurrentTarget();
            }
        }
    }

    private void DeattachCurrentTarget()
    {
        mCurrentTargetAssigned = null;

        if (mFollowUnitRef != null)
        {
            mFollowUnitRef.Deattachtarget();
        }
    }
}
