using UnityEngine;

/// <summary>
/// Marks the sandbox clear button of the red team.
/// </summary>
public class ClearButtonRed : MonoBehaviour 
{

}
