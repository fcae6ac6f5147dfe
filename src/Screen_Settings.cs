/*
 * Steps the settings tab with wraparound and keeps four players' controller configs in step with
 * the shared ControllerConfigType. SetIndicatedPlayer loads the chosen player's config into that
 * value, and NudgeControllerType changes it and writes it back to the same player.
 */
using UnityEngine;

public class Screen_Settings : MonoBehaviour
{
	public void NudgeTab(int dir)
	{
		// Adding tabCount before the modulo keeps the result non-negative when stepping back. For
		// example, tab 0 with dir −1 gives (0+5−1)%5 = 4.
		TWK.SettingsTab += tabCount + dir;
		TWK.SettingsTab %= tabCount;
	}

	public void SetIndicatedPlayer(int id)
	{
		TWK.IndicatedPlayer = id;
		// Ids outside 0–3 still become the indicated player but leave ControllerConfigType
		// unchanged.
		switch (id)
		{
			default:
				return;
			case 0:
				TWK.ControllerConfigType = TWK.P1ControllerConfig;
				return;
			case 1:
				TWK.ControllerConfigType = TWK.P2ControllerConfig;
				return;
			case 2:
				TWK.ControllerConfigType = TWK.P3ControllerConfig;
				return;
			case 3:
				TWK.ControllerConfigType = TWK.P4ControllerConfig;
				return;
		}
	}

	public void NudgeControllerType(int dir)
	{
		// There are three controller types. Adding 3 keeps the result non-negative, so type 0 with
		// dir −1 becomes 2.
		TWK.ControllerConfigType += dir + 3;
		TWK.ControllerConfigType %= 3;
		switch (TWK.IndicatedPlayer)
		{
			default:
				return;
			case 0:
				TWK.P1ControllerConfig = TWK.ControllerConfigType;
				return;
			case 1:
				TWK.P2ControllerConfig = TWK.ControllerConfigType;
				return;
			case 2:
				TWK.P3ControllerConfig = TWK.ControllerConfigType;
				return;
			case 3:
				TWK.P4ControllerConfig = TWK.ControllerConfigType;
				return;
		}
	}

	public int tabCount = 5;
}
