/*
 * Each frame, picks one of four preset local positions for this object based on the main camera's
 * aspect ratio. When ortographic is set, it also uses the chosen preset's z value as the
 * orthographic size.
 */
using UnityEngine;

public class CheckAspect : MonoBehaviour
{
    public Vector3 StandardPos;
    public Vector3 otherPos;
    public Vector3 thirdPos;
    public Vector3 fourthPos;
    public bool ortographic;
    Camera cam;
    // Use this for initialization
    void Start () {
        cam= GetComponent<Camera>();
    }
	
    // Update is called once per frame
    void Update ()
    {
        if (Camera.main == null) {
            return;
        }

        // Checked in ascending order: below 1.5 uses otherPos, below 1.65 thirdPos, below 1.7
        // fourthPos, anything wider StandardPos; a 16:9 screen (about 1.78) gets StandardPos.
        if (Camera.main.aspect < 1.5f) {
            if (ortographic) {
                cam.orthographicSize = otherPos.z;
            }
            transform.localPosition = otherPos;
        }
        else if (Camera.main.aspect < 1.65f) {
            if (ortographic) {
                cam.orthographicSize = thirdPos.z;
            }
            transform.localPosition = thirdPos;
        }
        else if (Camera.main.aspect < 1.7f) {
            if (ortographic) {
                cam.orthographicSize = fourthPos.z;
            }
            transform.localPosition = fourthPos;
        }
        else {
            if (ortographic) {
                cam.orthographicSize = StandardPos.z;
            }
            transform.localPosition = StandardPos;
        }
	}
}
