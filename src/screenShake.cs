using UnityEngine;

/// <summary>
/// Shakes the camera it sits on around its rest position while shake time remains.
/// </summary>
public class screenShake : MonoBehaviour
{
    private float mShakeValue;
    private float mShakeTime;
    private Vector3 mRestPosition;

    /// <summary>
    /// Adds shake to the main camera, giving it a screenShake when it has none. Shakes add up in
    /// strength and last as long as the longest one.
    /// </summary>
    public static void AddShake(float value, float time)
    {
        Camera cam = Camera.main;
        screenShake shake = cam.GetComponent<screenShake>();
        if (shake == null)
        {
            shake = cam.gameObject.AddComponent<screenShake>();
        }

        if (shake.mShakeTime <= 0)
        {
            shake.mRestPosition = shake.transform.localPosition;
        }
        shake.mShakeValue += value;
        shake.mShakeTime = Mathf.Max(shake.mShakeTime, time);
    }

    void Update()
    {
        if (mShakeTime <= 0)
        {
            return;
        }

        mShakeTime -= Time.deltaTime;
        if (mShakeTime > 0)
        {
            transform.localPosition = mRestPosition + Random.insideUnitSphere * mShakeValue;
        }
        else
        {
            transform.localPosition = mRestPosition;
            mShakeValue = 0;
        }
    }
}
