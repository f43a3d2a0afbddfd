using UnityEngine;

/// <summary>
/// Marks the sandbox clear button of the blue team.
/// </summary>
public class ClearButtonBlue : MonoBehaviour 
{

}
