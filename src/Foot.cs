using UnityEngine;

/// <summary>
/// This component has no behavior.
/// </summary>
public class Foot : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
