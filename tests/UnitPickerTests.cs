/*
 * Checks the sandbox unit picker: cost labels per button, the hover info panel and its fade after
 * the pointer leaves, which unit a button places, faction locking by completed campaign levels,
 * and which objects each menu mode shows or hides.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UnitPickerTests : Game
{
    [Fact]
    public void PickHoverAndPlaceUnit()
    {
        // The Squire is set up with a cost of 20, which the first button shows. Button 2 must
        // still place a Knight and no Squire, so the Squire does not take the Knight's slot.
        Prefabs.Unit("Units/Medieval/Squire", 20, 40, 3, 1, 5, false);
        OpenSandbox();
        Assert.Equal("20", Host.Show("Cost", 0));
        Assert.Equal("50", Host.Show("Cost", 1));
        Assert.Equal("150", Host.Show("Cost", 2));
        Assert.Null(Host.Find("UnitButton", 3));

        Host.Hover("UnitButton", 2);
        string info = Host.Show("InfoText");
        Assert.Contains("<size=70>Knight</size>", info);
        Assert.Contains("Health: </b>150", info);
        Assert.Contains("Speed: </b>2", info);
        Assert.Contains("Attack speed: </b>1.5s", info);
        Host.Leave("UnitButton", 2);
        // After 60 frames the info text must have faded to zero alpha.
        Host.Frames(60);
        Assert.Equal(0f, Host.Find("InfoText").GetComponentInChildren<Text>().color.a);

        Place(2, Red[0]);
        Assert.NotNull(Host.Find("Units/Medieval/Knight"));
        Assert.Null(Host.Find("Units/Medieval/Squire"));
    }

    [Fact]
    public void LockedFactionNeedsCampaignProgress()
    {
        // One completed level keeps the Asian faction locked: a Locked notice appears instead of
        // unit buttons, and it goes away by itself within 150 frames.
        PlayerStatsAndProgress.P_CompletedLevels = 1;
        OpenSandbox();
        Host.Click("Asian");
        Host.Frames(1);
        Assert.NotNull(Host.Find("Locked"));
        Assert.Null(Host.Find("UnitButton"));
        Assert.True(Host.FramesUntil(() => Host.Find("Locked") == null, 150));

        // Two completed levels unlock the faction, which then shows a single button costing 300.
        PlayerStatsAndProgress.P_CompletedLevels = 2;
        Host.Click("Asian");
        Host.Frames(10);
        Assert.Null(Host.Find("Locked"));
        Assert.Equal("300", Host.Show("Cost"));
        Assert.Null(Host.Find("UnitButton", 1));
    }

    [Fact]
    public void ModeObjectsFollowMode()
    {
        OpenSandbox();
        Assert.NotNull(Host.Find("ClearRed"));
        Assert.NotNull(Host.Find("ClearBlue"));
        Assert.Null(Host.Find("ClearButton"));
        Assert.Null(Host.Find("LevelHint"));

        // Campaign mode swaps the two per-team clear buttons for one ClearButton and adds
        // LevelHint.
        Host.Click("BackButton");
        Host.Click("CampaignButton");
        Assert.Null(Host.Find("ClearRed"));
        Assert.NotNull(Host.Find("ClearButton"));
        Assert.NotNull(Host.Find("LevelHint"));
    }
}
