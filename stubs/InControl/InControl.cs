// Stand-in for the InControl input library: only the members that InputManager and the game's
// KeyboardAndMouseProfile use. A UnityInputDevice reads the engine stand-in's keys and mouse
// through its profile's mappings, once a frame, the first time a script asks for it.
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
	public enum InputControlType
	{
		DPadLeft, DPadRight, Action1, Action2, Action3, Action4, LeftBumper, RightBumper, LeftTrigger,
		RightTrigger, LeftStickButton, RightStickButton, RightStickX, RightStickY, Command, MiscButton
	}

	public class InputControl
	{
		public float Value { get; private set; }

		public bool IsPressed => Value != 0;

		// True only in the frame the control went down.
		public bool WasPressed { get; private set; }

		// True only in the frame the control came up.
		public bool WasReleased { get; private set; }

		internal void Update(float value)
		{
			bool wasPressed = IsPressed;
			Value = value;
			WasPressed = IsPressed && !wasPressed;
			WasReleased = wasPressed && !IsPressed;
		}
	}

	public class TwoAxisInputControl
	{
		public Vector2 Vector { get; internal set; }
	}

	public class InputDevice
	{
		readonly Dictionary<InputControlType, InputControl> m_controls = new Dictionary<InputControlType, InputControl>();

		public TwoAxisInputControl RightStick { get; } = new TwoAxisInputControl();

		public InputControl GetControl(InputControlType type)
		{
			if (!m_controls.TryGetValue(type, out InputControl control))
				m_controls[type] = control = new InputControl();
			return control;
		}

		public InputControl DPadLeft => GetControl(InputControlType.DPadLeft);
		public InputControl DPadRight => GetControl(InputControlType.DPadRight);
		public InputControl Action1 => GetControl(InputControlType.Action1);
		public InputControl Action2 => GetControl(InputControlType.Action2);
		public InputControl Action3 => GetControl(InputControlType.Action3);
		public InputControl Action4 => GetControl(InputControlType.Action4);
		public InputControl LeftBumper => GetControl(InputControlType.LeftBumper);
		public InputControl RightBumper => GetControl(InputControlType.RightBumper);
		public InputControl LeftTrigger => GetControl(InputControlType.LeftTrigger);
		public InputControl RightTrigger => GetControl(InputControlType.RightTrigger);
		public InputControl LeftStickButton => GetControl(InputControlType.LeftStickButton);
		public InputControl RightStickButton => GetControl(InputControlType.RightStickButton);

		internal virtual void Update() { }
	}

	// Reads the value of one key, button or axis.
	public delegate float InputControlSource();

	public class InputControlMapping
	{
		public InputControlType Target;
		public InputControlSource Source;
	}

	public class UnityInputDeviceProfile
	{
		public InputControlMapping[] ButtonMappings = new InputControlMapping[0];
		public InputControlMapping[] AnalogMappings = new InputControlMapping[0];

		// Pressed while any of the keys or mouse buttons is held.
		protected static InputControlSource KeyCodeButton(params KeyCode[] keys) => () => System.Array.Exists(keys, Input.GetKey) ? 1 : 0;

		protected static InputControlSource MouseXAxis => () => Input.GetAxis("Mouse X");

		protected static InputControlSource MouseYAxis => () => Input.GetAxis("Mouse Y");
	}

	public class UnityInputDevice : InputDevice
	{
		readonly UnityInputDeviceProfile m_profile;

		public UnityInputDevice(UnityInputDeviceProfile profile)
		{
			m_profile = profile;
		}

		internal override void Update()
		{
			foreach (InputControlMapping mapping in m_profile.ButtonMappings)
				GetControl(mapping.Target).Update(mapping.Source());
			foreach (InputControlMapping mapping in m_profile.AnalogMappings)
				GetControl(mapping.Target).Update(mapping.Source());
			RightStick.Vector = new Vector2(GetControl(InputControlType.RightStickX).Value, GetControl(InputControlType.RightStickY).Value);
		}
	}

	public static class InputManager
	{
		static InputDevice s_device;
		static int s_updatedFrame = -1;

		/// <summary>
		/// Keeps a single device and replaces any earlier one, where InControl keeps a list of
		/// attached devices.
		/// </summary>
		public static void AttachDevice(InputDevice device)
		{
			s_device = device;
			s_updatedFrame = -1;
		}

		/// <summary>
		/// Until a device is attached, s_device is null and reading this throws here, where
		/// InControl returns its null device instead.
		/// </summary>
		public static InputDevice ActiveDevice
		{
			get
			{
				if (s_updatedFrame != Time.frameCount)
				{
					s_updatedFrame = Time.frameCount;
					s_device.Update();
				}
				return s_device;
			}
		}
	}
}
