/// <summary>
/// The two sides of a battle: USER is team 1 (red), COMPUTER is team 2 (blue).
/// </summary>
public enum TEAM
{
    USER,
    COMPUTER
}
