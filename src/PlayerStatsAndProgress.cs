/*
 * Stores level progress in PlayerPrefs under two keys, both reading 0 when unset. Setting the
 * current level, through NextLevel or SetCurrentLevel, also raises the completed count when the
 * new level exceeds it.
 */
using UnityEngine;

public class PlayerStatsAndProgress
{
    const string PROGRESS_KEY = "PROGRESS";
    const string CURRENT_LVL_KEY = "CURRENTLEVEL";

    public static int P_CurrentLevel
    {
        get
        {
            return PlayerPrefs.GetInt(CURRENT_LVL_KEY, 0);
        }
        private set
        {
            PlayerPrefs.SetInt(CURRENT_LVL_KEY, value);
            // Completed 3 and NextLevel from 3 gives current 4 and completed 4; SetCurrentLevel(1)
            // then leaves completed at 4.
            if (value > P_CompletedLevels)
            {
                P_CompletedLevels = value;
            }
        }
    }

    public static int P_CompletedLevels
    {
        get
        {
            return PlayerPrefs.GetInt(PROGRESS_KEY, 0);
        }
        set
        {
            PlayerPrefs.SetInt(PROGRESS_KEY, value);
        }
    }

    public static void NextLevel()
    {
        Debug.Log("NextLevel: incrementing Current level");
        P_CurrentLevel++;
    }

    public static void SetCurrentLevel(int newLevel)
    {
        Debug.Log("Setting newLevel: " + newLevel);
        P_CurrentLevel = newLevel;
    }
}
