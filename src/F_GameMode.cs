/*
 * Shows the mode select screen on a reset menu stack after refreshing the save slot previews, with
 * mouse UI on and career elements hidden. Race events, multiplayer and save slots each segue into
 * scene 2. MenuPop loads scene 0 and returns null.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using Newtonsoft.Json;
using Rewired;

public class F_GameMode : Flow
{
	public F_GameMode()
	{
		F_SaveSlotSelect.ReadySlots();
		MenuStack.ResetStack("Screen_Mode_Select");
		UISettings.uiWantsMouse = true;
        TWK.BGFlag = "ON";
        TWK.ShowCareerElements = 0;
		Debug.LogWarning("F_GameMode ShowCareerElements[" + TWK.ShowCareerElements + "]");

	}

	public override Flow Message(Packet pack)
	{
        
        Debug.Log("GOT MSG["+pack.name+"]");
		switch (pack.name)
		{
			case "MenuPop": SceneManager.LoadScene(0); return null;
			case "GoToMenu_Screen_Race_Events": return new F_ProfileToRaceEventsScreenSegue().Scene(2);
			case "GoToMenu_Screen_Multiplayer": return new F_ProfileToMultiplayerScreenSegue().Scene(2, true);
			case "GoToMenu_Screen_Save_Slots": return new F_ProfileToRaceEventsScreenSegue().Scene(2);
		}
		return this;
	}
}
