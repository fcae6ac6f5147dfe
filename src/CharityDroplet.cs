/*
 * Offers a charity dilemma when the cooldown has passed, the player can afford the league's
 * donation and a percentage roll succeeds. Answer 1 pays the donation and may tag a CHARITABLE
 * fallout; any other answer may tag MISERLY, each by its own chance.
 */
using System.Collections;
using UnityEngine;

public class CharityDroplet : BaseInterviewDroplet
{
    public float percentage = 100;
    public float goodFalloutChance = 100;
    public float badFalloutChance = 100;

    public override bool CooledDown()
    {
        if (!base.CooledDown())
        {
            return false;
        }

        // Checked first so the donation is offered only when the player has the Bux to pay it.
        if (TWK.Bux < Economy.CharitableDonation(TWK.LeagueNumber))
        {
            return false;
        }

        if (UnityEngine.Random.Range(0f, 100f) > percentage)
        {
            return false;
        }

        return true;
    }

    public override IEnumerator Execute()
    {
        TriggerCooldown(0);
        int buxCost = Economy.CharitableDonation(TWK.LeagueNumber);
        yield return Interview.inst.DoInterview(
            "[TITLE_SAVE_THE_WORLD]",
            "[DILEMMA_SAVE_THE_WORLD]",
            null, null,
            opt1: "[SAVE_THE_WORLD_OPT1]".WithParams(buxCost),
            opt2: "[SAVE_THE_WORLD_OPT2]");

        if (TWK.InterviewAnswer == 1)
        {
            // The integer roll of 0 to 99 is compared as a float, so a chance of 100 always
            // passes.
            if (UnityEngine.Random.Range(0, 100) < goodFalloutChance)
            {
                TWK.InterviewFallout = "CHARITABLE";
            }
            TWK.Bux -= buxCost;
        }
        else
        {
            if (UnityEngine.Random.Range(0, 100) < badFalloutChance)
            {
                TWK.InterviewFallout = "MISERLY";
            }
        }
    }
}
