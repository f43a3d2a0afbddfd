using UnityEngine;

/// <summary>
/// Marks the unit colliders that damage triggers hit.
/// </summary>
public class PhysicsDamageChecker : MonoBehaviour
{

}
