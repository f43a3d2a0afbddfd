/*
 * Feeds virtual InControl devices into the player handler and the pad example, pressing each
 * control for a single frame. The tests check which devices take player slots, and how the stick
 * and action buttons turn and tint the example.
 */
using InControl;
using UnityEngine;
using Xunit;

public class ControllerTests : Game
{
    /// <summary>
    /// Each call makes the device active, holds the control at 1 for one frame, then releases it
    /// for one frame, so every press yields exactly one down and one up.
    /// </summary>
    static void Press(InputDevice device, InputControl control)
    {
        InputManager.ActiveDevice = device;
        control.SetValue(1);
        Host.Frames(1);
        control.SetValue(0);
        Host.Frames(1);
    }

    [Fact]
    public void Action1JoinsEachDeviceOnceUpToTwoPlayers()
    {
        PlayerHandler players = Host.Find("Players").GetComponent<PlayerHandler>();
        InputDevice a = new InputDevice(), b = new InputDevice(), c = new InputDevice();
        // Action2 must not join a player. Pressing Action1 twice with one device takes only slot
        // 0, and a third device is refused once two slots are filled.
        Press(a, a.Action2);
        Assert.Null(players.GetPlayerDevice(0));
        Press(a, a.Action1);
        Press(a, a.Action1);
        Assert.Same(a, players.GetPlayerDevice(0));
        Assert.Null(players.GetPlayerDevice(1));
        Press(b, b.Action1);
        Press(c, c.Action1);
        Assert.Same(b, players.GetPlayerDevice(1));
        Assert.Null(players.GetPlayerDevice(2));
    }

    [Fact]
    public void ExampleTurnsWithLeftStickAndColoursByActions()
    {
        InputDevice pad = InputManager.ActiveDevice = new InputDevice();
        GameObject example = Host.Find("PadExample");
        Material material = example.GetComponent<Renderer>().material;
        Host.Frames(1);
        Assert.Equal(Color.white, material.color);
        // One frame of full right stick turns the example to a yaw of 350, ten degrees below zero.
        // Action1 tints it (1, 0.5, 0.5), and adding Action2 gives (0.5, 0.5, 0).
        pad.LeftStickX.SetValue(1);
        Host.Frames(1);
        pad.LeftStickX.SetValue(0);
        Host.Frames(1);
        Assert.Equal(350f, example.transform.eulerAngles.y, 2);
        pad.Action1.SetValue(1);
        Host.Frames(1);
        Assert.Equal(new Color(1, 0.5f, 0.5f), material.color);
        pad.Action2.SetValue(1);
        Host.Frames(1);
        Assert.Equal(new Color(0.5f, 0.5f, 0), material.color);
    }
}
