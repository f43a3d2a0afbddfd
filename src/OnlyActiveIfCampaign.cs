using UnityEngine;

/// <summary>
/// Marks placement objects that PlacementMenu shows in campaign only.
/// </summary>
public class OnlyActiveIfCampaign : MonoBehaviour 
{

}
