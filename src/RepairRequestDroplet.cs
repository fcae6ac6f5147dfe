/*
 * Runs the engineer's paid reliability request before a normal race. CooledDown reads the tier's
 * mechanical-failure sequence for this point in the season and skips 'N'. It allows the nemesis
 * 'R' case only while the sabotage flag is unset, rolls a component and failure chance, and
 * requires a functional engineer. Execute prices the request, builds the message and shows the
 * phone screen, whose pay button is enabled only when the player can afford it. Paying removes the
 * component failure and boosts the relationship; refusing keeps the risk. Execute reads fields set
 * by CooledDown, so the two must run in that order.
 */
using MoonSharp.Interpreter;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//dilemma: ask engineer to do a reliability task that they don't do, 
//so risk of failure increased. still wins them back if you hit budget

public class RepairRequestDroplet : CooldownDroplet
{
    [Header("Screen to display")]
    public GameObject requestScreen;
    int requestAmount;

    /// <summary>
    /// 'N' means no request this race, 'R' a nemesis request and 'Y' a component request.
    /// </summary>
    private char mechFailCode;
    /// <summary>
    /// Team named in the nemesis statement; set only on the 'R' path.
    /// </summary>
    private TeamData nemesis;

    public override bool CooledDown()
    {

        // Forced mode skips every check, using the team at index 6 as nemesis and the 'R' code.
        if (debugForce == ForceMode.Pass)
        {
            nemesis = TWK.RaceData.teamsInRace[6];
            RandomiseFailure();
            mechFailCode = 'R';
            return true;
        }

        if (CONT.WorldEvent.raceType == "NormalRace")
        {

            // Season progress wraps by season length, so progress 12 with length 10 reads index 2.
            mechFailCode = CONT.Tier.mechFailSeq[CONT.Tier.seasonProgress % CONT.Tier.seasonLength];
            if (mechFailCode == 'N') return false;
            if (mechFailCode == 'R' && TWK.DoneSabotagePrank != 0) return false;

            if (mechFailCode == 'R' && TWK.DoneSabotagePrank == 0)
            {
                nemesis = CastList.GetRandomNemesisFromTier();
                if (nemesis == null) return false;
                // Set before the engineer check below, so the once-only flag is spent even if that
                // check then fails.
                TWK.DoneSabotagePrank = 1; //prank only happens once
            }
        }
        else
        {
            return false;
        }

        RandomiseFailure();

        if (!CastList.inst.hiredEngineer.Functional()) return false;

        return true;
    }

    void RandomiseFailure()
    {
        // The chance is 10, 20, 30 or 40 percent.
        TWK.ComponentFailChance = Random.Range(1, 5) * 10;

        // Integer range 0 to 4 picks one of five components evenly.
        switch (Random.Range(0, 5))
        {
            case 0:
                TWK.ComponentToFail = "ENGINE";
                break;
            case 1:
                TWK.ComponentToFail = "GEARBOX";
                break;
            case 2:
                TWK.ComponentToFail = "SUSPENSION";
                break;
            case 3:
                TWK.ComponentToFail = "BRAKES";
                break;
            case 4:
                TWK.ComponentToFail = "BODYWORK";
                break;
        }
    }

    override public IEnumerator Execute()
    {
        StaffCharacter caller = CastList.inst.hiredEngineer;
        Context.Box("Caller", caller);

        string statement = "";

        requestAmount = Economy.StaffRequestCost(TWK.LeagueNumber);
        // Each of two steps adds a random 0 to (99 minus fail chance) percent of the running
        // amount in integer maths; with base 100 at 30 percent risk, adding 50 and then 20 percent
        // gives 150 and then 180 before rounding.
        requestAmount += Random.Range(0, (100 - TWK.ComponentFailChance)) * requestAmount / 100;
        requestAmount += Random.Range(0, (100 - TWK.ComponentFailChance)) * requestAmount / 100;
        requestAmount = Economy.RoundDown(requestAmount, 20, 20);

        if (mechFailCode == 'Y')
        {
            statement = "[RELIABILITY_REQUEST_" + TWK.ComponentToFail + "]";
        }
        else if (mechFailCode == 'R')
        {
            statement = "[RELIABILITY_REQUEST_NEMESIS]".WithParams(nemesis.liveryDesc.Loc());
            // The nemesis case sets a fixed 80 percent risk, which the shortfall step below can
            // still replace.
            TWK.ComponentFailChance = 80;
        }
        // When the player can't afford the request, the risk is rerolled to 10, 20 or 30 percent
        // and the pay button stays disabled.
        if (requestAmount > TWK.Bux)
        {
            int riskLevel = (Random.Range(1, 4) * 10);
            TWK.ComponentFailChance = riskLevel;
            TWK.ComponentFailChance = riskLevel;
        }

        TriggerCooldown();

        TWK.CallOutcome = -1;

        TWK.PhoneButtonSet = 1;
        TWK.PhoneOpt1 = "[DEMAND_PAY]".WithParams(requestAmount).Loc();
        TWK.PhoneOpt2 = "[DEMAND_REFUSE]".Loc();
        TWK.PhoneShowRel = 1;
        TWK.HeaderBux = 1;

        // The risk percentage is inserted into the statement before localising.
        requestScreen.SetChildText("Text_Body", statement.WithParams(TWK.ComponentFailChance).Loc());
        Debug.Log("Showing Repair Request Screen");

        MenuStack.SHideAndPush(requestScreen);
        Button payButton = requestScreen.FindInChildren("2 Button Layout").GetComponentInChild<Button>("Button1");
        payButton.interactable = TWK.Bux >= requestAmount;

        yield return new WaitUntil(() => TWK.CallOutcome > 0);

        if (TWK.CallOutcome == 1)
        {
            Hullabaloo.AutoPlay("PhoneHangUpGood");
            TWK.Bux -= requestAmount;
            // Paying clears the queued failure, so no component is left set to fail.
            caller["RelMod"] = TWK.RepairAcceptBoost;
            TWK.ComponentToFail = "";
            TWK.ComponentFailChance = 0;
        }
        else
        {
            Hullabaloo.AutoPlay("PhoneHangUpBad");
            caller["RelMod"] = TWK.RepairRejectBoost;
        }

        yield return new WaitForSeconds(2.0f);

        // Restores the button, which was disabled above if the player could not afford the
        // request.
        payButton.interactable = true;
        MenuStack.SPop();
    }
}
