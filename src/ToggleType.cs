/// <summary>
/// The camera effect an options toggle switches.
/// </summary>
public enum ToggleType
{
    SSAO,
    AA,
    DOF,
    BLOOM
}
