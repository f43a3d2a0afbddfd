using UnityEngine;

public class DisclaimerKeyboardCloser : MonoBehaviour
{
    //Closes disclaimer on enter. This script should be on the disclaimer.

    void Start ()
	{
	    
	}

	void Update ()
	{
	    // Fires on release of Enter. Needs EnableAnim and DissableMe on this object.
	    if (Input.GetKeyUp(KeyCode.Return))
	    {
            GetComponent<EnableAnim>().DoIt();
            GetComponent<DissableMe>().DoIt();
	    }
	}
}
