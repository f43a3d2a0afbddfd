/// <summary>
/// The team and Resources path a placed Unit is built from.
/// </summary>
public class UnitInfoWrapper
{
    public UnitInfoWrapper(int currentTeam, string loadPath)
    {
        CurrentTeam = currentTeam;
        LoadPath = loadPath;
    }

    public int CurrentTeam { get; }

    public string LoadPath { get; }
}
