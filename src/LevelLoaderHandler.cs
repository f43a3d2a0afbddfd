using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the campaign level of the current progress and hands its computer units (the level's
/// unit boxes, named by their Resources path) to the builder.
/// </summary>
public class LevelLoaderHandler : MonoBehaviour
{
    public static LevelLoaderHandler Instance { get; private set; }

    private GameObject mCurrentLevel;

    void Awake()
    {
        Instance = this;
    }

    public void NextLevel()
    {
        DestroyCurrentLoadedLevel();
        Builder builder = FindObjectOfType<Builder>();
        builder.DeleteEvent();

        int level = PlayerStatsAndProgress.P_CurrentLevel;
        mCurrentLevel = (GameObject)Instantiate(Resources.Load(Paths.LevelPath + level), Vector3.zero, Quaternion.identity);

        List<Unit> computerUnits = new List<Unit>();
        foreach (UnitBoxTAG box in mCurrentLevel.GetComponentsInChildren<UnitBoxTAG>())
        {
            computerUnits.Add(new Unit(box.gameObject, box.name));
        }
        builder.LoadEvent(computerUnits);

        Debug.Log("Loaded level " + level + " with " + computerUnits.Count + " computer units");
    }

    public void DestroyCurrentLoadedLevel()
    {
        if (mCurrentLevel != null)
        {
            Destroy(mCurrentLevel);
            mCurrentLevel = null;
        }
    }
}
