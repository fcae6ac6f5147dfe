/*
 * Handles a hired staff member quitting. CooledDown checks the engineer, commercial and pit crew
 * in that order and picks the first who is at risk and passes a quit roll. Execute shows their
 * leave call, removes them through CastList.StaffQuit and may set a phone fallout naming them.
 */
using System.Collections;
using UnityEngine;

public class StaffLeavingDroplet : CooldownDroplet
{
    [Header("Screen to display")]
    public GameObject callScreen;

    public int falloutPercentage = 100;

    private StaffCharacter disgruntled;

    public override bool CooledDown()
    {
        if (!base.CooledDown()) return false;

        // An id of 0 is an empty slot. The roll passes when 0–99 is below the role's quit chance,
        // so 0 never quits and 100 always does.
        if (CastList.inst.hiredEngineer.id != 0 && CastList.inst.hiredEngineer.quitRisk && UnityEngine.Random.Range(0, 100) < TWK.EngineerQuitChance)
        {
            this.disgruntled = CastList.inst.hiredEngineer;
            return true;
        }

        if (CastList.inst.hiredCommercial.id != 0 && CastList.inst.hiredCommercial.quitRisk && UnityEngine.Random.Range(0, 100) < TWK.CommercialQuitChance)
        {
            this.disgruntled = CastList.inst.hiredCommercial;
            return true;
        }

        if (CastList.inst.hiredPitCrew.id != 0 && CastList.inst.hiredPitCrew.quitRisk && UnityEngine.Random.Range(0, 100) < TWK.PitCrewQuitChance)
        {
            this.disgruntled = CastList.inst.hiredPitCrew;
            return true;
        }

        return false;
    }

    public override IEnumerator Execute()
    {
        TWK.CallOutcome = -1;

        TWK.PhoneOpt1 = "[STAFF_LEAVE_OKAY]".Loc();
        TWK.PhoneButtonSet = 0; // only option is "okay"

        this.disgruntled.quitRisk = false;

        // populate body text
        this.callScreen.SetChildText("Text_Body", "[STAFF_LEAVE_REQUEST]".Loc());

        // the leaving staff member is the caller
        Context.Box("Caller", disgruntled);
        UnityEngine.Debug.Log("Showing staff quit screen");
        MenuStack.SHideAndPush(this.callScreen);
        yield return new WaitUntil(() => TWK.CallOutcome > 0);

        // play a hangup sound for leave request
        Hullabaloo.AutoPlay("PhoneHangUpBad");
        MenuStack.SPop();

        // The member is removed only after the screen is popped. They stay boxed as the fallout
        // character when the fallout roll passes.
        CastList.inst.StaffQuit(this.disgruntled);

        if (UnityEngine.Random.Range(0, 100) < this.falloutPercentage)
        {
            TWK.PhoneCallFallout = "[STAFF_LEAVE_FALLOUT]";
            Context.Box("FalloutChar", this.disgruntled);
        }
    }
}
