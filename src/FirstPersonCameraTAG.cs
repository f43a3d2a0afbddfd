using UnityEngine;

/// <summary>
/// Marker component with no behaviour, used only so GetComponentInChildren can find it.
/// </summary>
public class FirstPersonCameraTAG : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
