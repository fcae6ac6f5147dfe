/*
 * Runs a post-race interview about car damage. CooledDown needs the base cooldown, a functional
 * engineer and pit crew, and a percentage roll. It also needs a score impact outside the range
 * strictly between LowRaceDamage and HighRaceDamage. Execute treats low impact as a clean race and
 * high impact as a rough one, offers two shuffled options and may record the pick plus GOOD or BAD
 * as the fallout.
 */
using MoonSharp.Interpreter;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaceDamageDroplet : BaseInterviewDroplet
{
    public float percentage = 100f;
    public int falloutChance = 100;

    public override bool CooledDown()
    {
        if (!base.CooledDown())
        {
            return false;
        }
        if (!CastList.inst.hiredEngineer.Functional() || !CastList.inst.hiredPitCrew.Functional()) return false;

        // Middling impact gets no interview; values equal to either bound still pass.
        if (TWK.PlayerTeamData.raceRecord.ScoreImpact > TWK.LowRaceDamage && TWK.PlayerTeamData.raceRecord.ScoreImpact < TWK.HighRaceDamage)
        {
            return false;
        }
        if (Random.Range(0f, 100f) > percentage)
        {
            return false;
        }
        return true;
    }

    override public IEnumerator Execute()
    {
        TriggerCooldown();

        string goodbad;
        string interviewTitle;
        string interviewDilemma;
        // Impact equal to LowRaceDamage is not below it, so it counts as a rough race.
        if (TWK.PlayerTeamData.raceRecord.ScoreImpact < TWK.LowRaceDamage)
        {
            goodbad = "GOOD";
            interviewTitle = "[CLEAN_RACE]";
            interviewDilemma = "[NEWS_POST_RACE_DILEMMA_CREDIT_CLEAN]";
        }
        else
        {
            goodbad = "BAD";
            interviewTitle = "[ROUGH_RACE]";
            interviewDilemma = "[NEWS_POST_RACE_DILEMMA_BLAME_DAMAGE]";
        }

        List<string> opts = new List<string>();
        opts.Add("[PICK_ME]");
        opts.Add("[PICK_ENGINEER]");
        //only in normal races, and not in testdrives or trophies
        if (CONT.WorldEvent.raceType == "NormalRace" || CONT.WorldEvent.raceType == "Mirror")
        {
            // The pit-crew option joins only in normal and Mirror races; with three options, one
            // is left out, since only the first two after the shuffle are offered.
            opts.Add("[PICK_PITCREW]");
        }
        opts.Shuffle<string>(time: Time.frameCount);
        yield return Interview.inst.DoInterview(interviewTitle, interviewDilemma, null, null, opts[0].WithParams("[P1_TABLEFT]".Loc()), opts[1].WithParams("[P1_TABRIGHT]".Loc()));

        if (Random.Range(0, 100) < falloutChance)
        {
            if (TWK.InterviewAnswer == 1)
            {
                // A clean race with [PICK_ME] chosen, for example, stores [PICK_ME]GOOD.
                TWK.InterviewFallout = opts[0] + goodbad;
            }
            else
            {
                TWK.InterviewFallout = opts[1] + goodbad;
            }
        }
    }
}
