using UnityEngine;

/// <summary>
/// Marks the particle system of an effect that BluntProjectile speeds up.
/// </summary>
public class ParticleSpeed : MonoBehaviour
{

}
