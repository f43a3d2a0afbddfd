using UnityEngine;

/// <summary>
/// Base of the attack types that AttackHandler fires on its unit.
/// </summary>
public abstract class AttackTypeBase : MonoBehaviour
{
    [FMODUnity.EventRef]
    public string weaponStrikeSound;

    public abstract void Attack();

    public abstract void Attack2();

    public abstract void CloseAttack();
}
