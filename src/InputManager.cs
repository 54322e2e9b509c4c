/*
 * Turns the InControl active device into named driving actions that other scripts, such as
 * RoadManager and RadioScript, poll every frame. Update copies each control's state into
 * properties that only this class can set. The held flags stay true while a control is down, while
 * the WasPressed and WasReleased variants are true only on the frame the control changes. Toggles
 * like the radio or the door rely on those one-frame flags to fire once per press. Start attaches
 * a keyboard-and-mouse device, so the same properties also work without a gamepad.
 */
using UnityEngine;
using InControl;

public class InputManager : MonoBehaviour
{
    public bool TurnLeft { get; private set; }
    public bool TurnLeftWasReleased { get; private set; }
    public bool TurnLeftWasPressed { get; private set; }
    public bool TurnRight { get; private set; }
    public bool TurnRightWasPressed { get; private set; }
    public bool TurnRightWasReleased { get; private set; }
    public bool Horn { get; private set; }
    public bool Accelerate { get; private set; }
    public bool AcceleratorDownThisFrame { get; private set; }
    public bool AcceleratorUpThisFrame { get; private set; }
    public bool Brake { get; private set; }
    public bool BrakeDownThisFrame { get; private set; }
    public bool BrakeUpThisFrame { get; private set; }
    public bool FreeLookEnabled { get; private set; }
    public bool FreeLookDisabled { get; private set; }
    public Vector2 FreeLook { get; private set; }
    public bool OperateDoor { get; private set; }
    public bool HeadlightSwitch { get; private set; }
    public bool InteriorLightSwitch { get; private set; }
    public bool WiperToggle { get; private set; }
    public bool VisorToggle { get; private set; }
    public bool ShowHelp { get; private set; }
    public bool ToggleRadio { get; private set; }

    private void Start()
    {
        // Fully qualified because this class shares the name InputManager with the InControl
        // manager; the attached device can then become the ActiveDevice read in Update.
        InControl.InputManager.AttachDevice(new UnityInputDevice(new KeyboardAndMouseProfile()));
    }


    void Update()
    {
        var inputDevice = InControl.InputManager.ActiveDevice;

        TurnLeft = inputDevice.DPadLeft.IsPressed;
        TurnLeftWasPressed = inputDevice.DPadLeft.WasPressed;
        TurnLeftWasReleased = inputDevice.DPadLeft.WasReleased;

        TurnRight = inputDevice.DPadRight.IsPressed;
        TurnRightWasPressed = inputDevice.DPadRight.WasPressed;
        TurnRightWasReleased = inputDevice.DPadRight.WasReleased;

        Accelerate = inputDevice.Action1.IsPressed;
        AcceleratorDownThisFrame = inputDevice.Action1.WasPressed;
        AcceleratorUpThisFrame = inputDevice.Action1.WasReleased;

        Brake = inputDevice.Action2.IsPressed;
        BrakeDownThisFrame = inputDevice.Action2.WasPressed;
        BrakeUpThisFrame = inputDevice.Action2.WasReleased;

        OperateDoor = inputDevice.Action3.IsPressed;

        Horn = inputDevice.GetControl(InputControlType.LeftBumper).IsPressed;

        FreeLookEnabled = inputDevice.GetControl(InputControlType.Command).IsPressed;
        // True only on the frame Command is let go, while FreeLookEnabled covers every frame it is
        // held.
        FreeLookDisabled = inputDevice.GetControl(InputControlType.Command).WasReleased;
        FreeLook = inputDevice.RightStick.Vector;

        // Runs after the Action3 assignment, so OperateDoor ends each frame holding this one-frame
        // Action4 press, which RoadManager uses to flip the door once.
        OperateDoor = inputDevice.Action4.WasPressed;

        HeadlightSwitch = inputDevice.RightTrigger.WasPressed;
        InteriorLightSwitch = inputDevice.LeftTrigger.WasPressed;
        WiperToggle = inputDevice.RightStickButton.WasPressed;
        VisorToggle = inputDevice.LeftStickButton.WasPressed;
        ShowHelp = inputDevice.GetControl(InputControlType.MiscButton).IsPressed;

        ToggleRadio = inputDevice.RightBumper.WasPressed;
    }

}
