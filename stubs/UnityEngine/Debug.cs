// Stand-ins for UnityEngine.Debug (log to standard output, errors to standard error) and Gizmos (no-ops).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static string Text(object message) => message == null ? "Null" : message.ToString();

		public static void Log(object message)
		{
			Console.Out.WriteLine(Text(message));
		}

		/// <summary>
		/// The context is dropped, where Unity highlights that object in the editor when the
		/// message is clicked.
		/// </summary>
		public static void Log(object message, Object context)
		{
			Log(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(Text(message));
		}

		public static void LogError(object message, Object context)
		{
			LogError(message);
		}

		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine(exception);
		}

		public static void DrawLine(Vector3 start, Vector3 end)
		{
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
		{
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}
}
