// Stand-in for UnityEngine.Input: keyboard and mouse state that the host sets before each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Escape = 27,
		Plus = 43,
		Minus = 45,
		Alpha9 = 57,
		A = 97,
		C = 99,
		D = 100,
		F = 102,
		L = 108,
		P = 112,
		S = 115,
		V = 118,
		W = 119,
		KeypadMinus = 269,
		KeypadPlus = 270,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}

	public static class Input
	{
		static HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_previous = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; private set; }

		public static bool GetKey(KeyCode key) => s_held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => s_held.Contains(key) && !s_previous.Contains(key);
		public static bool GetKeyUp(KeyCode key) => !s_held.Contains(key) && s_previous.Contains(key);

		// Mouse buttons are the keys Mouse0, Mouse1, Mouse2.
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

		/// <summary>
		/// An axis that was never set gives 0 in this stub, while Unity throws an ArgumentException
		/// for an axis name that is not set up.
		/// </summary>
		public static float GetAxisRaw(string axisName) => s_axes.TryGetValue(axisName, out float v) ? v : 0f;

		public static void SetKey(KeyCode key, bool down)
		{
			if (down)
			{
				s_held.Add(key);
			}
			else
			{
				s_held.Remove(key);
			}
		}

		public static void SetMouseButton(int button, bool down)
		{
			SetKey(KeyCode.Mouse0 + button, down);
		}

		public static void SetMousePosition(Vector3 position)
		{
			mousePosition = position;
		}

		// Axes keep their value until the host sets them again.
		public static void SetAxis(string axisName, float value)
		{
			s_axes[axisName] = value;
		}

		internal static void EndFrame()
		{
			s_previous = new HashSet<KeyCode>(s_held);
		}

		internal static void Reset()
		{
			s_held.Clear();
			s_previous.Clear();
			s_axes.Clear();
			mousePosition = Vector3.zero;
		}
	}
}
