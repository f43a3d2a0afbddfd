using UnityEngine;

/// <summary>
/// Links a collider part to its unit and holds a multiplier that defaults to 1.
/// </summary>
public class Bodypart : MonoBehaviour {
    public UnitHandler handler;
    public float multiplier = 1;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
