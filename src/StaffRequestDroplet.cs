/*
 * Runs a staff member's paid request tied to one of the tier's active perks. CooledDown gathers
 * perks that are present and off cooldown, picks one at random and boxes the hired staff of that
 * perk's type as the caller. It passes only if that role is filled, the cost is affordable, the
 * race is normal and the base cooldown allows. Execute shows the perk's request text, waits for
 * the answer and applies the accept or reject relationship modifier. A refusal may also record the
 * perk as fallout.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class StaffRequestDroplet : CooldownDroplet
{
    [Header("Screen to display")]
    public GameObject requestScreen;
    int requestAmount;
    public int falloutChance = 100;
    /// <summary>
    /// Chosen in CooledDown and read by Execute, along with caller and requestAmount.
    /// </summary>
    Perks.Perk chosenPerk;
    ContextBox caller;

    public override bool CooledDown()
    {

        List<Perks.Perk> chooseFrom = new List<Perks.Perk>();
        foreach (Perks.Perk p in CONT.Tier.activePerks)
        {
            // Skips entries that test false, then any with a nonzero cooldown.
            if (!p) continue;
            if (p.onCooldown != 0) continue;
            chooseFrom.Add(p);
        }
        if (chooseFrom.Count == 0) return false;
        // Reseeding with the frame count resets Unity's global random state, which later Random
        // calls also use.
        Random.InitState(Time.frameCount);
        chosenPerk = chooseFrom[Random.Range(0, chooseFrom.Count)];

        switch (chosenPerk.staffType)
        {
            case CastList.CharType.Engineer:
                // The caller is boxed into the context even when a later check fails.
                caller = Context.Box("Caller", CastList.inst.hiredEngineer);
                break;
            case CastList.CharType.Commercial:
                caller = Context.Box("Caller", CastList.inst.hiredCommercial);
                break;
            case CastList.CharType.PitCrew:
                caller = Context.Box("Caller", CastList.inst.hiredPitCrew);
                break;
        }

        // Id 0 means the role is unfilled, so there is no one to make the call.
        if (((StaffCharacter)caller.unboxed).id == 0)
        {
            return false;
        }


        // Execute shows this same cost on the pay button, so passing here means the player can
        // meet it.
        requestAmount = Economy.StaffRequestCost(TWK.LeagueNumber);
        Debug.Log("CHECKING REQUEST: " + requestAmount + " / BUX: " + TWK.Bux);
        if (requestAmount > TWK.Bux) 
        {
            return false; //don't show if we can't afford it
        }
        Debug.Log("Should not get here if request more than bux.");

        if (CONT.WorldEvent.raceType != "NormalRace")
        {
            return false;
        }

        if (!base.CooledDown())
        {
            return false;
        }
        return true;
    }

    override public IEnumerator Execute()
    {

        TriggerCooldown();

        TWK.CallOutcome = -1;

        TWK.PhoneButtonSet = 1;
        TWK.PhoneOpt1 = "[DEMAND_PAY]".WithParams(requestAmount).Loc();
        TWK.PhoneOpt2 = "[DEMAND_REFUSE]".Loc();
        TWK.PhoneShowRel = 1;
        TWK.HeaderBux = 1;
        requestScreen.SetChildText("Text_Body", chosenPerk.Request());
        Debug.Log("Showing Request Screen");
        Debug.Log("DISPLAYING REQUEST: " + requestAmount + " / BUX: " + TWK.Bux);
        Debug.Log("Should not get here if request more than bux.");

        MenuStack.SHideAndPush(requestScreen);

        // Waits for the phone screen to set a positive CallOutcome; 1 pays and anything else
        // refuses.
        yield return new WaitUntil(() => TWK.CallOutcome > 0);

        if (TWK.CallOutcome == 1)
        {
            Hullabaloo.AutoPlay("PhoneHangUpGood");
            TWK.Bux -= requestAmount;
            caller["RelMod"] = TWK.StaffRequestAcceptBoost;
        }
        else
        {
            Hullabaloo.AutoPlay("PhoneHangUpBad");
            caller["RelMod"] = TWK.StaffRequestRejectBoost;
            // On refusal, a roll below falloutChance stores the perk name as fallout; otherwise
            // the fallout is cleared.
            if (Random.Range(0, 100) < falloutChance)
            {
                TWK.RequestFalloutPerk = chosenPerk.name;
            }
            else
            {
                TWK.RequestFalloutPerk = "";
            }
        }

        yield return new WaitForSeconds(2.0f);

        MenuStack.SPop();
    }
}
