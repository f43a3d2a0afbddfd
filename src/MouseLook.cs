using UnityEngine;

/// <summary>
/// Turns the transform by the mouse with the sensitivity and inversion from Options: yaw around
/// world up, pitch around its own right.
/// </summary>
public class MouseLook : MonoBehaviour
{
    [SerializeField]
    private float mSpeed = 2f;

    Quaternion mStartRotation;

    /// <summary>
    /// Recorded in Awake, as ResetCam can call reset from OnEnable before this component's Start.
    /// </summary>
    void Awake()
    {
        mStartRotation = transform.localRotation;
    }

    void Update()
    {
        Options options = Options.Instance;
        float yaw = Input.GetAxisRaw("Mouse X") * options.Sensitivity * mSpeed;
        // Moving the mouse up looks up, which is a negative turn around the right axis.
        float pitch = -Input.GetAxisRaw("Mouse Y") * options.Sensitivity * mSpeed;

        if (options.InvertedX)
            yaw = -yaw;
        if (options.InvertedY)
            pitch = -pitch;

        transform.Rotate(Vector3.up, yaw, Space.World);
        transform.Rotate(Vector3.right, pitch, Space.Self);
    }

    public void reset()
    {
        transform.localRotation = mStartRotation;
    }
}
