using UnityEngine;

/// <summary>
/// Marks where the red side's network units spawn.
/// </summary>
public class RedSpawnTAG : MonoBehaviour 
{

}
