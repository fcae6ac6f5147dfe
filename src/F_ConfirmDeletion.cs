/*
 * Asks the player to confirm wiping a save slot. Confirming deletes every player file key that
 * starts with Career plus the slot, writes helmet 62 back for that slot, saves, and returns to
 * slot select. Backing out resumes the flow it came from.
 */
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class F_ConfirmDeletion : Flow
{
	Flow returnTo;
    String slot;
	public F_ConfirmDeletion(Flow from, string slot)
	{
		returnTo = from;
        this.slot = slot;
		MenuStack.SHideAndPush("Dialog_Warning");
	}

	public override Flow Message(Packet pack)
	{
		switch (pack.name)
		{
			case "MenuPop":
				MenuStack.SPop();
				return returnTo.Resume();
			case "Confirm":
				PlayerFile.DeleteAllKeysStartingWith("Career" + slot);
                Tweaks.SetInt("Slot"+slot+"Helmet", 62);
                PlayerFile.Save();

                CareerData.RefreshTweaks();
                
				return new F_SaveSlotSelect();
		}

		return base.Message(pack);
	}
}
