using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The old game flow in a small scene of its own, built beside the main scene.</summary>
public class OldGameFlowTests : Game
{
    /// <summary>
    /// The four panels are shown and hidden by the logic, and camPos is where the camera rig must
    /// move when play starts.
    /// </summary>
    readonly GameLogicOLD g;
    readonly GameObject menu, layout, levelRoot, sim;
    readonly Transform camPos;

    public OldGameFlowTests()
    {
        Transform root = new GameObject("Old").transform;
        menu = Child<MainMenuTag>(root);
        layout = Child<LayoutTag>(root);
        levelRoot = Child<LevelRootTag>(root);
        sim = Child<SimulationLayoutTag>(root);
        // The MainCamera tag lets Camera.main find this camera, and the Rig parent is the object
        // the test expects to move to camPos.
        GameObject cam = new GameObject("Cam") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.transform.SetParent(new GameObject("Rig").transform);
        camPos = new GameObject("GameCamPos").transform;
        camPos.position = new Vector3(0, 20, -20);
        GameObject logic = new GameObject("Logic");
        logic.transform.SetParent(root);
        logic.AddComponent<AudioSource>();
        g = logic.AddComponent<GameLogicOLD>();
        g.look = cam.AddComponent<Lerper>();
        g.move = cam.AddComponent<RemoveMouse>();
        // Look and move start disabled so that PlayGame turning them on can be observed.
        g.look.enabled = g.move.enabled = false;
        g.gameCamPos = camPos;
        Level("Levels/LevelSimulation");
        Level("Levels/Level2");
    }

    /// <summary>
    /// Makes a child object named after T and adds T to it; the tag components mark the panels the
    /// logic looks for.
    /// </summary>
    static GameObject Child<T>(Transform parent) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.transform.SetParent(parent);
        go.AddComponent<T>();
        return go;
    }

    /// <summary>
    /// Builds a level holding one peasant per team and registers it under path between BeginLoad
    /// and EndLoad. z = 16·team − 24 puts team 1 at -8 and team 2 at 8.
    /// </summary>
    static void Level(string path)
    {
        Engine.BeginLoad();
        GameObject level = new GameObject(path);
        for (int team = 1; team <= 2; team++)
        {
            Object unit = Object.Instantiate(Resources.Load("Units/Medieval/Peasant"), new Vector3(0, 0.1f, 16 * team - 24), Quaternion.identity);
            ((GameObject)unit).GetComponent<UnitHandler>().team = team;
            ((GameObject)unit).transform.SetParent(level.transform);
        }
        Resources.Register(path, level);
        Engine.EndLoad();
    }

    /// <summary>
    /// One frame first lets the level spawn. Then every listed team under levelRoot takes 1000
    /// damage, and two frames let the logic react.
    /// </summary>
    void Kill(params int[] teams)
    {
        Host.Frames(1);
        foreach (UnitHandler unit in levelRoot.GetComponentsInChildren<UnitHandler>().Where(u => teams.Contains(u.team)))
        {
            unit.TakeDamage(1000, Vector3.zero, "test", Vector3.zero);
        }
        Host.Frames(2);
    }

    /// <summary>
    /// Fakes a selected map button with a Number child reading "3" and submits through the logic;
    /// only the tag differs between calls.
    /// </summary>
    void Submit(string tag)
    {
        GameObject button = new GameObject("Map") { tag = tag };
        GameObject number = new GameObject("Number");
        number.transform.SetParent(button.transform);
        number.AddComponent<Text>().text = "3";
        number.AddComponent<MapNumber>();
        EventSystem.current.SetSelectedGameObject(button);
        g.OnSubmit(new BaseEventData(EventSystem.current));
    }

    [Fact]
    public void SelectedLevelWonStoresProgressThenNextLevelAndNewGame()
    {
        Assert.True(menu.activeSelf);
        Assert.False(layout.activeSelf || levelRoot.activeSelf || sim.activeSelf);
        // Submitting an Untagged button keeps the menu open, while a unitButton tag opens the
        // layout.
        Submit("Untagged");
        Assert.True(menu.activeSelf);
        Submit("unitButton");
        Assert.True(layout.activeSelf);
        Assert.False(menu.activeSelf);

        // PlayGame activates the level with its two peasants, moves the rig to camPos, enables
        // look and move and disables the AudioSource. Killing team 2 then shows Win and stores
        // PROGRESS 2.
        g.PlayGame();
        Assert.True(levelRoot.activeSelf);
        Assert.Equal(2, levelRoot.GetComponentsInChildren<UnitHandler>().Length);
        Assert.Equal(camPos.position, Camera.main.transform.parent.position);
        Assert.True(g.look.enabled && g.move.enabled);
        Assert.False(g.GetComponent<AudioSource>().enabled);
        Kill(2);
        Assert.NotNull(Host.Find("Win"));
        Assert.Equal(2, PlayerPrefs.GetInt("PROGRESS"));

        // NextLevel stores LEVEL 3 and returns to the layout with no RemoveOnMapChange objects
        // left, and NewGame sets LEVEL back to 0.
        g.NextLevel();
        Host.Frames(1);
        Assert.Equal(3, PlayerPrefs.GetInt("LEVEL"));
        Assert.True(layout.activeSelf);
        Assert.Empty(Object.FindObjectsOfType<RemoveOnMapChange>());
        g.NewGame();
        Assert.Equal(0, PlayerPrefs.GetInt("LEVEL"));
    }

    [Fact]
    public void EscapeReplaysCampaignAndADrawIsALoss()
    {
        // Escape during play returns to the layout and hides the level. Killing both teams counts
        // as a loss: Lose shows, Win does not, and PROGRESS is never written.
        g.P_CurrentLevel = 2;
        g.Replay();
        g.PlayGame();
        Host.Key(KeyCode.Escape);
        Assert.True(layout.activeSelf);
        Assert.False(levelRoot.activeSelf);

        g.PlayGame();
        Kill(1, 2);
        Assert.NotNull(Host.Find("Lose"));
        Assert.Null(Host.Find("Win"));
        Assert.False(PlayerPrefs.HasKey("PROGRESS"));
    }

    [Fact]
    public void SimulationPlaysItsLevelEscapeReturnsAndBlueWinIsShown()
    {
        // The simulation uses its own panel, and Escape returns there. Killing team 1 shows BLUE
        // VICTORY!, and Team2's points go to GetTeam(1), leaving GetTeam(0) at 0.
        g.StartSimulation();
        Assert.True(sim.activeSelf);
        g.PlayGame();
        Host.Key(KeyCode.Escape);
        Assert.True(sim.activeSelf);
        Assert.False(levelRoot.activeSelf);

        g.PlayGame();
        Kill(1);
        Assert.Equal("BLUE VICTORY!", Host.Show("Message"));

        g.AddPoints(GameLogicOLD.TeamSide.Team2, 5);
        Assert.Equal(5, g.GetTeam(1).mPoints);
        Assert.Equal(0, g.GetTeam(0).mPoints);
    }
}
