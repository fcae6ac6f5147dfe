/*
 * Offers the player a shady pre-race phone deal. Unless a debug force mode is set, CooledDown
 * gates on cooldown, normal races and a perk-based chance. It then makes up to five random picks
 * to fill the body, button texts and a choice handler. Execute runs DoCall, clears the previous
 * shady outcome and call fallout, and calls the stored handler, which reads the answer from
 * TWK.CallOutcome.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShadyCharacterDroplet : CooldownDroplet
{
    public GameObject callScreen;

    private string body;
    private string opt1;
    private string opt2;
    private int happiness;

    delegate void HandleChoice();
    
    /// <summary>
    /// CooledDown sets this to the chosen offer's handler. Execute calls it, so a true CooledDown
    /// must come first.
    /// </summary>
    private HandleChoice choiceHandler;

    public override bool CooledDown()
    {
        // Any forced debug mode skips these gates and goes straight to choosing an offer.
        if (this.debugForce == default(ForceMode))
        {
            if (!base.CooledDown()) return false;

            if (CONT.WorldEvent.raceType != "NormalRace") return false;

            UnityEngine.Random.InitState(Time.frameCount);
            // The 0–99 roll fails when it is above the perk value, so shadyConnections works as a
            // percentage chance.
            if (UnityEngine.Random.Range(0, 100) > Perks.PerkRegistry.shadyConnections) return false;
        }

        // A nobble the player cannot afford falls through to the next of the five picks.
        for (int i = 0; i < 5; i++)
        {
            switch (UnityEngine.Random.Range(1, 3)) // Nobble or FixPodium
            {
                case 0: // MatchFix
                    if (CONT.Tier.seasonProgress < CONT.Tier.seasonLength - 1)
                    {
                        body = "[PRERACE_SHADY_MATCHFIX]".WithParams(Economy.ShadyOffer(TWK.LeagueNumber));
                        opt1 = "[PRERACE_SHADY_MATCHFIX_AGREE]";
                        opt2 = "[PRERACE_SHADY_DECLINE]";
                        happiness = 0;
                        choiceHandler = HandleMatchFix;
                        return true;
                    }
                    break;
                case 1: // Nobble
                    if (Economy.ShadyCost(TWK.LeagueNumber) <= TWK.Bux)
                    {
                        body = "[PRERACE_SHADY_NOBBLE]".WithParams(TWK.RaceData.teamsInRace[0].driver["FullName"]);
                        opt1 = "[PRERACE_SHADY_PAY]".WithParams(Economy.ShadyCost(TWK.LeagueNumber));
                        opt2 = "[PRERACE_SHADY_DECLINE]";
                        happiness = 0;
                        choiceHandler = HandleNobble;
                        return true;
                    }
                    break;
                case 2: // Podium fix for random position
                    // The target is team index 0 or 1, and the quoted payout is twice the normal
                    // offer.
                    TWK.ShadyTarget = UnityEngine.Random.Range(0, 2);
                    body = "[PRERACE_SHADY_FIXPODIUM]".WithParams(TWK.RaceData.teamsInRace[TWK.ShadyTarget].driver["FullName"], Economy.ShadyOffer(TWK.LeagueNumber) * 2);
                    opt1 = "[PRERACE_SHADY_MATCHFIX_AGREE]";
                    opt2 = "[PRERACE_SHADY_DECLINE]";
                    happiness = 0;
                    choiceHandler = HandleFixPodium;
                    return true;
            }
        }

        return false;
    }

    private void HandleFixPodium()
    {
        // Outcome 1 accepts; any other answer declines and sets the decline fallout.
        if (TWK.CallOutcome == 1)
        {
            TWK.ShadyOutcome = "FIXPODIUM";
            Hullabaloo.AutoPlay("PhoneHangUpGood");
        }
        else
        {
            TWK.PhoneCallFallout = "[NEWS_SHADY_DECLINE_FALLOUT]";
            Hullabaloo.AutoPlay("PhoneHangUpBad");
        }
    }

    private void HandleNobble()
    {
        if (TWK.CallOutcome == 1)
        {
            TWK.ShadyOutcome = "NOBBLE";
            // The cost is recomputed from the league and taken from Bux only on acceptance.
            TWK.Bux -= Economy.ShadyCost(TWK.LeagueNumber);
            Hullabaloo.AutoPlay("PhoneHangUpGood");
        }
        else
        {
            TWK.PhoneCallFallout = "[NEWS_SHADY_DECLINE_FALLOUT]";
            Hullabaloo.AutoPlay("PhoneHangUpBad");
        }
    }

    private void HandleMatchFix()
    {
        if (TWK.CallOutcome == 1)
        {
            TWK.ShadyOutcome = "MATCHFIX";
            Hullabaloo.AutoPlay("PhoneHangUpGood");
        }
        else
        {
            TWK.PhoneCallFallout = "[NEWS_SHADY_DECLINE_FALLOUT]";
            Hullabaloo.AutoPlay("PhoneHangUpBad");
        }
    }

    public override IEnumerator Execute()
    {
        TriggerCooldown();
        yield return this.DoCall();
        // Both are cleared before the handler runs, so only this call's result remains.
        TWK.ShadyOutcome = "";
        TWK.PhoneCallFallout = "";
        choiceHandler();
    }

    public IEnumerator DoCall()
    {
        TWK.CallOutcome = -1;
        // Button set 1 shows two options; an empty opt2 gives the single-button set 0.
        TWK.PhoneButtonSet = opt2 == "" ? 0 : 1;
        TWK.PhoneOpt1 = opt1.Loc();
        TWK.PhoneOpt2 = opt2.Loc();

        // Overwrites the shady character's happiness with the value chosen in CooledDown, which is
        // 0 for every offer.
        CastList.inst.shady.happiness = happiness;
        // select the shady
        Context.Box("Caller", CastList.inst.shady);

        // populate body text
        this.callScreen.SetChildText("Text_Body", body.Loc());

        UnityEngine.Debug.Log("Showing Interview Fallout Screen");

        TWK.PhoneShowRel = 0; // none
        MenuStack.SHideAndPush(this.callScreen);

        yield return new WaitUntil(() => TWK.CallOutcome > 0);
        // Input is blocked for two seconds after the answer, before the screen is popped.
        TWK.BlockInput = 1;

        yield return new WaitForSeconds(2);
        TWK.BlockInput = 0;

        MenuStack.SPop();
    }
}
