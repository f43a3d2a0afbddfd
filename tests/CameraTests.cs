/*
 * Drives the camera rigs through simulated keys, mouse and frames, with the Host and Input helpers
 * and Game's sandbox setup. The tests cover the builder camera's free flight and bounds, and the
 * hand-over to the battle cameras on Start and back on Escape. They also cover riding a unit by
 * right click, and the damage tracker's averaging, zoom and slow motion. The rest check
 * keep-in-view framing, aspect presets, depth focus, shake and slowing time by holding the mouse.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CameraTests : Game
{
    /// <summary>
    /// Camera.main is read on every access, so Cam is whichever camera is tagged main at that
    /// moment.
    /// </summary>
    static Transform Cam => Camera.main.transform;
    static FightEventsTracker Tracker => FightEventsTracker.Instance;

    /// <summary>
    /// Places the cheapest unit on red and the given unit button on blue, then starts the fight;
    /// blueUnit 0 gives a mirror match.
    /// </summary>
    static void StartBattle(int blueUnit)
    {
        OpenSandbox();
        Place(0, Red[0]);
        Place(blueUnit, Blue[0]);
        Host.Click("StartButton");
    }

    /// <summary>
    /// Reports damage straight to the tracker without any combat, all within one frame, then
    /// advances one frame so the tracker reacts before the caller asserts. With the defaults each
    /// event is 40 physical damage at (0, 0, 4).
    /// </summary>
    static void Hit(int times, float amount = 40, float z = 4)
    {
        for (int i = 0; i < times; i++)
        {
            Tracker.RegisterDamage(new DamageEvent("physical", amount, new Vector3(0, 0, z)));
        }
        Host.Frames(1);
    }

    [Fact]
    public void OverviewFreeFlightAndBattleCamera()
    {
        OpenSandbox();
        Place(0, Red[0]);
        Place(0, Blue[0]);
        Vector3 home = Cam.position;
        // Holding W for 20 frames must carry the builder camera more than 5 units forward.
        Host.Key(KeyCode.W, 20);
        Assert.True(Cam.position.z > home.z + 5);
        // The first F enters free flight: the free canvas replaces the builder canvas and the
        // cursor hides. A second F leaves it, and a third F followed by Escape must also restore
        // the builder canvas and cursor.
        Host.Key(KeyCode.F);
        Assert.NotNull(Host.Find("CanvasFree"));
        Assert.Null(Host.Find("BuilderCanvas"));
        Assert.False(Cursor.visible);
        Host.Key(KeyCode.F);
        Assert.NotNull(Host.Find("BuilderCanvas"));
        Host.Key(KeyCode.F);
        Host.Key(KeyCode.Escape);
        Assert.Null(Host.Find("CanvasFree"));
        Assert.NotNull(Host.Find("BuilderCanvas"));
        Assert.True(Cursor.visible);

        // Starting hands the camera from building movement to the damage and first-person
        // handlers. C then Escape must disable every battle camera and glide back to the exact
        // pre-battle position within 300 frames.
        Host.Click("StartButton");
        Assert.True(Cam.GetComponent<DamageEventCamera>().enabled);
        Assert.True(Cam.GetComponent<FirstPersonCameraHandler>().enabled);
        Assert.False(Cam.GetComponent<CameraBuildingMovement>().enabled);
        Host.Key(KeyCode.C);
        Host.Key(KeyCode.Escape);
        Assert.False(Cam.GetComponent<DamageEventCamera>().enabled);
        Assert.False(Cam.GetComponent<PlaybackViewCam>().enabled || Cam.GetComponent<MouseLook>().enabled);
        Assert.True(Host.FramesUntil(() => Cam.position == home, 300));
        Assert.True(Cam.GetComponent<CameraBuildingMovement>().enabled);
    }

    [Fact]
    public void OverviewReturnsWithinBounds()
    {
        OpenSandbox();
        // Holding UpArrow for 600 frames pushes past z 60. After release the camera is pulled back
        // inside 55 to 60.01 within 200 frames, and the extra 0.01 absorbs float error.
        Host.Key(KeyCode.UpArrow, 600);
        Assert.True(Cam.position.z > 60);
        Host.Frames(200);
        Assert.InRange(Cam.position.z, 55, 60.01f);
        // Holding the pointer near the left edge for 600 frames drives x to its limit; with the
        // pointer back at centre, x must settle inside -50.01 to -45.
        Host.MouseMove(5, 540);
        Host.Frames(600);
        Host.MouseMove(960, 540);
        Host.Frames(200);
        Assert.InRange(Cam.position.x, -50.01f, -45);
        // Scrolling out settles the height in the 50 to 54.51 band, and holding Minus settles it
        // in 5.49 to 10, so both zoom inputs are clamped.
        Input.SetAxis("Mouse ScrollWheel", -1);
        Host.Frames(600);
        Input.SetAxis("Mouse ScrollWheel", 0);
        Host.Frames(200);
        Assert.InRange(Cam.position.y, 50, 54.51f);
        Host.Key(KeyCode.Minus, 600);
        Host.Frames(200);
        Assert.InRange(Cam.position.y, 5.49f, 10);
    }

    [Fact]
    public void RightClickRidesUnitElsewhereDetaches()
    {
        StartBattle(0);
        UnitHandler red = Object.FindObjectsOfType<UnitHandler>().First(u => u.team == 1);
        // The camera sits 5 units behind and 2 above the unit, looking at it, so the centre-screen
        // click with button 1 (right) lands on the unit.
        Cam.position = red.Position + new Vector3(0, 2, -5);
        Cam.LookAt(red.Position);
        Host.MouseClick(960, 540, 1);
        // FollowUnit keeps its target private, so reflection reads it. Riding must target the
        // first child of the unit's FirstPersonCameraTAG and bring the camera within 1.5 units of
        // it.
        FieldInfo target = typeof(FollowUnit).GetField("target", BindingFlags.NonPublic | BindingFlags.Instance);
        Transform view = red.GetComponentInChildren<FirstPersonCameraTAG>().transform.GetChild(0);
        Assert.Same(view, target.GetValue(Cam.GetComponent<FollowUnit>()));
        Assert.True(Vector3.Distance(Cam.position, view.position) < 1.5f);
        // Pitching 30 degrees upward aims the centre ray away from the unit, and a right click
        // that hits no unit must clear the target.
        Cam.rotation = Quaternion.Euler(-30, 0, 0);
        Host.MouseClick(960, 540, 1);
        Assert.Null(target.GetValue(Cam.GetComponent<FollowUnit>()));
    }

    [Fact]
    public void TrackerAveragesRecentDamageZoomsAndSlowsTime()
    {
        StartBattle(1);
        Tracker.enabled = true;
        // Two 20-damage hits at z 0 leave time at 1. Two 50-damage hits at z 8 then drop it to
        // 0.6, and the battle centre becomes the mean of the four hit points: (0 + 0 + 8 + 8) / 4
        // = 4.
        Hit(2, 20, 0);
        Assert.Equal(1, Time.timeScale);
        Hit(2, 50, 8);
        Assert.Equal(0.6f, Time.timeScale);
        Assert.Equal(new Vector3(0, 0, 4), Host.Find("BattleCenter").transform.position);
        float far = Vector3.Distance(Cam.position, new Vector3(0, 0, 4));
        // V switches to Rotating, and within 10 frames the camera must close more than 1 unit on
        // the centre.
        Host.Key(KeyCode.V);
        Host.Frames(10);
        Assert.True(Vector3.Distance(Cam.position, new Vector3(0, 0, 4)) < far - 1);
        Assert.Equal(DamageEventCamera.CameraMode.Rotating, Cam.GetComponent<DamageEventCamera>().P_CameraMode);

        // Once the fight is done and 300 more frames pass, time is back near 1. Six fresh
        // 40-damage hits at z 4 must slow it to 0.6 again.
        Assert.True(Host.FramesUntil(() => Host.Find("Done") != null, 6000));
        Host.Frames(300);
        Assert.True(Time.timeScale > 0.95f);
        Hit(6);
        Assert.Equal(0.6f, Time.timeScale);
    }

    [Fact]
    public void DamageEventCameraModesAndResetCam()
    {
        // A bare object carrying the four camera components tests DamageEventCamera without a
        // battle; its private focus and offset are set directly.
        GameObject go = new GameObject("EventCam");
        PlaybackViewCam fly = go.AddComponent<PlaybackViewCam>();
        go.AddComponent<MouseLook>();
        DamageEventCamera cam = go.AddComponent<DamageEventCamera>();
        go.AddComponent<ResetCam>();
        Engine.SetField(cam, "mFocusPoint", new Vector3(0, 0, 5));
        Engine.SetField(cam, "mDistance", new Vector3(0, 12, -12));
        // V enters Rotating and disables PlaybackViewCam. The orbit keeps the offset's length from
        // the focus: |(0, 12, -12)| = 12·√2 ≈ 16.97, compared to two decimals.
        Host.Key(KeyCode.V);
        Assert.Equal(DamageEventCamera.CameraMode.Rotating, cam.P_CameraMode);
        Assert.False(fly.enabled);
        Vector3 p = go.transform.position;
        Host.Frames(20);
        Assert.NotEqual(p, go.transform.position);
        Assert.Equal(16.97f, Vector3.Distance(go.transform.position, new Vector3(0, 0, 5)), 2);
        // C returns to Movable and re-enables the fly camera. After a deactivate and reactivate
        // cycle, the rotation must be identity.
        Host.Key(KeyCode.C);
        Assert.Equal(DamageEventCamera.CameraMode.Movable, cam.P_CameraMode);
        Assert.True(fly.enabled);
        go.SetActive(false);
        go.SetActive(true);
        Assert.Equal(Quaternion.identity, go.transform.rotation);
    }

    [Fact]
    public void KeepInViewFramesEveryLivingUnit()
    {
        StartBattle(0);
        // KeepInViewCam is a sibling of the main camera under its parent. The centre is turned 90
        // degrees about y, so the behind-check below works in the centre's own frame.
        GameObject keep = Cam.parent.Find("KeepInViewCam").gameObject;
        Transform center = Host.Find("KeepInViewCenter").transform;
        center.rotation = Quaternion.Euler(0, 90, 0);
        keep.SetActive(true);
        Host.Frames(1);
        UnitHandler[] units = Object.FindObjectsOfType<UnitHandler>();
        Vector3 mid = (units[0].Position + units[1].Position) / 2;
        // The centre must lie within 0.1 of the midpoint of the two units, and the keep camera
        // more than 1 unit behind it along the centre's local z.
        Assert.True(Vector3.Distance(mid, center.position) < 0.1f);
        Assert.True(center.InverseTransformPoint(keep.transform.position).z < -1);
        foreach (UnitHandler unit in units)
        {
            // Each unit must project in front of the camera and inside viewport 0..1 on both axes;
            // the message names the team and the projected point.
            Vector3 v = keep.GetComponent<Camera>().WorldToViewportPoint(unit.Position);
            Assert.True(v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1, unit.team + " at " + v);
        }
    }

    [Fact]
    public void AspectPresetsDepthFocusAndShake()
    {
        OpenSandbox();
        Transform aspect = Host.Find("AspectCam").transform;
        // Each pair is an aspect ratio and the value expected both for AspectCam's local z and for
        // its orthographic size. The values run from 12 at aspect 1.4 down to 10 at 1.78.
        foreach (float[] c in new[] { new[] { 1.4f, 12 }, new[] { 1.6f, 11 }, new[] { 1.68f, 10.5f }, new[] { 1.78f, 10 } })
        {
            Camera.main.aspect = c[0];
            Host.Frames(1);
            Assert.Equal(c[1], aspect.localPosition.z);
            Assert.Equal(c[1], aspect.GetComponent<Camera>().orthographicSize);
        }
        // The wall's collider is 1 deep and centred at z 40, so its near face lies at 39.5, where
        // the depth-of-field target must settle within 100 frames.
        new GameObject("Wall").AddComponent<BoxCollider>().size = new Vector3(10, 10, 1);
        Host.Find("Wall").transform.position = new Vector3(0, 0, 40);
        Host.Frames(100);
        Assert.Equal(39.5f, Host.Find("depthFixerTarget").transform.position.z, 1);

        Vector3 rest = Cam.localPosition;
        // A shake of value 1 lasting 0.2 seconds must move the camera off its rest position within
        // two frames and return it exactly within 20 more.
        AddShake shake = new GameObject("Shake").AddComponent<AddShake>();
        shake.value = 1;
        shake.time = 0.2f;
        Host.Frames(2);
        Assert.NotEqual(rest, Cam.localPosition);
        Host.Frames(20);
        Assert.Equal(rest, Cam.localPosition);
    }

    [Fact]
    public void HoldingLeftMouseSlowsTimeOnlyInBattle()
    {
        StartBattle(0);
        // In battle, holding the left button drops time below 0.5 within 10 frames, and releasing
        // it brings time above 0.95 within 30. After Escape leaves the battle, holding it changes
        // nothing.
        Input.SetMouseButton(0, true);
        Host.Frames(10);
        Assert.True(Time.timeScale < 0.5f, "timeScale " + Time.timeScale);
        Input.SetMouseButton(0, false);
        Host.Frames(30);
        Assert.True(Time.timeScale > 0.95f);
        Host.Key(KeyCode.Escape);
        Input.SetMouseButton(0, true);
        Host.Frames(10);
        Assert.Equal(1, Time.timeScale);
    }
}
