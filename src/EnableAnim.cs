using UnityEngine;

/// <summary>
/// Turns on an animator that waits switched off.
/// </summary>
public class EnableAnim : MonoBehaviour
{
    [SerializeField]
    Animator mAnimator;

    public void DoIt()
    {
        mAnimator.enabled = true;
    }
}
