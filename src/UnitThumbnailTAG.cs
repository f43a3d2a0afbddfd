using UnityEngine;

/// <summary>
/// Marks the thumbnail image of a unit button cell.
/// </summary>
public class UnitThumbnailTAG : MonoBehaviour 
{

}
