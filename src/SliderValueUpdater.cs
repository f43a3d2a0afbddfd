/*
 * Shows a slider's current value in a text label that is visible only while the pointer hovers
 * over the slider or presses it. The label starts fully transparent. Pointer enter tweens its
 * alpha to 1 and its scale to 1, and pointer exit tweens alpha to 0 and scale to 0.7, each over
 * 0.2 seconds. Every change of the slider value rewrites the label in the configured format.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SliderValueUpdater : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
	/// <summary>
	/// Passed to float.ToString, so a format of "0" shows a value of 50.4 as "50".
	/// </summary>
	[SerializeField] private string m_textFormat = string.Empty;
	[SerializeField] private Text m_sliderText;
	private MenuSounds m_menuSounds;

	private Slider m_slider;

	/// <summary>
	/// These flags stop a repeated enter or exit from restarting a tween that is already heading
	/// the same way.
	/// </summary>
	private bool m_isFadingIn;
	private bool m_isFadingOut;

	/// <summary>
	/// m_clicked keeps the label visible while the slider is pressed, and m_entered records whether
	/// the pointer is still over it when the press ends.
	/// </summary>
	private bool m_clicked = false;
	private bool m_entered = false;

	private Options m_options;

	// Use this for initialization
	private void Start()
	{
		m_slider = GetComponent<Slider>();
		Color initialColor = m_sliderText.color;
		m_sliderText.color = new Color(initialColor.r, initialColor.g, initialColor.b, 0.0f);
		m_menuSounds = GameObject.Find("MenuSounds").GetComponent<MenuSounds>();

		m_options = GameObject.Find("Options").GetComponent<Options>();

		m_slider.onValueChanged.AddListener(delegate { OnValueChanged(); });
		// OptionsUI may have set the value before this Start (it fills the sliders when the screen
		// opens), so the label shows it now.
		OnValueChanged();
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	public void OnValueChanged()
	{
		if (m_sliderText == null) return;
		if (m_slider == null) return;

		m_sliderText.text = m_slider.value.ToString(m_textFormat);
	}

	#region IPointers
	/// <summary>
	/// iTween calls this through the "onupdate" name on each frame of the tween, so renaming it or
	/// BounceTextScale stops the animation without a compile error.
	/// </summary>
	public void FadeTextAlphaUpdate(float alpha)
	{
		Color textColor = m_sliderText.color;
		m_sliderText.color = new Color(textColor.r, textColor.g, textColor.b, alpha);
	}
	
	public void BounceTextScale(Vector3 scale)
	{
		m_sliderText.transform.localScale = scale;
	}

	public void FadeTextAlphaComplete()
	{

	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		Color textColor = m_sliderText.color;

		m_entered = true;
		if (m_isFadingIn)
		{
			return;
		}
		
		iTween.ValueTo(m_sliderText.gameObject,
		               iTween.Hash("from", textColor.a,
		            "to", 1.0f,
		            "onupdatetarget", gameObject,
		            "onupdate", "FadeTextAlphaUpdate",
		            "time", 0.2f,
		            "easetype", iTween.EaseType.linear));
		
		iTween.ValueTo(m_sliderText.gameObject,
		               iTween.Hash("from", m_sliderText.transform.localScale,
		            "to", new Vector3(1.0f, 1.0f, 1.0f),
		            "onupdatetarget", gameObject,
		            "onupdate", "BounceTextScale",
		            "time", 0.2f,
		            "easetype", iTween.EaseType.easeOutBounce));
		
		m_menuSounds.Hover();
		
		m_isFadingOut = false;
		m_isFadingIn = true;
	}
	
	public void OnPointerExit(PointerEventData eventData)
	{
		Color textColor = m_sliderText.color;
		
		m_entered = false;
		if (m_isFadingOut)
		{
			return;
		}
		
		// While the slider is pressed, leaving it does not hide the label. m_isFadingOut stays
		// false, so the later call from OnPointerUp passes both guards and runs the fade-out.
		if (m_clicked)
		{
			return;
		}
		
		iTween.ValueTo(m_sliderText.gameObject,
		               iTween.Hash("from", textColor.a,
		            "to", 0.0f,
		            "onupdatetarget", gameObject,
		            "onupdate", "FadeTextAlphaUpdate",
		            "time", 0.2f,
		            "easetype", iTween.EaseType.linear));
		
		iTween.ValueTo(m_sliderText.gameObject,
		               iTween.Hash("from", m_sliderText.transform.localScale,
		            "to", new Vector3(0.7f, 0.7f, 1),
		            "onupdatetarget", gameObject,
		            "onupdate", "BounceTextScale",
		            "time", 0.2f,
		            "easetype", iTween.EaseType.easeOutBounce));

		m_isFadingIn = false;
		m_isFadingOut = true;
	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		m_clicked = true;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		m_clicked = false;
		m_menuSounds.Click();

		// Covers a press that drags off the slider and releases outside it: this hides the label
		// that the earlier exit left visible.
		if (!m_entered)
		{
			OnPointerExit(null);
		}
	}
	#endregion IPointers
}
