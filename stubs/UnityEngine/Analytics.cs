// Stand-ins for UnityEngine.Analytics (events are logged) and UnityEngine.Assertions.Comparers.FloatComparer.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		/// <summary>
		/// Only logs the event, where Unity Analytics would send it.
		/// </summary>
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Debug.Log("Analytics event " + customEventName + ": "
				+ string.Join(", ", eventData.Select(pair => pair.Key + " = " + pair.Value)));
		}
	}
}

namespace UnityEngine.Assertions.Comparers
{
	public class FloatComparer
	{
	}
}
