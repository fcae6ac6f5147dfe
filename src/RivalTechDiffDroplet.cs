/*
 * Runs a post-race interview about the most newsworthy mechanical failure, using its title and
 * news text and its driver's team. It then records praise or diss fallout from the player's
 * answer.
 */
using System.Collections;
using UnityEngine;

public class RivalTechDiffDroplet : BaseInterviewDroplet
{
    public float percentage = 100f;
    public int praiseFalloutChance = 100;
    public int dissFalloutChance = 100;

    public override bool CooledDown()
    {
        if (!base.CooledDown()) return false;
        // Only a failure with severity 1 or more lets this run.
        if (MechanicalFailure.mostNewsworthy.severity < 1) return false;
        if (Random.Range(0f, 100f) > percentage) return false;
        return true;
    }

    public override IEnumerator Execute()
    {
        TriggerCooldown();

        TeamData rivalTeam = MechanicalFailure.mostNewsworthy.driver.teamData;

        yield return Interview.inst.DoInterview(MechanicalFailure.mostNewsworthy.title, MechanicalFailure.mostNewsworthy.news, rivalTeam, null, "[TECHDIFF_OPT1]", "[TECHDIFF_OPT2]");

        TWK.InterviewFalloutRival1 = rivalTeam.driverId;

        // Answer 1 may lead to praise fallout; any other answer may lead to diss fallout.
        if (TWK.InterviewAnswer == 1)
        {
            if (Random.Range(0, 100) < praiseFalloutChance)
                TWK.InterviewFallout = "PRAISED_RIVAL";
        }
        else
        {
            if (Random.Range(0, 100) < dissFalloutChance)
                TWK.InterviewFallout = "DISSED_RIVAL";
        }
    }
}
