using UnityEngine;

/// <summary>
/// Free-fly camera: W/S and D/A accelerate it along its own forward and right, drag slows it.
/// Runs in unscaled time so slow motion does not slow the camera.
/// </summary>
public class PlaybackViewCam : MonoBehaviour
{
    [SerializeField]
    private float mAcceleration = 40f;
    [SerializeField]
    private float mDrag = 4f;

    Vector3 mVelocity = Vector3.zero;

    public Vector3 P_Velocity
    {
        get { return mVelocity; }
        set { mVelocity = value; }
    }

    void Update()
    {
        float dt = Time.unscaledDeltaTime;

        Vector3 input = Vector3.zero;
        if (Input.GetKey(KeyCode.W)) input += transform.forward;
        if (Input.GetKey(KeyCode.S)) input -= transform.forward;
        if (Input.GetKey(KeyCode.D)) input += transform.right;
        if (Input.GetKey(KeyCode.A)) input -= transform.right;

        mVelocity += input * mAcceleration * dt;
        mVelocity *= Mathf.Clamp01(1 - mDrag * dt);

        transform.position += mVelocity * dt;
    }
}
