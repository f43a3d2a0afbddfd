/*
 * On start, hands the inspector-set value and time to screenShake.AddShake once.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddShake : MonoBehaviour
{
    public float value;
    public float time;
    // Use this for initialization
    void Start()
    {
        screenShake.AddShake(value, time);
    }

    
}
