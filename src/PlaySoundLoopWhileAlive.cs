/*
 * Plays an FMOD event attached to this object's transform while the component is enabled and its
 * parent unit lives. OnEnable creates and starts the instance. OnDisable, or Update once the
 * parent UnitHandler reports dead, stops it with fade-out and releases it. mIsActive keeps Update
 * from stopping it again.
 */
using UnityEngine;


using FMODUnity;
using FMOD.Studio;

public class PlaySoundLoopWhileAlive : MonoBehaviour {
    // Expect Fmod sound to be on
    [EventRef]
    [SerializeField]
    string soundLoopToPlay = null;
    EventInstance soundLoopEventInstance;
    
    UnitHandler handlerRef;

    bool mIsActive = true;

    void Awake()
    {
        handlerRef = GetComponentInParent<UnitHandler>();
        
    }

    void OnEnable()
    {
        mIsActive = true;
        if (soundLoopToPlay == null)
        {
            Debug.LogError("Soundtoplay is Null Expecting sound on: " + gameObject.name);
            return;
        }
        soundLoopEventInstance = RuntimeManager.CreateInstance(soundLoopToPlay);
        RuntimeManager.AttachInstanceToGameObject(soundLoopEventInstance, transform, new Rigidbody());

        soundLoopEventInstance.start();
        Debug.Log("STart playing loop: " + soundLoopToPlay);
    }

    // Update is called once per frame
    void Update()
    {
        if (handlerRef == null || !mIsActive)
            return;

        // Calls OnDisable directly, which clears mIsActive, so this runs once per enable.
        if(handlerRef.dead)
        { 
            OnDisable();
        }
    }
    
    void OnDisable()
    {
        mIsActive = false;
        if (soundLoopEventInstance == null)
            return;
        soundLoopEventInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        soundLoopEventInstance.release();
    }
}
