/*
 * Chooses between controller and keyboard button hints. RefreshHintTwk sets ControllerHintsMode to
 * 1 on desktop platforms that report no joysticks, and to 0 in every other case. Initialise shows
 * the object only when that mode equals showIfInput (Controller is 0, Keyboard is 1). Because Pump
 * is empty, visibility changes only on Initialise.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetGelDotVisByInputController : Doodad
{
	public static void RefreshHintTwk()
	{
		// Platforms other than desktop keep mode 0, the controller hints.
		TWK.ControllerHintsMode = 0;
		RuntimePlatform runtimePlatform = Application.platform;

        if (runtimePlatform == RuntimePlatform.OSXEditor || runtimePlatform == RuntimePlatform.OSXPlayer || runtimePlatform == RuntimePlatform.WindowsPlayer || runtimePlatform == RuntimePlatform.WindowsEditor || runtimePlatform == RuntimePlatform.LinuxPlayer || runtimePlatform == RuntimePlatform.LinuxEditor)
        {
            if (Input.GetJoystickNames().Length == 0)
            {
                TWK.ControllerHintsMode = 1;
            }
            else
            {
                TWK.ControllerHintsMode = 0;
            }
        }
    }

	public static bool UsingKeyboard()
	{
		return TWK.ControllerHintsMode == 1;
	}

	public override void Pump()
	{
	}

    public override void Initialise()
    {
        bool value = TWK.ControllerHintsMode == (int)showIfInput;
        base.gameObject.SetActive(value);
    }

	public SetGelDotVisByInputController.InputType showIfInput;

	/// <summary>
	/// Tooltip explaining that this doodad cannot be combined with SetGelDotVis and how to write
	/// the same check as a ControllerHintsMode condition there.
	/// </summary>
	public const string ErrorTooltip = "Can't use this Doodad with SetGetDotVis. Only one Doodad can control visibility. \nYou can include Input control checks in the SetGetDotVis doodad doing the twk checks \n > 'ControllerHintsMode=0' for controller or \n > 'ControllerHintsMode=1' for keyboard ";

	public enum InputType
	{
		Controller,
		Keyboard
	}
}
