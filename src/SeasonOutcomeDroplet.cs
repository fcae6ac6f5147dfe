/*
 * Shows an end-of-season phone call from a hired staff member whenever TWK.SeasonOutcome is
 * non-empty. Execute resets the call state and chooses the text and relationship reward. It
 * applies the reward to every hired staff member, boxes one of them as caller and waits on the
 * call screen until the player answers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SeasonOutcomeDroplet : CooldownDroplet
{
    public GameObject callScreen;

    private int reward;
    private string body;

    public override bool CooledDown()
    {
        if (TWK.SeasonOutcome != "") return true;
        return false;
    }

    private void ChooseCallContent()
    {
        // The reward starts at 0, so "NO WIN" gives no relationship bonus while "REPEAT WIN" gives
        // 2.
        this.reward = 0;

        switch (TWK.SeasonOutcome)
        {
            case "NO WIN":
                TWK.PhoneOpt1 = "[OKAY]".Loc();
                body = "[SEASON_RESULT_BAD]";
                break;
            case "REPEAT WIN":
                TWK.PhoneOpt1 = "[OKAY]".Loc();
                body = "[SEASON_RESULT_GOOD_REPEAT]";
                reward = 2;
                break;
        }

        // Clearing the outcome makes CooledDown return false again, so the call is not repeated.
        TWK.SeasonOutcome = "";
    }

    public override IEnumerator Execute()
    {
        TWK.CallOutcome = -1;
        TWK.PhoneButtonSet = 0;

        this.ChooseCallContent();

        List<StaffCharacter> boxedStaff = new List<StaffCharacter>();

        // An id above 0 marks a hired slot. Every hired member gets the same RelMod, not just the
        // one chosen as caller.
        if (CastList.inst.hiredCommercial.id > 0)
        {
            boxedStaff.Add(CastList.inst.hiredCommercial);
            CastList.inst.hiredCommercial["RelMod"] = this.reward;
        }

        if (CastList.inst.hiredPitCrew.id > 0)
        {
            boxedStaff.Add(CastList.inst.hiredPitCrew);
            CastList.inst.hiredPitCrew["RelMod"] = this.reward;
        }

        if (CastList.inst.hiredEngineer.id > 0)
        {
            boxedStaff.Add(CastList.inst.hiredEngineer);
            CastList.inst.hiredEngineer["RelMod"] = this.reward;
        }

        // select a random staff member
        if (boxedStaff.Count == 0) yield break;
        Context.Box("Caller", boxedStaff[UnityEngine.Random.Range(0, boxedStaff.Count)]);

        // populate body text
        this.callScreen.SetChildText("Text_Body", body.Loc());

        TWK.PhoneShowRel = 0;
        MenuStack.SHideAndPush(this.callScreen);

        // CallOutcome was set to -1 above, so this waits until the call screen writes a positive
        // answer.
        yield return new WaitUntil(() => TWK.CallOutcome > 0);

        // play a hangup sound
        if (this.reward <= 0) { Hullabaloo.AutoPlay("PhoneHangUpBad"); }
        else { Hullabaloo.AutoPlay("PhoneHangUpGood"); }

        MenuStack.SPop();
    }
}
