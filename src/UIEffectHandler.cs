/*
 * Coroutines that blink an object by flipping its active state, waiting the given seconds and
 * flipping it back. The second one also sends the named message to a target before restoring the
 * object.
 */
using UnityEngine;
using System.Collections;

public class UIEffectHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public IEnumerator BlinkObject(GameObject go, float seconds, string message)
	{
		go.SetActive(!go.activeSelf);
		yield return new WaitForSeconds(seconds);
		go.SetActive(!go.activeSelf);
	}

	public IEnumerator BlinkObjectMessage(GameObject go, float seconds, string message, GameObject target)
	{
		go.SetActive(!go.activeSelf);
		yield return new WaitForSeconds(seconds);
		target.SendMessage(message);
		go.SetActive(!go.activeSelf);
	}
}
