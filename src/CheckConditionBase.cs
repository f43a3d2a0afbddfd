/*
 * Abstract contract: report whether a condition is cleared, and show a failure object.
 */
using UnityEngine;

public abstract class CheckConditionBase : MonoBehaviour
{
    public abstract bool HasClearedCondition();
    public abstract void ShowConditionFailObject(float time= -1);
}
