// Stand-ins for UnityEngine.Events: UnityAction delegates and UnityEvent listener lists.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public class UnityEvent
	{
		[SerializeField] List<UnityAction> m_calls = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			m_calls.Add(call);
		}

		/// <summary>
		/// Only listeners added at run time are called here, while Unity also runs persistent calls
		/// set in the Inspector.
		/// </summary>
		public void Invoke()
		{
			foreach (UnityAction call in m_calls.ToArray())
			{
				call();
			}
		}
	}

	[Serializable]
	public class UnityEvent<T0>
	{
		[SerializeField] List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			m_calls.Add(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in m_calls.ToArray())
			{
				call(arg0);
			}
		}
	}
}
