/// <summary>
/// Resources paths. Levels are LevelPath + their number ("Levels/Level0", "Levels/Level1", ...).
/// </summary>
public static class Paths
{
    public const string LevelPath = "Levels/Level";
}
