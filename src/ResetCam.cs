using UnityEngine;

public class ResetCam : MonoBehaviour
{
    // Use this for initialization
    void Start () {
	
	} 
	
    void OnEnable () {
        // Needs a MouseLook on the same object. The view is reset every time this object is
        // enabled.
        GetComponent<MouseLook>().reset();
	}
}
