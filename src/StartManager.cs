using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns the units of a layout and says whether a battle is playing and who is still alive.
/// </summary>
public class StartManager : MonoBehaviour
{
    public static StartManager Instance { get; private set; }

    public bool Playing { get; private set; }

    private List<UnitHandler> mUnits = new List<UnitHandler>();

    void Awake()
    {
        Instance = this;
    }

    public void StartLevelWithLayout(UnitLayout layout)
    {
        foreach (Unit unit in layout.Units)
        {
            GameObject obj = (GameObject)Instantiate(Resources.Load(unit.LoadPath), unit.RealPosition, unit.RealRotation);
            UnitHandler handler = obj.GetComponent<UnitHandler>();
            handler.SetColors(unit.TeamIndex, true);
            mUnits.Add(handler);
        }
        Playing = true;

        BattleUIActivator battleUI = FindObjectOfType<BattleUIActivator>();
        if (battleUI != null)
            battleUI.Activate();

        Debug.Log("Started level with " + mUnits.Count + " units");
    }

    /// <summary>
    /// Returns whether a level was playing.
    /// </summary>
    public bool EndLevel()
    {
        // Units destroyed during the battle read as null here.
        foreach (UnitHandler unit in mUnits)
        {
            if (unit != null)
                Destroy(unit.gameObject);
        }
        mUnits.Clear();

        bool wasPlaying = Playing;
        Playing = false;
        return wasPlaying;
    }

    /// <summary>
    /// USER counts the living units of team 1, COMPUTER those of team 2.
    /// </summary>
    public int GetUnitsAliveForTeam(TEAM team)
    {
        int teamIndex = team == TEAM.USER ? 1 : 2;
        int count = 0;
        foreach (UnitHandler unit in mUnits)
        {
            if (unit != null && unit.Alive && unit.team == teamIndex)
                count++;
        }
        return count;
    }
}
