using UnityEngine;

/// <summary>
/// No logic of its own; Start and Update are empty.
/// </summary>
public class RemoveOnMapChange : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        
    }
    
    // Update is called once per frame
    void Update () {
        
    }
}
