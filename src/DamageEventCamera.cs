/*
 * Camera with three modes: Movable keeps PlaybackViewCam and MouseLook enabled, while Rotating and
 * Unmovable disable them, and in Rotating Update orbits mFocusPoint. Mode changes go through
 * P_CameraMode, which toggles those components, so Start must have cached them first. C returns to
 * Movable; V places the camera at mFocusPoint plus mDistance and starts orbiting.
 */
using UnityEngine;

public class DamageEventCamera : MonoBehaviour
{
    private const int SIZE_CAMERA_MODE= 3;
    
    public enum CameraMode
    {
        Movable= 0,
        Rotating,
        Unmovable,
    }

    PlaybackViewCam mPlaybackCamScript;
    MouseLook mMouseLook;

    CameraMode mCameraMode;

    [SerializeField]
    private Vector3 mFocusPoint= Vector3.zero;
    [SerializeField]
    private Vector3 mDistance= Vector3.zero;

    public CameraMode P_CameraMode
    {
        get { return mCameraMode; }

        set
        {
            mCameraMode= value;
            // Values at or past SIZE_CAMERA_MODE (3) wrap to Movable, so stepping Unmovable + 1
            // yields Movable.
            if (mCameraMode >= (CameraMode)SIZE_CAMERA_MODE) {
                mCameraMode = CameraMode.Movable;
            }

            switch (mCameraMode) {
                case CameraMode.Movable:
                    SetStatusOnMovement(true);
                    break;

                case CameraMode.Rotating:
                    SetStatusOnMovement(false);
                    break;

                case CameraMode.Unmovable:
                    SetStatusOnMovement(false);
                    break;

                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
    }

    private void SetStatusOnMovement(bool status) {
        mPlaybackCamScript.enabled= status;
        mMouseLook.enabled= status;
    }

    void Start () {
        mPlaybackCamScript = GetComponent<PlaybackViewCam>();
        mMouseLook= GetComponent<MouseLook>();
    }

    public void RotateAroundPoint(Vector3 position, Vector3 distance) {
        Debug.Log("SDF");
        mFocusPoint= position;
        // The offset is in world space, and LookAt aims the camera at the point before orbiting
        // begins.
        transform.position = position + distance;
        transform.LookAt(position);

        P_CameraMode = CameraMode.Rotating;
    }

    public void LerpToTransform(Transform otherTransform, float posLerp, float rotLerp) {
        LerpToPos(otherTransform.position, posLerp);

        LerpToRot(otherTransform.rotation, rotLerp);
    }

    public void LerpToPos(Vector3 position, float lerp) {
        // lerp is a fraction of the remaining gap, which Vector3.Lerp clamps to 0..1, not a speed;
        // calling every frame with 0.1 covers 10% of what is left each time, easing toward the
        // target.
        transform.position = Vector3.Lerp(transform.position, position, lerp);
    }

    public void LerpToRot(Quaternion rotation, float lerp) {
        transform.rotation = Quaternion.Lerp(transform.rotation, rotation, lerp);
    }

    void Update () {
	    if (Input.GetKeyDown(KeyCode.C)) {
	        P_CameraMode = CameraMode.Movable;
        }
	    if (Input.GetKeyDown(KeyCode.V)) {
	        RotateAroundPoint(mFocusPoint, mDistance);
        }

	    switch (P_CameraMode) {
	        case CameraMode.Movable:
	            
	            break;

            case CameraMode.Rotating:
                // Orbits at 30 degrees per second around the world up axis through mFocusPoint.
                transform.RotateAround(mFocusPoint, Vector3.up, 30f * Time.deltaTime);
                break;

	        default:
	        break;
	    }
	}
}
