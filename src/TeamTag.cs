/*
 * Holds a team number, One or Two, set in the inspector, exposed read-only.
 */
using UnityEngine;

public class TeamTag : MonoBehaviour 
{
    [SerializeField]
    private Team mTeam;

    public Team P_Team
    {
        get
        {
            return mTeam;
        }
    }

    public enum Team
    {
        One = 1,
        Two = 2
    }
}
