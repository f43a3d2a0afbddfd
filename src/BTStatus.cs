/// <summary>
/// Result of a behavior tree node. INVALID comes first so a new node starts as "needs Initialize".
/// </summary>
public enum BTStatus
{
    INVALID,
    SUCCESS,
    FAILURE,
    RUNNING
}
