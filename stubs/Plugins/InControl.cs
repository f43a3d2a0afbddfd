// Stand-in for InControl (controller input): one active device whose sticks and action buttons the host sets.
using UnityEngine;

namespace InControl
{
	public class InputControl
	{
		private float m_value;
		private bool m_changed;
		private bool m_pressedBefore;
		private int m_pressedFrame = -1;

		public bool IsPressed { get { return m_value > 0.5f; } }

		// True in the frame that first reads the control after the host pressed it.
		public bool WasPressed
		{
			get
			{
				if (m_changed)
				{
					m_changed = false;
					m_pressedFrame = IsPressed && !m_pressedBefore ? Engine.FrameCount : -1;
				}
				return m_pressedFrame == Engine.FrameCount;
			}
		}

		// Host side: the value the next frame sees; pressed above 0.5.
		public void SetValue(float value)
		{
			if (!m_changed)
			{
				m_pressedBefore = IsPressed;
				m_changed = true;
			}
			m_value = value;
		}

		public static implicit operator float(InputControl control)
		{
			return control.m_value;
		}
	}

	public class InputDevice
	{
		public InputControl LeftStickX { get; } = new InputControl();
		public InputControl LeftStickY { get; } = new InputControl();
		public InputControl Action1 { get; } = new InputControl();
		public InputControl Action2 { get; } = new InputControl();
	}

	public static class InputManager
	{
		// The host may put a fresh device in.
		public static InputDevice ActiveDevice { get; set; } = new InputDevice();
	}
}
