using UnityEngine;
using UnityStandardAssets.CinematicEffects;

// Class controlling all effects attached to the mainCamera prefab. This controls the FOV, AmbientOcclusion, Bloom, DepthOfField and the AntiAliasing effects.
public class CameraSettings : MonoBehaviour
{
    // Set the values of the effects and FOV from the options singleton.
    void Start ()
    {
        Options opt = Options.Instance;

        Camera cam = this.GetComponent<Camera>();


        cam.fieldOfView = opt.Fov;

        // Each GetComponent must find its effect on this object, or this line throws and stops the
        // settings that follow it.
        this.GetComponent<AmbientOcclusion>().enabled = opt.SSAO;

        this.GetComponent<Bloom>().enabled = opt.Bloom;

        this.GetComponent<DepthOfField>().enabled = opt.DepthOfField;

        this.GetComponent<AntiAliasing >().enabled = opt.AntiAliasing;
    }

    void OnEnable() {

    }
    
    void Update() {

    }
}
