using System.Collections.Generic;

/// <summary>
/// The placed units of both teams, as the builder hands them to StartManager.
/// </summary>
public class UnitLayout
{
    private List<Unit> mUnits = new List<Unit>();

    public List<Unit> Units
    {
        get
        {
            return mUnits;
        }
    }

    public void Add(Unit unit)
    {
        mUnits.Add(unit);
    }

    public void Remove(Unit unit)
    {
        mUnits.Remove(unit);
    }

    /// <summary>
    /// RED counts the units of team 1, BLUE those of team 2.
    /// </summary>
    public int NumberOfUnitsInTeam(Area.TEAM team)
    {
        int teamIndex = team == Area.TEAM.RED ? 1 : 2;
        int count = 0;
        foreach (Unit unit in mUnits)
        {
            if (unit.TeamIndex == teamIndex)
                count++;
        }
        return count;
    }
}
