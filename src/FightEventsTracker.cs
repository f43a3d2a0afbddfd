/*
 * Collects damage events reported through RegisterDamage and, every frame, turns the recent ones
 * into camera behaviour. Each Update walks the whole event list from newest to oldest. In that one
 * pass it computes the mean damage over the last mTimeToCheckDamage seconds and the mean position
 * over the last mTimeToCheckBattleCenter seconds. The mean position moves a marker, and the mean
 * damage picks one of two watch states. The default state sets normal time and sends the camera to
 * a fixed pose. The zoom state slows time to 0.6 and turns and moves the camera toward the battle
 * center.
 */
using UnityEngine;

public class FightEventsTracker : Singleton<FightEventsTracker>
{
    /// <summary>
    /// Scratch transform found by name in Start. BattleZoomIn copies the camera pose onto it and
    /// reads back its rotation after LookAt.
    /// </summary>
    private Transform mHaxUtilityTransform;

    [SerializeField]
    private Transform mBattleCenterMarker;

    //BattleCenter check
    private bool mBattleCenterCheckDone = false;

    [Header("BattleCenter")]
    [SerializeField]
    private float mTimeToCheckBattleCenter = 10f;

    private Vector3 mBattleCenter = Vector3.zero;

    private int mBattlePosLogged = 0;

    private string[] mValidBattleCenterTypes = { "physical", "poacherArrow", "arrow" };

    //========================================
    [Header("DamageChecks")]
    [SerializeField]
    private float mTimeToCheckDamage;

    /// <summary>
    /// Holds a running sum during the pass and the average per event once CheckDamageAmount
    /// finishes. It is compared against mZoomInDamageTriggerThreshold.
    /// </summary>
    private float mRecentDamage = 0;

    private bool mDamageCheckDone = false;

    private int mDamageAmountsLogged = 0;

    private string[] mValidDamageCheckTypes = { "physical"};
    //=============================

    [SerializeField]
    [Header("DefaultState")]
    private Transform mDefaultCameraPositon;

    [Header("ZoomInState")]
    [SerializeField]
    private float mZoomInDamageTriggerThreshold = 30f;

    [SerializeField]
    private float mZoomInMaxCloseness = 15f;

    //Ref
    private DamageEventCamera mDamageEventCamera;

    //=============================

    private EventWatchState mEventWatchState;

    /// <summary>
    /// Each event is stored both here, under its P_Name, and in mAllDamageEvents in arrival order.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DamageEvent>> mGroupedDamageEvents = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DamageEvent>>();

    private System.Collections.Generic.List<DamageEvent> mAllDamageEvents = new System.Collections.Generic.List<DamageEvent>();

    private void Start()
    {
        // GameObject.Find returns null when no object has that name, so a missing camHolder or
        // HaxUtilityTransform makes Start throw a NullReferenceException.
        mDamageEventCamera = GameObject.Find("camHolder").GetComponent<DamageEventCamera>();

        mHaxUtilityTransform = GameObject.Find("HaxUtilityTransform").transform;
    }

    private void MoveCameraToDefaultPos()
    {
        mDamageEventCamera.P_CameraMode = DamageEventCamera.CameraMode.Unmovable;
        mDamageEventCamera.LerpToTransform(mDefaultCameraPositon, Time.deltaTime, Time.deltaTime * 2);
    }

    //Called by external method
    public void RegisterDamage(DamageEvent damageEvent)
    {
        AddDamageEvent(damageEvent);
    }

    /// <summary>
    /// Creates the list for a name on its first event, so later events with the same P_Name share
    /// one list.
    /// </summary>
    private void AddDamageEvent(DamageEvent damageEvent)
    {
        string gameEventName = damageEvent.P_Name;


        if (!mGroupedDamageEvents.ContainsKey(gameEventName))
        {
            mGroupedDamageEvents[gameEventName] = new System.Collections.Generic.List<DamageEvent>();
        }

        mGroupedDamageEvents[damageEvent.P_Name].Add(damageEvent);

        mAllDamageEvents.Add(damageEvent);
    }

    private float FindLongestTime()
    {
        float[] timeTable = { mTimeToCheckDamage, mTimeToCheckBattleCenter };

        return Mathf.Max(timeTable);
    }

    private bool FindStringInArray(string[] array, string s)
    {
        for (int i = 0; i < array.Length; i++)
        {
            if (string.Compare(array[i], s) == 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Before any event is registered the loop does not run, so mRecentDamage stays 0, the center
    /// stays at the origin and the state stays Default.
    /// </summary>
    private void GatherFightData()
    {
        {
            for (int i = 0; i < mAllDamageEvents.Count; i++)
            {
                DamageEvent damageEvent = mAllDamageEvents[mAllDamageEvents.Count - 1 - i];

                // Newest first. Both checks share the same loop and index, so each one resets on
                // index 0 and then runs its own window.
                CheckBattleCenter(damageEvent, i, mAllDamageEvents.Count);

                CheckDamageAmount(damageEvent, i, mAllDamageEvents.Count);
            }
        }
    }

    /// <summary>
    /// Example with mTimeToCheckDamage 5 at Time.time 20 and events stamped 12, 16 and 18. Index 0
    /// (18) and index 1 (16) are added, index 2 (12) is stale, so mRecentDamage becomes their sum
    /// divided by 2.
    /// </summary>
    private void CheckDamageAmount(DamageEvent damageEvent, int i, int count)
    {
        //init
        if (i == 0)
        {
            mRecentDamage = 0f;
            mDamageCheckDone = false;
            mDamageAmountsLogged = 0;
        }


        // Once done, the remaining older events in this pass are ignored until the next frame's
        // index 0 resets the check.
        if (mDamageCheckDone)
        {
            return;
        }


        // The check stops on the first event older than the window, or after the last event, and
        // averages the events it added.
        bool stale = damageEvent.P_TimeStamp < Time.time - mTimeToCheckDamage;
        if (!stale)
        {
            //Damage check
            mRecentDamage += damageEvent.P_Amount;
            mDamageAmountsLogged++;
        }

        if (stale || i >= mAllDamageEvents.Count - 1)
        {
            mDamageCheckDone = true;


            if (mDamageAmountsLogged != 0) //Avoid hardzero
            {
                mRecentDamage /= mDamageAmountsLogged;
            }

            
            return;
        }
    }

    /// <summary>
    /// Same windowed pass as CheckDamageAmount, but it sums P_Position over
    /// mTimeToCheckBattleCenter seconds. Positions (0,0,0) and (4,0,2) inside the window give a
    /// center of (2,0,1).
    /// </summary>
    private void CheckBattleCenter(DamageEvent damageEvent, int i, int count)
    {
        //init
        if(i == 0)
        {
            mBattleCenter = Vector3.zero;
            mBattleCenterCheckDone = false;
            mBattlePosLogged = 0;
        }

        if (mBattleCenterCheckDone)
        {
            return;
        }

        bool stale = damageEvent.P_TimeStamp < Time.time - mTimeToCheckBattleCenter;
        if (!stale)
        {
            //BC check
            mBattleCenter += damageEvent.P_Position;
            mBattlePosLogged++;
        }

        if (stale || i >= mAllDamageEvents.Count - 1)
        {
            mBattleCenterCheckDone = true;
            
            if(mBattlePosLogged != 0) //Avoid hardzero
            {
                // The average position of the events added; with none the center stays at
                // Vector3.zero.
                mBattleCenter /= mBattlePosLogged;
            }

            return;
        }
    }

    private void CheckEventWatchState()
    {
        if (mRecentDamage > mZoomInDamageTriggerThreshold)
        {
            mEventWatchState = EventWatchState.BattleZoomIn;
        }
        else
        {
            mEventWatchState = EventWatchState.Default;
        }
    }

    /// <summary>
    /// Order matters: the pass fills mBattleCenter and mRecentDamage, the marker and the state read
    /// them, then UpdateByState acts on the state chosen this frame.
    /// </summary>
    private void Update()
    {
        GatherFightData();

        mBattleCenterMarker.transform.position = mBattleCenter;

        CheckEventWatchState();
        UpdateByState();
    }

    private void LerpCameraToPos(Vector3 pos, int lerp)
    {
        mDamageEventCamera.transform.position = Vector3.Lerp(mDamageEventCamera.transform.position, pos, lerp);
    }

    private void BattleZoomIn()
    {
        // Copying position and rotation first means LookAt yields the rotation the camera itself
        // would need to face the center.
        mHaxUtilityTransform.position = mDamageEventCamera.transform.position;
        mHaxUtilityTransform.rotation = mDamageEventCamera.transform.rotation;
        mHaxUtilityTransform.LookAt(mBattleCenter);


        mDamageEventCamera.LerpToRot(mHaxUtilityTransform.rotation, Time.deltaTime * 2);

        // Moves only while farther away than mZoomInMaxCloseness. At 20 units with a closeness of
        // 15 it keeps approaching; at 12 it only rotates.
        if (Vector3.Distance(mDamageEventCamera.transform.position, mBattleCenter) > mZoomInMaxCloseness)
        {
            mDamageEventCamera.LerpToPos(mBattleCenter, Time.deltaTime);

            Debug.Log("BattleZoomIn");
        }
    }

    private void UpdateByState()
    {
        switch (mEventWatchState)
        {
            case EventWatchState.Default:
                // Both states set Time.timeScale every frame, so leaving BattleZoomIn restores
                // normal speed on the next Update.
                Time.timeScale = 1f;
                MoveCameraToDefaultPos();
                break;
            case EventWatchState.BattleZoomIn:
                Time.timeScale = 0.6f;
                BattleZoomIn();
                break;

            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }

    private enum EventWatchState
    {
        Default,
        BattleZoomIn,
    }
}
