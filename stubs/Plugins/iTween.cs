// Stand-in for iTween (tweening plug-in): ValueTo of a float or Vector3, written from its two callers.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBounce }

	private Hashtable m_args;
	private float m_elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	// Adds a tween to the target; it sends the value to "onupdate" each frame and calls "oncomplete" at the end.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().m_args = args;
	}

	private void Update()
	{
		m_elapsed += Time.deltaTime;
		float time = (float)m_args["time"];
		bool done = m_elapsed >= time;
		float t = done ? 1f : Ease((EaseType)m_args["easetype"], m_elapsed / time);

		object from = m_args["from"];
		object to = m_args["to"];
		object value;
		if (done)
			value = to;
		else if (from is Vector3)
			value = Vector3.Lerp((Vector3)from, (Vector3)to, t);
		else
			value = (float)from + ((float)to - (float)from) * t;

		Send("onupdate", "onupdatetarget", value);
		if (done)
		{
			Send("oncomplete", "oncompletetarget", null);
			Destroy(this);
		}
	}

	private void Send(string methodKey, string targetKey, object value)
	{
		string method = m_args[methodKey] as string;
		if (method == null) return;
		GameObject target = (m_args[targetKey] as GameObject) ?? gameObject;
		if (value == null)
			target.SendMessage(method);
		else
			target.SendMessage(method, value);
	}

	private static float Ease(EaseType ease, float t)
	{
		if (ease == EaseType.linear) return t;
		// Bounce-out: four parabolic arcs that land on 1.
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
