/*
 * Plays the phone call for a pending request perk. The named perk gets a random cooldown, its
 * staff member becomes the caller, and the call text comes from the perk's fallout. Pump waits for
 * a positive outcome, then saves and opens the upgrades flow on tab 1.
 */
using System;
using UnityEngine;

public class F_ShowRequestFallout : Flow
{
	GameObject scrn;

	public F_ShowRequestFallout()
	{
		TWK.InterviewFallout = "";
		TWK.CallOutcome = -1;
		TWK.PhoneButtonSet = 0;
		TWK.PhoneOpt1 = "[END_CALL]".Loc();
		Perks.Perk perk = Perks.PerkRegistry.inst.GetPerkByName(TWK.RequestFalloutPerk);
		// Range with int arguments excludes 4, so the cooldown is 1, 2 or 3.
		perk.onCooldown = UnityEngine.Random.Range(1, 4);
		var mini = Context.Box("Caller", CastList.inst.GetHiredStaff(perk.staffType));
		((BaseCharacter)mini.unboxed).displayedHappiness = ((BaseCharacter)mini.unboxed).happiness;
		scrn = MenuStack.SHideAndPush("Dialog_PhoneCall");
		scrn.SetChildText("Text_Body", perk.Fallout());
		TWK.RequestFalloutPerk = "";
	}

	public override Flow Pump()
	{
		if (TWK.CallOutcome > 0)
		{
			MenuStack.SPop();
			CareerData.Save();
			TWK.PostRaceUpgradeTab = 1;
			return new F_ExitThroughGiftShop();
		}

		return base.Pump();
	}
}
