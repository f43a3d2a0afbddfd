using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh: an empty engine, no stored prefs, MainScene loaded and the
/// mouse in the middle of the screen, as the start does.
/// </summary>
public abstract class Game
{
    protected Game()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        WhilePlaying.SetGameOver();
        WhilePlaying.SetThanks(false);
        FMODUnity.RuntimeManager.CreatedInstances.Clear();
        UnityEngine.Random.InitState(7);
        MainScene.Load();
        Host.MouseMove(960, 540);
    }

    /// <summary>Screen points on the red and blue areas, as seen from the builder camera.</summary>
    protected static readonly Vector2[] Red = { new Vector2(900, 355), new Vector2(1020, 355), new Vector2(960, 300) };
    protected static readonly Vector2[] Blue = { new Vector2(960, 660), new Vector2(1020, 660), new Vector2(900, 660) };

    /// <summary>From the main menu into sandbox placement with the Medieval units listed.</summary>
    protected static void OpenSandbox()
    {
        Host.Click("SandboxButton");
        Host.Click("Medieval");
        Host.Frames(10);
    }

    /// <summary>Picks the faction's unit button (0 = cheapest) and clicks each point on the field.</summary>
    protected static void Place(int unitButton, params Vector2[] points)
    {
        Host.Click("UnitButton", unitButton);
        foreach (Vector2 p in points)
        {
            Host.MouseClick(p.x, p.y);
        }
    }

    /// <summary>The last FMOD event instance created for that path since the test began, or null.</summary>
    protected static FMOD.Studio.EventInstance Sound(string path)
    {
        return FMODUnity.RuntimeManager.CreatedInstances.LastOrDefault(i => i.Path == path);
    }
}
