/*
 * Switches the camera between building and playing by polling StartManager.Instance.Playing each
 * frame. Activate enables one serialized script list, disables the other and turns off
 * ArmyBuilderCameraHandler. Reset does the opposite and eases the camera back to its starting pose
 * through Lerper. OnEnable calls Reset before Start runs, so Reset captures the pose itself when
 * none is stored yet.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

    public class GameCameraHandler : MonoBehaviour
    {
        [SerializeField]
        private MonoBehaviour[] _scriptsToActivateWhenPlaying;
        [SerializeField]
        private MonoBehaviour[] _scriptsToDeactivateWhenPlaying;

        ArmyBuilderCameraHandler mArmyBuilderCameraHandler;
        private bool _isPlaying;
        private Vector3 _initPosition;
        private Quaternion _initRotation;

        Lerper mLerper;
        
        void Awake()
        {
            mArmyBuilderCameraHandler = GetComponent<ArmyBuilderCameraHandler>();

            mLerper = GetComponent<Lerper>();
        }

        void Start()
        {

            InitPos();
        }

        private void InitPos() {
            _initPosition = transform.position;
            _initRotation = transform.rotation;
        }

        void Update()
        {
            bool isPlaying = StartManager.Instance.Playing;

            // Only changes are handled: on frames where the play state matches _isPlaying nothing
            // happens, so scripts toggled elsewhere stay as they are until the next switch.
            if (_isPlaying != isPlaying) {
                if(isPlaying)
                {
                    Activate();
                }
                else
                {
                    Reset();
                }
                
            }
        }

        void OnEnable() {
            Reset();
        }
        
        void Activate()
        {
            _isPlaying = true;

            for (int i = 0; i < _scriptsToActivateWhenPlaying.Length; i++)
            {
                MonoBehaviour behaviour = _scriptsToActivateWhenPlaying[i];
                behaviour.enabled= true;
            }

            for (int i = 0; i < _scriptsToDeactivateWhenPlaying.Length; i++)
            {
                MonoBehaviour behaviour = _scriptsToDeactivateWhenPlaying[i];
                behaviour.enabled= false;
            }

            if (mArmyBuilderCameraHandler.enabled) {
                mArmyBuilderCameraHandler.enabled= false;
            }

        }
        
        void Reset()
        {
            _isPlaying = false;

            for (int i = 0; i < _scriptsToActivateWhenPlaying.Length; i++)
            {
                MonoBehaviour behaviour = _scriptsToActivateWhenPlaying[i];
                behaviour.enabled= false;
            }

            for (int i = 0; i < _scriptsToDeactivateWhenPlaying.Length; i++)
            {
                MonoBehaviour behaviour = _scriptsToDeactivateWhenPlaying[i];
                behaviour.enabled= true;
            }

            // Vector3.zero marks an unset pose: on the first OnEnable, before Start, the current
            // pose is captured here. A real start pose at the world origin is also recaptured on
            // every Reset.
            if (_initPosition == Vector3.zero) {
                InitPos();
            }
            
            mLerper.GoToPosNRot(_initPosition, _initRotation, 7, 7);


            if (mArmyBuilderCameraHandler == null) {
                mArmyBuilderCameraHandler= GetComponent<ArmyBuilderCameraHandler>();
            }

            if (!mArmyBuilderCameraHandler.enabled) {
                mArmyBuilderCameraHandler.enabled= true;
            }
        }

    }
