/*
 * Loads the most recently used career slot, reloading globals around the reboot, before moving on
 * to game mode in career.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class F_TitleToGameModeSegue : F_Segue
{
	public F_TitleToGameModeSegue()
	{
		Tweaks.inst.LoadGlobals();
		CareerData.id = "Career" + TWK.MostRecentSlot;

		Persistent.inst.Reboot();
		Tweaks.inst.LoadGlobals();
		CareerData.Load();
	}
	protected override Flow MoveOn()
	{
		return new F_GameModeInCareer();
	}
}
