using UnityEngine;

/// <summary>
/// A unit's price and stats as the placement menu shows them; UnitHandler and AttackHandler read
/// their health and attack rate from here.
/// </summary>
public class UnitUIInfo : MonoBehaviour
{
    public int Cost;
    public float health = 100;
    public float speed = 3;
    public float attackSpeed = 1;
    public Sprite thumbnail;
    public string DisplayName = string.Empty;

    /// <summary>
    /// The prefab's name, also on a spawned copy.
    /// </summary>
    public string GetRealName()
    {
        return name.Replace("(Clone)", string.Empty);
    }
}
