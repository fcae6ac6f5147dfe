using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Phone call after a promotion. It waits in Pump until the call UI sets a positive CallOutcome.
/// </summary>
public class F_CongratulatoryPhonecall : Flow {
	GameObject scrn;

	public F_CongratulatoryPhonecall() {

		// -1 means the call is still open. Pump acts only on values above 0.
		TWK.CallOutcome = -1;
		// In-call button set up - callee speaks, caller has one response and no hint
		TWK.PhoneButtonSet = 0;
		TWK.PhoneOpt1 = "[END_CALL]".Loc();

		// Randomly pick one of the hired crew
		List<StaffCharacter> callerOptions = new List<StaffCharacter>();
		// An id above 0 marks a hired member. If none are hired, the post's placeholder engineer
		// calls.
		if (CastList.inst.hiredCommercial.id > 0) {
			callerOptions.Add(CastList.inst.hiredCommercial);
			CastList.inst.hiredCommercial["RelMod"] = 1; }
		if (CastList.inst.hiredPitCrew.id > 0) {
			callerOptions.Add(CastList.inst.hiredPitCrew);
			CastList.inst.hiredPitCrew["RelMod"] = 1; }
		if (CastList.inst.hiredEngineer.id > 0) {
			callerOptions.Add(CastList.inst.hiredEngineer);
			CastList.inst.hiredEngineer["RelMod"] = 1; }

		// Starts the dialogue "Caller" field off at this person (the above is just convenience funcs to find the characters)
		if (callerOptions.Count == 0) callerOptions.Add(CastList.inst.hiredEngineer);
		ContextBox calleeBox = Context.Box("Caller", callerOptions[Random.Range(0, callerOptions.Count)]);

		// displayed happiness starts as real-happiness, but can fluctuate independently during the current conversation
		((BaseCharacter)calleeBox.unboxed).displayedHappiness = ((BaseCharacter)calleeBox.unboxed).happiness;

		// Phone menu - new call from same person
		scrn = MenuStack.SHideAndPush("Dialog_PhoneCall");
		scrn.SetChildText("Text_Body", "[SEASON_RESULT_GOOD]");

		TWK.RequestFalloutPerk = ""; // Don't first-time hint how to do a request! Anticipation at this point is *low*
	}

	public override Flow Pump() {
		// The save happens after the pop, once the call has been answered.
		if(TWK.CallOutcome > 0) {
			MenuStack.SPop(); // The call till screen
			CareerData.Save("");
			return new F_RaceEventsScreen(null, true);
		}
		return base.Pump();
	}
}
