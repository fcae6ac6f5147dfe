/*
 * Runs a post-race dispute interview with the angriest rival when the base cooldown has passed, a
 * rival is recorded and a percentage roll succeeds. Comparing the player's and the rival's
 * lastResult picks the interview body. The player's answer then decides, each by its own chance,
 * which fallout tag is left for later droplets, along with the rival's driver id.
 */
using System.Collections;
using UnityEngine;

public class AngryRivalDroplet : BaseInterviewDroplet
{
    public float percentage = 100;
    public int placateFalloutChance = 100;
    public int dissFalloutChance = 100;

    public override bool CooledDown()
    {
        // Forcing a pass plants the first team as the rival, so the null check below and Execute
        // have one to use.
        if (debugForce == ForceMode.Pass)
        {
            TWK.AngriestRival = TWK.RaceData.teamsInRace[0];
        }
        if (!base.CooledDown()) return false;
        if (TWK.AngriestRival == null) return false;
        if (UnityEngine.Random.Range(0f, 100f) > percentage) return false;
        return true;
    }

    public override IEnumerator Execute()
    {
        TriggerCooldown(0);

        // Check result and set up interview
        string post_response;
        if (TWK.PlayerTeamData.lastResult < TWK.AngriestRival.lastResult)
        {
            post_response = "[NEWS_POST_RACE_DILEMMA_ANGRY_LOST]";
        }
        else
        {
            post_response = "[NEWS_POST_RACE_DILEMMA_ANGRY_WON]";
        }

        // Lay on the Interview
        yield return Interview.inst.DoInterview(
            "[DRIVER_DISPUTE]",
            post_response,
            TWK.AngriestRival,
            null,
            opt1: "[NEWS_POST_RACE_DILEMMA_ANGRY_ANSWER_1]",
            opt2: "[NEWS_POST_RACE_DILEMMA_ANGRY_ANSWER_2]");

        TWK.InterviewFalloutRival1 = TWK.AngriestRival.driverId;
        // Answer 2 is treated as placating; any other answer counts as dissing.
        if (TWK.InterviewAnswer == 2)
        {
            // Placaters
            if (UnityEngine.Random.Range(0, 100) < placateFalloutChance)
            {
                TWK.InterviewFallout = "PLACATED_RIVAL";
            }
        }
        else
        {
            // Dissers
            if (UnityEngine.Random.Range(0, 100) < dissFalloutChance)
            {
                TWK.InterviewFallout = "DISSED_RIVAL";
            }
        }
    }
}
