using UnityEngine;

/// <summary>
/// Marks the text that holds a level button's 1-based number.
/// </summary>
public class MapNumber : MonoBehaviour 
{

}
