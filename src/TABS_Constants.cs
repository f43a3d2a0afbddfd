/*
 * Gives a fixed level count of 25 through a static read-only property.
 */
#region TABS_Constants
public static class TABS_Constants
{
    private static int mNumberOfLevels;
    public static int P_NumberOfLevels
    {
        get
        {
            return 25;
        }
    }
}
#endregion
