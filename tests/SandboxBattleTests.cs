/*
 * Drives the sandbox menu end to end: opening it, placing units, starting a battle, and leaving it
 * through the Done screen, Escape, Clear, Menu or Back. After each exit it checks the playing
 * flag, the living unit count and the builder's saved layout. The first argument of Place picks a
 * unit button and the rest pick spots, so several spots can be filled in one call.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SandboxBattleTests : Game
{
    /// <summary>
    /// Passing true to GetComponentInChildren lets this find the Builder even when its object is
    /// inactive.
    /// </summary>
    static UnitLayout Layout => PlacementMenu.Instance.GetComponentInChildren<Builder>(true).CurrentUnitLayoutToPlay;

    /// <summary>
    /// Counts UnitHandler components on active objects; a result of zero means every spawned unit
    /// is gone.
    /// </summary>
    static int LivingUnits => Object.FindObjectsOfType<UnitHandler>().Length;

    [Fact]
    public void MenuToVictoryAndBack()
    {
        OpenSandbox();
        Place(0, Red[0], Red[1]);
        Place(1, Blue[0]);
        Host.Click("StartButton");
        Assert.True(StartManager.Instance.Playing);

        Assert.True(Host.FramesUntil(() => Host.Find("Done") != null, 6000));
        string message = Host.Show("Message");
        Assert.Contains(message, new[] { "RED VICTORY", "BLUE VICTORY!" });
        // The damage list is private, so reflection reads it to prove that units actually fought
        // before the result screen appeared.
        FieldInfo damage = typeof(FightEventsTracker).GetField("mAllDamageEvents", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.NotEmpty((IList)damage.GetValue(FightEventsTracker.Instance));

        Host.Click("Done");
        Assert.False(StartManager.Instance.Playing);
        Assert.NotNull(Host.Find("StartButton"));
        // Three entries, two red and one blue as placed above, show that finishing a battle keeps
        // the layout.
        Assert.Equal(3, Layout.Units.Count);
    }

    [Fact]
    public void StartNeedsUnitsInBothTeams()
    {
        OpenSandbox();
        Place(0, Red[0]);
        Host.Click("StartButton");
        // Each of the two start attempts has units in only one team, so neither may begin a battle
        // or spawn units.
        Host.Click("ClearRed");
        Place(0, Blue[0]);
        Host.Click("StartButton");
        Assert.False(StartManager.Instance.Playing);
        Assert.Equal(0, LivingUnits);
        Assert.NotNull(Host.Find("StartButton"));

        // Adding a red unit next to the blue one fills both teams, so start succeeds and spawns
        // exactly those two units.
        Place(0, Red[0]);
        Host.Click("StartButton");
        Assert.True(StartManager.Instance.Playing);
        Assert.Equal(2, LivingUnits);
    }

    [Fact]
    public void EscapeEndsBattleKeepingLayout()
    {
        OpenSandbox();
        Place(1, Red[0]);
        Place(0, Blue[0]);
        Host.Click("StartButton");
        Host.Frames(20);
        Host.Key(KeyCode.Escape);
        Assert.False(StartManager.Instance.Playing);
        Assert.Equal(0, LivingUnits);
        Assert.NotNull(Host.Find("StartButton"));
        Assert.Equal(2, Layout.Units.Count);

        Host.Click("StartButton");
        Assert.True(Host.FramesUntil(() => WhilePlaying.IsGameOver, 6000));
        // Escape is held for one frame while the game is over. The restart that follows must show
        // no Done button for 30 frames, so the earlier ending cannot carry into the new battle.
        Input.SetKey(KeyCode.Escape, true);
        Host.Frames(1);
        Input.SetKey(KeyCode.Escape, false);
        Host.Click("StartButton");
        Host.Frames(30);
        Assert.Null(Host.Find("Done"));
        Assert.True(Host.FramesUntil(() => Host.Find("Done") != null, 6000));
        // Escape on the Done screen also ends the level and still keeps both placed units.
        Host.Key(KeyCode.Escape);
        Assert.Null(Host.Find("Done"));
        Assert.False(StartManager.Instance.Playing);
        Assert.Equal(2, Layout.Units.Count);
    }

    [Fact]
    public void ClearAndBackWipeLayout()
    {
        OpenSandbox();
        Place(0, Red[0], Blue[0]);
        // A red and a blue unit were placed, yet afterward the layout and every UnitBoxTAG object
        // must be gone.
        Host.Click("ClearRed");
        Assert.Empty(Layout.Units);
        Assert.Empty(Object.FindObjectsOfType<UnitBoxTAG>());

        Place(1, Red[0]);
        Place(0, Blue[0]);
        Host.Click("StartButton");
        Assert.True(Host.FramesUntil(() => Host.Find("Menu") != null, 6000));
        // Unlike Done, leaving through Menu also empties the layout and returns to the main menu.
        Host.Click("Menu");
        Assert.False(StartManager.Instance.Playing);
        Assert.Empty(Layout.Units);
        Assert.NotNull(Host.Find("SandboxButton"));

        OpenSandbox();
        Place(0, Red[0], Blue[0]);
        Host.Click("BackButton");
        Assert.Empty(Layout.Units);
        Assert.NotNull(Host.Find("SandboxButton"));
        Assert.Null(Host.Find("StartButton"));
    }

    [Fact]
    public void EndLevelSaysWhetherALevelWasPlaying()
    {
        OpenSandbox();
        Place(0, Red[0], Blue[0]);
        Host.Click("StartButton");
        // EndLevel returns true only when a level was playing, so a second call returns false; the
        // units are counted one frame later.
        Assert.True(StartManager.Instance.EndLevel());
        Assert.False(StartManager.Instance.EndLevel());
        Host.Frames(1);
        Assert.Equal(0, LivingUnits);
    }
}
