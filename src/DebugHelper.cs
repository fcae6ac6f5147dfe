using UnityEngine;

/// <summary>
/// Debug shortcuts read from the keyboard.
/// </summary>
public static class DebugHelper
{
	/// <summary>
	/// True on the frame the key goes down while either Ctrl key is held.
	/// </summary>
	public static bool CtrlPress(KeyCode key)
	{
		if (!Input.GetKey(KeyCode.LeftControl) && !Input.GetKey(KeyCode.RightControl))
			return false;
		return Input.GetKeyDown(key);
	}
}
