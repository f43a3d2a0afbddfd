/*
 * Die hides both pupils and shows the two cross objects, turning the eyes into crosses.
 */
using UnityEngine;

public class Eye : MonoBehaviour {

    public GameObject pupil1;
    public GameObject pupil2;
    public GameObject cross1;
    public GameObject cross2;

    public void Die()
    {
        pupil1.SetActive(false);
        pupil2.SetActive(false);
        cross1.SetActive(true);
        cross2.SetActive(true);
    }
}
