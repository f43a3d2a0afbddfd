/*
 * A button that flips a boolean graphics setting on each pointer release and shows the localized
 * "on" or "off" phrase in its "Value" child text. It pushes each new value into the Options
 * singleton according to its ToggleType.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ToggleButton : MonoBehaviour, IPointerUpHandler
{
	[SerializeField] private ToggleType m_toggleType;
	private Text m_valueText;
	private Localizer m_localizer;

	public bool Value { set; get; }
	
	/// <summary>
	/// The lookups run in Awake so they are ready before any Start, including the one in OptionsUI,
	/// calls SetToggle.
	/// </summary>
	private void Awake()
	{
		m_localizer = GameObject.Find("Localizer").GetComponent<Localizer>();
		m_valueText = transform.FindChild("Value").GetComponent<Text>();
	}

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	public void OnToggle()
	{
		Value = !Value;
		if (m_valueText == null)
		{
			Debug.LogError("Could not find value text");	
		}
		m_valueText.text = Value ? m_localizer.GetSinglePhrase("on") : m_localizer.GetSinglePhrase("off");
		SubmitValue();
	}
	
	public void SetToggle(bool toggle)
	{
		Value = toggle;
		m_valueText.text = Value ? m_localizer.GetSinglePhrase("on") : m_localizer.GetSinglePhrase("off");
		
		SubmitValue();
	}

	#region IPointers
	public void OnPointerUp(PointerEventData eventData)
	{
		OnToggle();
	}
	#endregion IPointers

	#region helpers
	/// <summary>
	/// Only AA, BLOOM, DOF and SSAO map to an Options setter; any other ToggleType leaves Options
	/// unchanged.
	/// </summary>
	private void SubmitValue()
	{
		switch (m_toggleType)
		{
			case ToggleType.AA:
				Options.Instance.SetAntiAliasing(Value);
				break;
			case ToggleType.BLOOM:
				Options.Instance.SetBloom(Value);
				break;
			case ToggleType.DOF:
				Options.Instance.SetDepthOfField(Value);
				break;
			case ToggleType.SSAO:
				Options.Instance.SetSSAO(Value);
				break;
		}
	}
	#endregion helpers
}
