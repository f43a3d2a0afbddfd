/*
 * Runs up to two attack timers for a unit and fires every AttackTypeBase component on the same
 * object when one runs out. Timers advance while attackRange is under 10 or the unit is attacking.
 * An attack fires only while attacking and, if a PhysicsAnimation exists, only while grounded. The
 * first interval comes from UnitUIInfo.attackSpeed, and a nonzero rate2 enables the second.
 */
using UnityEngine;

public class AttackHandler : MonoBehaviour
{
    [HideInInspector]
    public UnitHandler handler;
    [HideInInspector]
    public float rate = 1;
    public float rate2 = 0;
    [HideInInspector]
    public bool HasAttacked;
    bool hasAttack2 = false;
    [HideInInspector]
    public float attackCounter;
    [HideInInspector]
    public float attackCounter2;
    UnitUIInfo info;
    AttackTypeBase[] mCurrentAttack;
    // Use this for initialization
    void Start()
    {
        handler = GetComponent<UnitHandler>();
        anim = GetComponent<PhysicsAnimation>();
        info = GetComponent<UnitUIInfo>();

        // A random start of 0 to 0.5 seconds staggers units that spawn together.
        attackCounter = UnityEngine.Random.Range(0, 0.5f);
        rate = info.attackSpeed;

        mCurrentAttack = GetComponents<AttackTypeBase>();
        if (rate2 != 0)
            hasAttack2 = true;
    }

    PhysicsAnimation anim;
    // Update is called once per frame
    void Update()
    {
        if (handler.attackRange < 10 || handler.attacking)
            attackCounter += Time.deltaTime;

        // This parses as range OR (attacking AND hasAttack2), so within range this counter runs
        // even without a second attack.
        if (handler.attackRange < 10 || handler.attacking && hasAttack2)
            attackCounter2 += Time.deltaTime;

        if (handler.attacking)
        {
            if (anim)
            { if (anim.grounded) { if (attackCounter > rate) { Attack(); } } }

            else { if (attackCounter > rate) { Attack(); } }
        }
        if (handler.attacking)
        {
            if (anim)
            { if (anim.grounded) { if (attackCounter2 > rate2 && hasAttack2) { Attack2(); } } }

            else { if (attackCounter2 > rate2 && hasAttack2) { Attack2(); } }
        }
    }

    void Attack()
    {
        HasAttacked = true;
        for (int i = 0; i < mCurrentAttack.Length; i++)
        {
            mCurrentAttack[i].Attack();
        }
        // Resets with a small random head start: with rate 2 the counter restarts between 0 and
        // 0.2, so the next attack comes 1.8 to 2 seconds later.
        attackCounter = UnityEngine.Random.Range(0, rate / 10);
    }

    void Attack2()
    {
        for (int i = 0; i < mCurrentAttack.Length; i++)
        {
            mCurrentAttack[i].Attack2();
        }
        attackCounter2 = UnityEngine.Random.Range(0, rate2 / 10);
    }
}
