/*
 * Fills empty staff roles and sometimes offers to replace a filled one. CooledDown uses up the
 * cooldown whenever the base check passes. It then fires if the engineer, commercial or pit-crew
 * slot has id 0, or else with chanceOfRandomOffer percent. Execute runs HireStaff's welcome call
 * for each vacancy in that order, and only when none was empty does it run OfferReplacementStaff
 * for a random role. That paid phone offer sets the candidate's happiness, spends money and
 * records a fallout. Both calls sort copies of the cast lists by happiness and block until
 * TWK.CallOutcome turns positive.
 */
using MoonSharp.Interpreter;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewStaffDroplet : CooldownDroplet
{
    public GameObject callScreen;
    /// <summary>
    /// Percent chance, tested as Random.Range(0,100) below it, of an offer when all roles are
    /// filled; 10 gives 10 in 100.
    /// </summary>
    public int chanceOfRandomOffer = 10;
    /// <summary>
    /// Percent chance that an accepted replacement leaves an angry ex-staff fallout rather than a
    /// poached one; at 100 it is always the ex-staff one.
    /// </summary>
    public int chanceOfFallout = 100;
    public GameObject callCompareScreen;

    public override bool CooledDown()
    {
        //if we have all 3 staff, only do a fraction of the time
        if (!base.CooledDown()) 
        {
            return false;
        }

        // The cooldown is triggered before deciding, so a failed random roll still uses it up.
        TriggerCooldown();

        if (CastList.inst.hiredEngineer.id==0) 
        {
            return true;
        }

        if (CastList.inst.hiredCommercial.id==0) 
        {
            return true;
        }

        if (CastList.inst.hiredPitCrew.id==0) 
        {
            return true;
        }

        if (Random.Range(0,100)< chanceOfRandomOffer) 
        {
            return true;
        }

        return false;
    }
    override public IEnumerator Execute()
    {
        // Stays true only when no vacancy was filled, which is the case that offers a replacement
        // instead.
        bool done = true;
        TWK.PhoneShowRel = 1;

        if (CastList.inst.hiredEngineer.id == 0)
        {
            // Copied so the happiness sort inside HireStaff does not reorder the cast list itself.
            List<StaffCharacter> candidates = new List<StaffCharacter>(CastList.inst.engineers);
            yield return HireStaff(candidates);
            done = false;
        }

        if (CastList.inst.hiredCommercial.id == 0)
        {
            List<StaffCharacter> candidates = new List<StaffCharacter>(CastList.inst.commercialManagers);
            yield return HireStaff(candidates);
            done = false;
        }

        if (CastList.inst.hiredPitCrew.id == 0)
        {
            List<StaffCharacter> candidates = new List<StaffCharacter>(CastList.inst.pitCrew);
            yield return HireStaff(candidates);
            done = false;
        }

        if (done)
        {
            // Integer range 0 to 2 picks one of the three roles evenly.
            switch (Random.Range(0, 3))
            {
                case 0:
                    yield return OfferReplacementStaff(CastList.inst.hiredEngineer, new List<StaffCharacter>(CastList.inst.engineers), "[ENGINEER_JOB]");
                    break;

                case 1:
                    yield return OfferReplacementStaff(CastList.inst.hiredCommercial, new List<StaffCharacter>(CastList.inst.commercialManagers), "[COMMERCIAL_JOB]");
                    break;

                case 2:
                    yield return OfferReplacementStaff(CastList.inst.hiredPitCrew, new List<StaffCharacter>(CastList.inst.pitCrew), "[PITCREW_JOB]");
                    break;
            }
        }
    }

    IEnumerator OfferReplacementStaff(StaffCharacter currentHire, List<StaffCharacter> candidates, string staffType)
    {
        // Every candidate except the current hire gains 0 to 0.5 happiness, capped at 3; for
        // example 2.8 plus 0.4 becomes 3.
        foreach (StaffCharacter sc in candidates)
        {
            if (sc != currentHire)
            {
                sc.happiness = Mathf.Min(3f, sc.happiness + Random.Range(0f, 0.5f));
            }
        }
        //sort the candidate list by happiness, so hire the most suitable candidate
        candidates.Sort(delegate (StaffCharacter a, StaffCharacter b)
        {
            // Comparing bb to aa sorts in descending order, so the happiest candidate comes first.
            float aa = a.happiness;
            float bb = b.happiness;
            return bb.CompareTo(aa);
        });

        //get the first candidate who is not the current hire
        StaffCharacter hire = null;
        foreach (StaffCharacter c in candidates)
        {
            // Entries with an id of 0 or below are skipped, and the current hire is never offered
            // as their own replacement.
            if (c.id <= 0) continue;
            if (c == currentHire) continue;
            hire = c;
            break;
        }

        // The chosen prospect's happiness is reset to 2 before the call, whatever the bump above
        // made it.
        hire.happiness = 2.0f;

        TWK.CallOutcome = -1;
        // The cost depends on the league number and drives both the button label and whether
        // paying is allowed.
        int cost = Economy.StaffRequestCost(TWK.LeagueNumber);

        // Set 1 is used here with two options; HireStaff uses set 0 with only PhoneOpt1.
        TWK.PhoneButtonSet = 1;

        // Index 0 to 8 picks one of the first nine teams as the rival named in the call and in one
        // fallout case.
        TeamData rivalTeam = TWK.RaceData.teamsInRace[Random.Range(0, 9)];
        Context.Box("RivalTeam", rivalTeam);
        Context.Box("Caller", hire);
        Context.Box("CurrentStaff", currentHire);
        TWK.PhoneOpt1 = "[HIRE_NEW_STAFF]".WithParams(cost).Loc();
        TWK.PhoneOpt2 = "[REJECT_NEW_STAFF]".Loc();

        callCompareScreen.SetChildText("Text_Body", hire["ProspectCall"].ToString().Loc());
        Debug.Log("Showing staff replace screen");

        MenuStack.SHideAndPush(callCompareScreen);
        Button payButton = callCompareScreen.FindInChildren("2 Button Layout").GetComponentInChild<Button>("Button1");
        // The pay button is found under callCompareScreen, the screen being shown.
        payButton.interactable = TWK.Bux >= cost;

        // Blocks until the phone screen sets CallOutcome; 1 accepts and any other positive value
        // declines.
        yield return new WaitUntil(() => TWK.CallOutcome > 0);

        if (TWK.CallOutcome == 1)
        {
            Hullabaloo.AutoPlay("PhoneHangUpGood");
            // The prospect is passed to StaffHire, and the hidden full name of what it returns is
            // kept as the fallout caller.
            TWK.PhoneFalloutCaller = CastList.inst.StaffHire(hire).fullNameHidden;
            hire.happiness = 3;
            TWK.Bux -= cost;

            // A roll below chanceOfFallout gives the ex-staff fallout; otherwise it is a
            // poached-staff fallout and the caller becomes the rival team's name.
            if (Random.Range(0, 100) < chanceOfFallout)
            {
                TWK.PhoneCallFallout = "ANGRY EX STAFF";
            }
            else
            {
                TWK.PhoneCallFallout = "ANGRY POACHED STAFF";
                TWK.PhoneFalloutCaller = rivalTeam.teamName;
            }
        }
        else
        {
            Hullabaloo.AutoPlay("PhoneHangUpBad");
            // A refused prospect drops to -2 happiness, pushing them down the next sort.
            hire.happiness = -2;
        }

        yield return new WaitForSeconds(2.0f);

        MenuStack.SPop();
    }

    IEnumerator HireStaff(List<StaffCharacter> candidates)
    {

        foreach (StaffCharacter sc in candidates)
        {
            // Unlike the replacement offer, every candidate here gets the 0 to 0.5 bump, capped at
            // 3.
            sc.happiness = Mathf.Min(3f, sc.happiness + Random.Range(0f, 0.5f));
        }
        //sort the candidate list by happiness, so hire the most suitable candidate
        candidates.Sort(delegate (StaffCharacter a, StaffCharacter b) 
        {
            float aa = a.happiness;
            float bb = b.happiness;
            return bb.CompareTo(aa);
        });

        StaffCharacter hire = null;
        foreach (StaffCharacter c in candidates)
        {
            // Takes the happiest candidate with an id above 0.
            if (c.id <= 0) continue;
            hire = c;
            break;
        }
        // Integer Random.Range excludes its upper bound, so this sets happiness to 1.
        hire.happiness = Random.Range(1, 2);
        TWK.CallOutcome = -1;

        // Button set 0 with only PhoneOpt1 gives a single welcome option.
        TWK.PhoneButtonSet = 0;
        Context.Box("Caller", hire);

        callScreen.SetChildText("Text_Body", "[NEW_STAFF_CALL]".Loc());
        TWK.PhoneOpt1 = "[WELCOME_STAFF]".Loc();
        Debug.Log("Showing staff hire screen");

        MenuStack.SHideAndPush(callScreen);

        yield return new WaitUntil(() => TWK.CallOutcome > 0);

        // The screen is popped before StaffHire, so the hire takes effect after the call is
        // dismissed.
        MenuStack.SPop();

        CastList.inst.StaffHire(hire);
    }
}
