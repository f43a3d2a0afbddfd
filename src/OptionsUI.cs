/*
 * Connects the options screen's widgets to the Options singleton. RefreshUI finds each control by
 * its child name under a "buttons" child and copies the current Options value into it. The public
 * setters are widget handlers that forward each change to the matching Options setter.
 * SubmitOptions asks Options to persist its values.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class OptionsUI : MonoBehaviour
{
	// Use this for initialization
	private void Start()
	{
		RefreshUI();

		Debug.Log("Finished loading options UI.");
	}
	
	public void RefreshUI()
	{
		Options options = Options.Instance;
		// Transform.FindChild returns null when no child has the given name, so renaming any of
		// these scene objects makes the lines below throw.
		Transform buttons = transform.FindChild("buttons");

		// Language
		buttons.FindChild("Language").GetComponent<Dropdown>().value = options.Language;

		// Sound
		buttons.FindChild("Master").GetComponent<Slider>().value = options.MasterVolume * 100;
		// Volumes are held as fractions and shown scaled by 100, so a master volume of 0.5 puts
		// its slider at 50.
		buttons.FindChild("Music").GetComponent<Slider>().value = options.MusicVolume * 100;
		buttons.FindChild("SFX").GetComponent<Slider>().value = options.EffectsVolume * 100;

		// Graphics
		buttons.FindChild("SSAO").GetComponent<ToggleButton>().SetToggle(options.SSAO);
		// SetToggle also pushes its value back into Options through ToggleButton's submit step, so
		// filling in the screen rewrites each graphics flag with the value just read.
		buttons.FindChild("AA").GetComponent<ToggleButton>().SetToggle(options.AntiAliasing);
		buttons.FindChild("DOF").GetComponent<ToggleButton>().SetToggle(options.DepthOfField);
		buttons.FindChild("BLOOM").GetComponent<ToggleButton>().SetToggle(options.Bloom);

		// Camera
		buttons.FindChild("FOV").GetComponent<Slider>().value = options.Fov;
		buttons.FindChild("Sens").GetComponent<Slider>().value = options.Sensitivity;
		buttons.FindChild("X").GetComponentInChildren<Toggle>().isOn = options.InvertedX;
		buttons.FindChild("Y").GetComponentInChildren<Toggle>().isOn = options.InvertedY;
	}
	
	public void SetLanguage(int index)
	{
		Localizer localizer = GameObject.Find("Localizer").GetComponent<Localizer>();

		// The event is sent before Options.Instance.SetLanguage so the "from" entries still hold
		// the language being replaced. Both indices are cast to the Localizer.Language enum to log
		// readable names.
		UnityEngine.Analytics.Analytics.CustomEvent("Changed Language", new System.Collections.Generic.Dictionary<string, object>()
			{
				{ "from_index", Options.Instance.Language },
				{ "to_index", index },
				{ "from_name", ((Localizer.Language)Options.Instance.Language).ToString() },
				{ "to_name", ((Localizer.Language)index).ToString() }
			});

		Options.Instance.SetLanguage(index);
	}
	
	public void SetMasterVolume(float value)
	{
		Options.Instance.SetMasterVolume(value);
	}
	
	public void SetMusicVolume(float value)
	{
		Options.Instance.SetMusicVolume(value);
	}
	
	public void SetEffectsVolume(float value)
	{
		Options.Instance.SetEffectsVolume(value);
	}
	
	public void SetSSAO(bool value)
	{
		Options.Instance.SetSSAO(value);
	}
	
	public void SetAntiAliasing(bool value)
	{
		Options.Instance.SetAntiAliasing(value);
	}
	
	public void SetDepthOfField(bool value)
	{
		Options.Instance.SetDepthOfField(value);
	}
	
	public void SetBloom(bool value)
	{
		Options.Instance.SetBloom(value);
	}
	
	public void SetFov(float value)
	{
		Options.Instance.SetFov(value);
	}
	
	public void SetSensitivity(float value)
	{
		Options.Instance.SetSensitivity(value);
	}
	
	public void SetInvertedX(bool value)
	{
		Options.Instance.SetInvertedX(value);
	}
	
	public void SetInvertedY(bool value)
	{
		Options.Instance.SetInvertedY(value);
	}
	
	public void SubmitOptions()
	{
		Options options = Options.Instance;
		options.SubmitPrefs();
		
		Debug.Log("Storing options");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
