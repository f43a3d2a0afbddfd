/*
 * Switches a builder camera between an overview mode and a free-flying mode. Writing
 * P_BuildCamState runs a switch routine only when the value actually changes. F cycles the modes
 * at any time, and Escape also leaves free mode. Each switch halts Lerper motion, shows one canvas
 * and hides the other, and saves the pose of the mode being left. It then enables either
 * CameraBuildingMovement alone or the PlaybackViewCam, MouseLookCustom and RemoveMouse set.
 */
using System;
using UnityEngine;

public class ArmyBuilderCameraHandler : MonoBehaviour
{
    public enum BuildCamState
    {
        OVERVIEW = 0,
        FREE = 1
    };

    PlaybackViewCam mPlaybackViewCam;
    MouseLookCustom mMouseLookCustom;
    RemoveMouse mRemoveMouse;
    CameraBuildingMovement mCameraBuildingMovement;

    BuildCamState mBuildCamState;
    public BuildCamState P_BuildCamState
    {
        get
        {
            return mBuildCamState;
        }
        private set
        {
            if (value != mBuildCamState)
            {
                mBuildCamState = value;

                switch (mBuildCamState)
                {
                    case BuildCamState.OVERVIEW:
                        SwitchToOverview();
                        break;
                    case BuildCamState.FREE:
                        SwitchToFree();
                        break;
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }
        }
    }

    void NextState()
    {
        // Adds one and wraps by the enum's member count, so with two modes OVERVIEW goes to FREE
        // and FREE goes back to OVERVIEW.
        P_BuildCamState = (BuildCamState)(((int)mBuildCamState + 1) % System.Enum.GetNames(typeof(BuildCamState)).Length);
    }

    void Awake()
    {
        // The starting position matches the initial mLastOverviewPos, and the free-mode canvas is
        // found by name and hidden before any switch runs.
        transform.position = new Vector3(0, 20, -20);
        if (mFreeCanvas == null)
            mFreeCanvas = GameObject.Find("CanvasFree");
        mFreeCanvas.SetActive(false);
    }

    void OnEnable()
    {
        // The field starts as OVERVIEW, so on first enable this is no change and no switch runs
        // before Start has fetched the components; a later re-enable while in FREE switches back.
        P_BuildCamState = BuildCamState.OVERVIEW;
    }

    Vector3 mLastFreePos;
    Quaternion mLastFreeRot;

    Vector3 mLastOverviewPos = new Vector3(0, 20, -20);
    Quaternion mLastOverviewRot;

    bool mCameraBeingRotated = false;
    bool mCameraBeingMoved = false;

    GameObject mUICanvas;
    GameObject mFreeCanvas;

    void SwitchToOverview()
    {
        Lerper lerper = GetComponent<Lerper>();
        lerper.FinishRotation();
        lerper.QuitTranslation();

        if (mUICanvas == null)
            mUICanvas = GameObject.Find("BuilderCanvas");
        if (mFreeCanvas == null)
            mFreeCanvas = GameObject.Find("CanvasFree");

        mUICanvas.SetActive(true);
        mFreeCanvas.SetActive(false);

        mLastFreePos = transform.position;
        mLastFreeRot = transform.rotation;

        mPlaybackViewCam.enabled = false;
        mMouseLookCustom.enabled = false;
        mRemoveMouse.enabled = false;
        mCameraBuildingMovement.enabled = true;

        // Only the rotation is eased back to the saved overview pose; the position stays where
        // free mode left it.
        lerper.GoToRot(mLastOverviewRot, 4.0f);
    }

    void SwitchToFree()
    {
        Lerper lerper = GetComponent<Lerper>();
        lerper.FinishRotation();
        lerper.QuitTranslation();

        UnityEngine.Object.FindObjectOfType<Builder>().RemoveBrush();

        if (mUICanvas == null)
            mUICanvas = GameObject.Find("BuilderCanvas");
        if (mFreeCanvas == null)
            mFreeCanvas = GameObject.Find("CanvasFree");

        mFreeCanvas.SetActive(true);
        mUICanvas.SetActive(false);

        mLastOverviewPos = transform.position;
        mLastOverviewRot = transform.rotation;

        // Carries the current movement velocity into the free-mode camera before it takes over.
        mPlaybackViewCam.P_Velocity = mCameraBuildingMovement.P_Velocity;
        mPlaybackViewCam.enabled = true;
        mMouseLookCustom.enabled = true;
        mRemoveMouse.enabled = true;
        mCameraBuildingMovement.enabled = false;
    }

    void Start()
    {
        mPlaybackViewCam = GetComponent<PlaybackViewCam>();
        mMouseLookCustom = GetComponent<MouseLookCustom>();
        mCameraBuildingMovement = GetComponent<CameraBuildingMovement>();
        mRemoveMouse = GetComponent<RemoveMouse>();
    }

    void Update()
    {
        if (mBuildCamState == BuildCamState.FREE)
        {
            // In FREE, pressing Escape and F in the same frame advances twice and ends back in
            // FREE.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                NextState();
            }
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            NextState();
        }
    } 
}
