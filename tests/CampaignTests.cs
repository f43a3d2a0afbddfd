/*
 * Plays the Medieval campaign through its menus. A win advances CURRENTLEVEL and PROGRESS and
 * swaps the level prefab, while a loss returns to placement and keeps PROGRESS at 0. Winning the
 * last level shows the thanks screen and wraps back to level 0, and leaving to the menu clears the
 * layout and level. The last test calls PlayerStatsAndProgress directly to show that progress
 * never falls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CampaignTests : Game
{
    /// <summary>
    /// Passing true finds the Builder even while it is inactive, so the layout can be read while
    /// placement is hidden.
    /// </summary>
    static UnitLayout Layout => PlacementMenu.Instance.GetComponentInChildren<Builder>(true).CurrentUnitLayoutToPlay;

    static void OpenCampaign()
    {
        Host.Click("CampaignButton");
        Host.Click("Medieval");
        Host.Frames(10);
    }

    /// <summary>
    /// Places the given unit, starts the fight and deals 1000 damage to every unit of deadTeam, so
    /// the result arrives at once instead of through fighting.
    /// </summary>
    static void PlayAndKill(int unitButton, int deadTeam)
    {
        Place(unitButton, Red[0]);
        Host.Click("StartButton");
        foreach (UnitHandler u in Object.FindObjectsOfType<UnitHandler>().Where(u => u.team == deadTeam))
        {
            u.TakeDamage(1000, Vector3.zero, "test", u.Position);
        }
    }

    [Fact]
    public void WinLevelThenDoneLoadsNext()
    {
        OpenCampaign();
        Assert.NotNull(Host.Find("Level0(Clone)"));
        Place(1, Red[0]);
        Host.Click("StartButton");
        // One computer unit alive confirms that level 0 sets a single enemy.
        Assert.Equal(1, StartManager.Instance.GetUnitsAliveForTeam(TEAM.COMPUTER));

        // A won fight can take up to 6000 frames to reach the Done button.
        Assert.True(Host.FramesUntil(() => Host.Find("Done") != null, 6000));
        Assert.Equal("VICTORY", Host.Show("Win"));
        Assert.True(Sound("event:/Music/Win").IsPlaying);
        Host.Click("Done");
        Host.Frames(2);
        // Done moves both keys to 1 and swaps Level0 for Level1, whose preset has two blue units
        // and no red ones until the player places one.
        Assert.Equal(1, PlayerPrefs.GetInt("CURRENTLEVEL"));
        Assert.Equal(1, PlayerPrefs.GetInt("PROGRESS"));
        Assert.Null(Host.Find("Level0(Clone)"));
        Assert.NotNull(Host.Find("Level1(Clone)"));
        Assert.Equal(2, Layout.NumberOfUnitsInTeam(Area.TEAM.BLUE));
        Assert.Equal(0, Layout.NumberOfUnitsInTeam(Area.TEAM.RED));
        Place(0, Red[0]);
        Assert.Equal(1, Layout.NumberOfUnitsInTeam(Area.TEAM.RED));
    }

    [Fact]
    public void LossReturnsToPlacement()
    {
        OpenCampaign();
        // Wiping team 1 must end in DEFEAT. Two layout units remain, the placed unit and level 0's
        // single enemy, so the player's placement survives the loss.
        PlayAndKill(0, 1);
        Assert.True(Host.FramesUntil(() => Host.Find("Done") != null, 200));
        Assert.Equal("DEFEAT", Host.Show("Lose"));
        Assert.True(Sound("event:/Music/Lose").IsPlaying);
        Host.Click("Done");
        Host.Frames(2);
        Assert.False(StartManager.Instance.Playing);
        Assert.NotNull(Host.Find("StartButton"));
        Assert.NotNull(Host.Find("Level0(Clone)"));
        Assert.Equal(2, Layout.Units.Count);
        Assert.Equal(0, PlayerPrefs.GetInt("PROGRESS"));
    }

    [Fact]
    public void WinningLastLevelCompletesGame()
    {
        // Starting from the last index, Level24, and winning must show Thanks instead of Done,
        // wrap the current level to 0 and record 25 completed levels.
        PlayerStatsAndProgress.SetCurrentLevel(TABS_Constants.P_NumberOfLevels - 1);
        OpenCampaign();
        Assert.NotNull(Host.Find("Level24(Clone)"));
        PlayAndKill(1, 2);
        Assert.True(Host.FramesUntil(() => Host.Find("Thanks") != null, 200));
        Assert.Equal("THANKS FOR PLAYING", Host.Show("Thanks"));
        Host.Frames(2);
        Assert.Null(Host.Find("Done"));
        Assert.Equal(0, PlayerStatsAndProgress.P_CurrentLevel);
        Assert.Equal(25, PlayerStatsAndProgress.P_CompletedLevels);

        // BackToMenu removes the thanks screen, the level and the layout, and the campaign then
        // reopens at Level0.
        Host.Click("BackToMenu");
        Assert.Null(Host.Find("Thanks"));
        Assert.Null(Host.Find("Level24(Clone)"));
        Assert.Empty(Layout.Units);
        Host.Click("CampaignButton");
        Assert.NotNull(Host.Find("Level0(Clone)"));
    }

    [Fact]
    public void BackToMenuWipesLayoutAndLevel()
    {
        OpenCampaign();
        PlayAndKill(1, 2);
        // Menu leaves the battle for the main menu with nothing kept. Reopening the campaign shows
        // only the level's own single unit, and BackButton clears it again.
        Assert.True(Host.FramesUntil(() => Host.Find("Menu") != null, 200));
        Host.Click("Menu");
        Assert.False(StartManager.Instance.Playing);
        Assert.NotNull(Host.Find("CampaignButton"));
        Assert.Null(Host.Find("Level0(Clone)"));
        Assert.Empty(Layout.Units);

        OpenCampaign();
        Assert.Single(Layout.Units);
        Host.Click("BackButton");
        Assert.Null(Host.Find("Level0(Clone)"));
        Assert.Empty(Layout.Units);
    }

    [Fact]
    public void ProgressOnlyRises()
    {
        // Setting 5 and then 2 and advancing leaves the current level at 3, while PROGRESS keeps
        // the highest value, 5.
        PlayerStatsAndProgress.SetCurrentLevel(5);
        PlayerStatsAndProgress.SetCurrentLevel(2);
        PlayerStatsAndProgress.NextLevel();
        Assert.Equal(3, PlayerPrefs.GetInt("CURRENTLEVEL"));
        Assert.Equal(5, PlayerPrefs.GetInt("PROGRESS"));
    }
}
