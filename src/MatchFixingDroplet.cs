/*
 * After a successful podium fix, a roll against percentage scaled by the perk's shadyShield can
 * expose it in an interview. Either answer sets the CAUGHT_MATCHFIXING fallout and clears
 * RequestFalloutPerk. The base cooldown is neither checked nor triggered.
 */
using System.Collections;
using UnityEngine;

public class MatchFixingDroplet : CooldownDroplet
{
    public float percentage = 10;
    public int falloutChance = 100;

    public override bool CooledDown()
    {
        if (TWK.ShadyOutcome != "FIXPODIUM_SUCCESS")
            return false;

        // percentage affected by shadyShield from Perk
        if (UnityEngine.Random.Range(0f, 100f) > percentage * Perks.PerkRegistry.shadyShield)
            return false;

        return true;
    }

    public override IEnumerator Execute()
    {
        yield return Interview.inst.DoInterview(
            "[TITLE_POST_RACE_MATCH_FIXING]",
            "[INTERVIEW_POST_RACE_MATCH_FIXING]",
            null, null,
            opt1: "[INTERVIEW_POST_RACE_MATCH_FIXING_RESPONSE_1]",
            opt2: "[INTERVIEW_POST_RACE_MATCH_FIXING_RESPONSE_2]");
        TWK.InterviewFallout = "CAUGHT_MATCHFIXING";
        //reset Bent Stewards callafallout expiry
        TWK.RequestFalloutPerk = "";
    }
}
