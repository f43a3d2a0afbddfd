using UnityEngine;

public class InterpolateFixer : MonoBehaviour {

	Rigidbody rig;
	// Use this for initialization
	void Start () {
		rig = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
		// Turns interpolation on in slow motion below half speed so bodies move smoothly between
		// physics steps.
		if (Time.timeScale < .5f && rig.interpolation == RigidbodyInterpolation.None)
		{
			rig.interpolation = RigidbodyInterpolation.Interpolate;
		}
		else if (Time.timeScale >= .5f && rig.interpolation == RigidbodyInterpolation.Interpolate)
		{
			rig.interpolation = RigidbodyInterpolation.None;
		}
	}
}
