/*
 * Plays a phone call from an injured staff member. Fallout flags are cleared, an injured hired
 * staff member becomes the caller, and the call dialog is pushed. Pump waits for a positive call
 * outcome, then saves and opens the upgrades flow on tab 1.
 */
using UnityEngine;

public class F_InjuredStaffCall : Flow
{
	GameObject scrn;

	public F_InjuredStaffCall()
	{
		TWK.InterviewFallout = "";
		TWK.RivalPrankFallout = "";

		ContextBox staf = null;
		// The checks run in order, so when several are injured the last one wins: pit crew over
		// commercial over engineer.
		if (CastList.inst.hiredEngineer.injured > 0) { staf = Context.Box("Caller", CastList.inst.hiredEngineer); }
		if (CastList.inst.hiredCommercial.injured > 0) { staf = Context.Box("Caller", CastList.inst.hiredCommercial); }
		if (CastList.inst.hiredPitCrew.injured > 0) { staf = Context.Box("Caller", CastList.inst.hiredPitCrew); }

		TWK.CallOutcome = -1;
		TWK.PhoneButtonSet = 0;
		TWK.PhoneOpt1 = "[END_CALL]".Loc();

		((BaseCharacter)staf.unboxed).displayedHappiness = ((BaseCharacter)staf.unboxed).happiness;

		scrn = MenuStack.SHideAndPush("Dialog_PhoneCall");
		scrn.SetChildText("Text_Body", "[FALLOUT_STAFF_INJURED]".WithParams(((StaffCharacter)staf.unboxed).injured).Loc());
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
