using UnityEngine;

/// <summary>
/// A placement zone for one team. The scene gives it a collider; Builder finds it by raycast.
/// </summary>
public class Area : MonoBehaviour
{
    public enum TEAM
    {
        RED,
        BLUE
    }

    public TEAM team;
}
