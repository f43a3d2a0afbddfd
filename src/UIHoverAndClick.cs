using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Plays the shared menu sounds with no animation.
/// </summary>
public class UIHoverAndClick : MonoBehaviour, IPointerEnterHandler, IPointerUpHandler
{
	public void OnPointerEnter(PointerEventData eventData)
	{
		MenuSounds.Instance.Hover();
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		MenuSounds.Instance.Click();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
