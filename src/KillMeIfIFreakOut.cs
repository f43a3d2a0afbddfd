using UnityEngine;

public class KillMeIfIFreakOut : MonoBehaviour {

	public Transform joint1;
	public Transform joint2;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Destroys this object once the two joints drift over 5 units apart.
		if (Vector3.Distance(joint1.position, joint2.position) > 5)
		{
			Destroy(this.gameObject);
		}
	}
}
