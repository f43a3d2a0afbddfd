using UnityEngine;
using FMODUnity;
using FMOD.Studio;

/// <summary>
/// Plays a war machine's move loop from where it moves, from its first move until it is disabled.
/// </summary>
public class WarmachineSoundhandler : MonoBehaviour
{
    [EventRef]
    [SerializeField]
    private string mMoveSound;

    private EventInstance mMoveInstance;

    public void DoMove(Transform mover)
    {
        if (mMoveInstance == null)
        {
            mMoveInstance = RuntimeManager.CreateInstance(mMoveSound);
            mMoveInstance.start();
        }
        mMoveInstance.set3DAttributes(mover.gameObject.To3DAttributes());
    }

    void OnDisable()
    {
        if (mMoveInstance == null)
        {
            return;
        }
        mMoveInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        mMoveInstance.release();
        mMoveInstance = null;
    }
}
