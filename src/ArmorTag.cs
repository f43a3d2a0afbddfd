using UnityEngine;

/// <summary>
/// Holds no logic of its own; only its presence on an object carries meaning.
/// </summary>
public class ArmorTag : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
