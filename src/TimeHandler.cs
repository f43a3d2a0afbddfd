using UnityEngine;

public class TimeHandler : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	    // Outside the editor, time control only works while playing.
	    if (!StartManager.Instance.Playing && !Application.isEditor)
	    {
	        return;
	    }

	    // Holding the left mouse eases timeScale toward 0.3; releasing eases it back to 1.
	    if (Input.GetKey(KeyCode.Mouse0))
	    {
            // Unscaled time keeps the easing speed independent of the slowdown. At 60 fps about a
            // sixth of the gap closes each frame.
            Time.timeScale = Mathf.Lerp(Time.timeScale, 0.3f, Time.unscaledDeltaTime * 10);
	    }
	    else
	    {
            Time.timeScale = Mathf.Lerp(Time.timeScale, 1.0f, Time.unscaledDeltaTime * 10);
        }
	}
}
