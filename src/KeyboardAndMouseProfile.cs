/*
 * Builds the table that turns held keys and mouse motion into the controller controls the game
 * reads. Once a frame, a UnityInputDevice calls each button mapping's Source and then each analog
 * one, stores each value in the control named by Target, and combines RightStickX and RightStickY
 * into RightStick. A button reads 1 while any of its keys is held, for example Action1 on W or the
 * up arrow.
 */
using UnityEngine;
using InControl;

/// <summary>
/// The game's key bindings for InputManager. Action3 has no key; the right mouse button enables
/// free look and the mouse's motion drives it.
/// </summary>
public class KeyboardAndMouseProfile : UnityInputDeviceProfile
{
	public KeyboardAndMouseProfile()
	{
		// Two keys on one mapping act as one button: DPadLeft reads as released only when the last
		// of A and LeftArrow comes up.
		ButtonMappings = new[]
		{
			new InputControlMapping { Target = InputControlType.DPadLeft, Source = KeyCodeButton(KeyCode.A, KeyCode.LeftArrow) },
			new InputControlMapping { Target = InputControlType.DPadRight, Source = KeyCodeButton(KeyCode.D, KeyCode.RightArrow) },
			new InputControlMapping { Target = InputControlType.Action1, Source = KeyCodeButton(KeyCode.W, KeyCode.UpArrow) },
			new InputControlMapping { Target = InputControlType.Action2, Source = KeyCodeButton(KeyCode.S, KeyCode.DownArrow) },
			new InputControlMapping { Target = InputControlType.Action4, Source = KeyCodeButton(KeyCode.E) },
			new InputControlMapping { Target = InputControlType.LeftBumper, Source = KeyCodeButton(KeyCode.H) },
			new InputControlMapping { Target = InputControlType.LeftTrigger, Source = KeyCodeButton(KeyCode.L) },
			new InputControlMapping { Target = InputControlType.RightTrigger, Source = KeyCodeButton(KeyCode.F) },
			new InputControlMapping { Target = InputControlType.RightBumper, Source = KeyCodeButton(KeyCode.R) },
			new InputControlMapping { Target = InputControlType.RightStickButton, Source = KeyCodeButton(KeyCode.Q) },
			new InputControlMapping { Target = InputControlType.LeftStickButton, Source = KeyCodeButton(KeyCode.V) },
			new InputControlMapping { Target = InputControlType.Command, Source = KeyCodeButton(KeyCode.Mouse1) },
			new InputControlMapping { Target = InputControlType.MiscButton, Source = KeyCodeButton(KeyCode.F1) },
		};

		// Mouse motion passes through unscaled, so a motion of (3, -2) gives RightStick (3, -2)
		// for every frame it stays set.
		AnalogMappings = new[]
		{
			new InputControlMapping { Target = InputControlType.RightStickX, Source = MouseXAxis },
			new InputControlMapping { Target = InputControlType.RightStickY, Source = MouseYAxis },
		};
	}
}
