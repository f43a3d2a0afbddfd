using UnityEngine;

/// <summary>
/// Hit sounds that the shooter hands to its projectiles.
/// </summary>
public class ProjectileBase : MonoBehaviour
{
    [FMODUnity.EventRef]
    public string hitSoundFromParent;

    [FMODUnity.EventRef]
    public string groundHitSoundFromParent;
}
