using UnityEngine;

/// <summary>
/// Used on unit boxes to tag them for removal.
/// </summary>
public class UnitBoxTAG : MonoBehaviour 
{

}
