using UnityEngine;

/// <summary>
/// Marks where the blue side's network units spawn.
/// </summary>
public class BlueSpawnTAG : MonoBehaviour 
{

}
