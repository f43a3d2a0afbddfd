// Stand-in for UnityEngine.MonoBehaviour and its coroutines (Coroutine, WaitForSeconds, WaitForEndOfFrame).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_live;
		internal bool m_started;

		// Runs the routine up to its first yield now; the loop resumes it later.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			World.Step(c);
			return c;
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly IEnumerator m_routine;
		internal int m_frame;
		internal float m_time;
		internal bool m_endOfFrame;
		internal bool m_stopped;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_routine = routine;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}
}
