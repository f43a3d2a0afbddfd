/*
 * Overrides the three attack hooks with empty bodies, so each call does nothing.
 */
using UnityEngine;

public class ChariotAttackSound : AttackTypeBase
{
    public override void Attack()
    {
    }

    public override void CloseAttack()
    {
    }

    public override void Attack2()
    {
    }
}
