/*
 * Checks menu interface behaviour: swapping the options panel, button scale on hover and click,
 * and the slider label's fade. It also covers the locked-faction notice's lifetime, dismissing the
 * disclaimer, the world canvas size following the camera aspect, the battle HUD across scene
 * loads, and the chosen map appearing in placement.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuUiTests : Game
{
    [Fact]
    public void OptionsOpenAndBackCloses()
    {
        Host.Click("OptionsButton");
        Assert.NotNull(Host.Find("OptionsMenu"));
        Assert.Null(Host.Find("MenuButtons"));
        Host.Click("Back");
        Assert.Null(Host.Find("OptionsMenu"));
        Assert.NotNull(Host.Find("MenuButtons"));
    }

    [Fact]
    public void ButtonGrowsOnHoverAndBouncesOnClick()
    {
        // Hovering scales the button to 1.1 within 5 frames and leaving restores 1. A click
        // overshoots past 1.15 within 3 frames, and 15 frames later the scale is back at 1.1.
        Transform button = Host.Find("Map1").transform;
        Host.Hover("Map1");
        Host.Frames(5);
        Assert.Equal(new Vector3(1.1f, 1.1f, 1), button.localScale);
        Host.Leave("Map1");
        Host.Frames(5);
        Assert.Equal(new Vector3(1, 1, 1), button.localScale);
        Host.Click("Map1");
        Host.Frames(3);
        Assert.True(button.localScale.x > 1.15f && button.localScale.z < 1.25f);
        Host.Frames(15);
        Assert.Equal(new Vector3(1.1f, 1.1f, 1), button.localScale);
    }

    [Fact]
    public void SliderLabelShowsValueAndFades()
    {
        Host.Click("OptionsButton");
        SliderValueUpdater slider = Host.Find("Master").GetComponent<SliderValueUpdater>();
        Text label = slider.GetComponentInChildren<Text>();
        // The label starts fully transparent, and setting the slider writes "42" at once. Hovering
        // shows the label, and while the pointer is down, leaving keeps it visible. After release
        // it fades out within 15 frames and ends at scale 0.7.
        Assert.Equal(0, label.color.a);
        Host.SetSlider("Master", 42);
        Assert.Equal("42", label.text);

        Host.Hover("Master");
        Host.Frames(10);
        Assert.Equal(1, label.color.a);
        slider.OnPointerDown(null);
        Host.Leave("Master");
        Host.Frames(10);
        Assert.Equal(1, label.color.a);
        slider.OnPointerUp(null);
        Host.Frames(15);
        Assert.Equal(0, label.color.a);
        Assert.Equal(new Vector3(0.7f, 0.7f, 1), label.transform.localScale);
    }

    [Fact]
    public void LockedFactionBlinksItsNotice()
    {
        OpenSandbox();
        Host.Click("Asian");
        Assert.NotNull(Host.Find("Locked"));
        // The notice must still show after 95 frames and be gone by 105.
        Host.Frames(95);
        Assert.NotNull(Host.Find("Locked"));
        Host.Frames(10);
        Assert.Null(Host.Find("Locked"));
    }

    [Fact]
    public void DisclaimerClosesWhenEnterIsReleased()
    {
        // While Enter is held the disclaimer stays open. It closes on the frame Enter is released,
        // and the main menu's Animator is then enabled.
        Input.SetKey(KeyCode.Return, true);
        Host.Frames(3);
        Assert.NotNull(Host.Find("Disclaimer"));
        Input.SetKey(KeyCode.Return, false);
        Host.Frames(1);
        Assert.Null(Host.Find("Disclaimer"));
        Assert.True(Host.Find("MainMenu").GetComponent<Animator>().enabled);
    }

    [Fact]
    public void WorldCanvasFollowsCameraAspect()
    {
        RectTransform canvas = Host.Find("WorldCanvas").GetComponent<RectTransform>();
        Host.Frames(1);
        // At 1920x1080 the width is 600·1920/1080 ≈ 1066.67. After the aspect is set to 1.5 and
        // the menu reopens, the size is 600·1.5 = 900 by 600.
        Assert.Equal(600 * 1920 / 1080f, canvas.sizeDelta.x, 2);
        OpenSandbox();
        Camera.main.aspect = 1.5f;
        Host.Click("BackButton");
        Assert.Equal(new Vector2(900, 600), canvas.sizeDelta);
    }

    [Fact]
    public void BattleUiShowsInBattleAndHidesOnMainSceneLoad()
    {
        OpenSandbox();
        Place(0, Red[0]);
        Place(0, Blue[0]);
        Assert.Null(Host.Find("BattleHUD"));
        Host.Click("StartButton");
        GameObject hud = Host.Find("BattleHUD");
        Assert.NotNull(hud);

        // Loading the Level scene leaves the HUD active. Reloading MainScene must then destroy it
        // or deactivate it.
        Engine.LoadScene("Level", 1, () => { });
        Host.Frames(1);
        Assert.True(hud.activeInHierarchy);
        MainScene.Load();
        Host.Frames(1);
        Assert.False(hud == null || hud.activeSelf);
    }

    [Fact]
    public void ChosenMapShowsInPlacement()
    {
        // The Map2 choice made on the main menu decides the ground in placement: Hills is present
        // and Field is absent.
        Host.Click("Map2");
        OpenSandbox();
        GameObject hills = Host.Find("Hills"), field = Host.Find("Field");
        MapSelector.mapNr = 1;
        Assert.NotNull(hills);
        Assert.Null(field);
    }
}
