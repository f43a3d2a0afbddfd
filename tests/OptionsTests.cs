/*
 * Exercises the options menu end to end. It covers defaults written to PlayerPrefs at load,
 * sliders applied live to FMOD VCAs, and Submit persisting the values. Reloading restores them,
 * and the sandbox camera then takes its field of view and image effects from them. The last tests
 * cover mouse sensitivity with axis inversion and a language switch that retexts the scene and is
 * kept.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CinematicEffects;
using Xunit;

public class OptionsTests : Game
{
    /// <summary>
    /// Both helpers read live UI state; IsOn searches children because the Toggle sits below the
    /// named object.
    /// </summary>
    static float Value(string slider) => Host.Find(slider).GetComponent<Slider>().value;
    static bool IsOn(string toggle) => Host.Find(toggle).GetComponentInChildren<Toggle>().isOn;

    /// <summary>
    /// Looks up the VCA by path in the FMOD studio system and returns its current fader level.
    /// </summary>
    static float Fader(string path)
    {
        FMODUnity.RuntimeManager.StudioSystem.getVCA(path, out FMOD.Studio.VCA vca);
        vca.getFaderLevel(out float level);
        return level;
    }

    [Fact]
    public void ChangeSubmitRestartAndCameraUsesThem()
    {
        // Defaults of fov 80 and master 0.5 are already stored after the scene loads, and the
        // Master slider shows 0.5 as 50.
        Assert.Equal(80, PlayerPrefs.GetInt("fov"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("master_volume"));
        Host.Click("OptionsButton");
        Assert.Equal(50, Value("Master"));
        Assert.Equal(80, Value("FOV"));
        Assert.Equal("On", Host.Show("SSAO"));

        // Slider moves reach the VCAs before any Submit, so Master 30 gives a fader of 0.3. Submit
        // stores the FOV of 74.9 as the integer 74.
        Host.SetSlider("Master", 30);
        Host.SetSlider("SFX", 70);
        Host.SetSlider("FOV", 74.9f);
        Host.Click("SSAO");
        Host.Click("BLOOM");
        Host.SetToggle("X", true);
        Assert.Equal("Off", Host.Show("SSAO"));
        Assert.Equal(0.3f, Fader("vca:/Master"), 4);
        Assert.Equal(0.7f, Fader("vca:/Sound Effects"), 4);
        Host.Click("Submit");
        Assert.Equal(74, PlayerPrefs.GetInt("fov"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("master_volume"), 4);
        // Master is moved to 90 without a Submit, so after the reload the fader and slider still
        // read 0.3 and 30.
        Host.SetSlider("Master", 90);

        MainScene.Load();
        Assert.Equal(0.3f, Fader("vca:/Master"), 4);
        Host.Click("OptionsButton");
        Assert.Equal(30, Value("Master"), 3);
        Assert.Equal(74, Value("FOV"));
        Assert.Equal("Off", Host.Show("SSAO"));
        Assert.True(IsOn("X"));
        Host.Click("Back");
        // The sandbox camera uses the stored FOV, keeps SSAO and bloom switched off, and leaves
        // depth of field and anti-aliasing on.
        OpenSandbox();
        Camera cam = Camera.main;
        Assert.Equal(74, cam.fieldOfView);
        Assert.False(cam.GetComponent<AmbientOcclusion>().enabled);
        Assert.False(cam.GetComponent<Bloom>().enabled);
        Assert.True(cam.GetComponent<DepthOfField>().enabled);
        Assert.True(cam.GetComponent<AntiAliasing>().enabled);
    }

    [Fact]
    public void MissingKeysTakeDefaultsStoredOnesAreRead()
    {
        // A stored effects_volume of 0.2 shows as 20, bloom 0 shows Off and inv_y 5 reads as on.
        // Keys that were never set take their defaults, and fov 80 is written back.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetFloat("effects_volume", 0.2f);
        PlayerPrefs.SetInt("bloom", 0);
        PlayerPrefs.SetInt("inv_y", 5);
        MainScene.Load();
        Host.Click("OptionsButton");
        Assert.Equal(20, Value("SFX"), 3);
        Assert.Equal(50, Value("Master"));
        Assert.Equal("Off", Host.Show("BLOOM"));
        Assert.Equal("On", Host.Show("DOF"));
        Assert.True(IsOn("Y"));
        Assert.False(IsOn("X"));
        Assert.Equal(80, PlayerPrefs.GetInt("fov"));
    }

    [Fact]
    public void MouseLookUsesSensitivityAndInversion()
    {
        Host.Click("OptionsButton");
        // With sensitivity 3 and X inverted, one frame of positive mouse axes gives a yaw of 354,
        // a negative turn wrapped into 0..360, and a pitch of 39.
        Host.SetSlider("Sens", 3);
        Host.SetToggle("X", true);
        Host.Click("Back");
        OpenSandbox();
        Host.Key(KeyCode.F);
        Transform cam = Camera.main.transform;
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Mouse Y", 1);
        Host.Frames(1);
        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Mouse Y", 0);
        Assert.Equal(354, cam.eulerAngles.y, 2);
        Assert.Equal(39, cam.eulerAngles.x, 2);
    }

    [Fact]
    public void LanguageSwitchRetextsSceneAndIsKept()
    {
        Host.Click("OptionsButton");
        // Picking index 1 retexts the panel at once. After Submit and a reload the main menu uses
        // that language, and going back to index 0 retexts without a Submit.
        Host.SetDropdown("Language", 1);
        Assert.Equal("På", Host.Show("SSAO"));
        Host.Click("Submit");

        MainScene.Load();
        Host.Frames(1);
        Assert.Equal("Sandlåda", Host.Show("SandboxButton"));
        Host.Click("OptionsButton");
        Host.SetDropdown("Language", 0);
        Assert.Equal("On", Host.Show("SSAO"));
        Host.Click("Back");
        Assert.Equal("Options", Host.Show("OptionsButton"));
    }
}
