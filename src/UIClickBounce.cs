/*
 * Gives a UI element a bouncing scale response to the pointer. It grows to 1.1 on hover and
 * returns to 1 on exit. On release it overshoots to 1.2 and then settles back at the hover size.
 * Each step is a 0.1 second iTween value tween whose updates set the scale through
 * BounceTextScale.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIClickBounce : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// iTween calls this through the "onupdate" name, so the method name must match the strings in
	/// the tween hashes.
	/// </summary>
	public void BounceTextScale(Vector3 scale)
	{
		transform.localScale = scale;
	}
	
	/// <summary>
	/// Runs through "oncomplete" when the release bounce ends. It also resets z to 1, because that
	/// bounce scales z to 1.2 while the hover and exit tweens keep z at 1.
	/// </summary>
	void OnComplete()
	{
		iTween.ValueTo(gameObject,
		               iTween.Hash("from", transform.localScale,
		            "to", new Vector3(1.1f, 1.1f, 1),
		            "onupdatetarget", gameObject,
		            "onupdate", "BounceTextScale",
		            "time", 0.1f,
		            "easetype", iTween.EaseType.easeOutBounce));
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		
	}
	
	public void OnPointerEnter(PointerEventData eventData)
	{
		iTween.ValueTo(gameObject,
		               iTween.Hash("from", transform.localScale,
		            "to", new Vector3(1.1f, 1.1f, 1),
		            "onupdatetarget", gameObject,
		            "onupdate", "BounceTextScale",
		            "time", 0.1f,
		            "easetype", iTween.EaseType.easeOutBounce));
	}
	
	public void OnPointerExit(PointerEventData eventData)
	{
		iTween.ValueTo(gameObject,
		               iTween.Hash("from", transform.localScale,
		            "to", new Vector3(1, 1, 1),
		            "onupdatetarget", gameObject,
		            "onupdate", "BounceTextScale",
		            "time", 0.1f,
		            "easetype", iTween.EaseType.easeOutBounce));
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		// Bounces up to 1.2 before OnComplete settles it back at the 1.1 hover size.
		iTween.ValueTo(gameObject,
		               iTween.Hash("from", transform.localScale,
		            "to", new Vector3(1.2f, 1.2f, 1.2f),
		            "onupdatetarget", gameObject,
		            "onupdate", "BounceTextScale",
		            "oncompletetarget", gameObject,
		            "oncomplete", "OnComplete",
		            "time", 0.1f,
		            "easetype", iTween.EaseType.easeOutBounce));
	}
}
