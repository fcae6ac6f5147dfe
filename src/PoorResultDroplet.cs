/*
 * Runs a post-race interview that blames one staff member for a poor result. CooledDown requires
 * all three staff in post, the base cooldown, no event won yet and a percentage roll. In normal or
 * Mirror races it also requires a last result of 6th or worse. Execute picks two staff options and
 * runs the interview. With falloutChance percent, it stores the chosen option key plus BAD as the
 * interview fallout.
 */
using System.Collections;

using UnityEngine;

public class PoorResultDroplet : BaseInterviewDroplet
{
    public float percentage = 100f;
    public int falloutChance = 100;

    public override bool CooledDown()
    {

        // All three roles must be filled, since the options name staff members.
        if (CastList.inst.StaffInPost() < 3) 
        {
            return false;
        }

        if (!base.CooledDown())
        {
            return false;
        }

        //never happens after first win!
        if (TWK.EventWon > 0)
        {
            return false;
        }

        //only in normal races, and not in testdrives or trophies
        if (CONT.WorldEvent.RaceType == "NormalRace" || CONT.WorldEvent.RaceType == "Mirror")
        {
            // Results below 6 cancel it in normal and Mirror races; other race types skip this
            // position check.
            if (TWK.LastPlayerResult < 6)
            {
                return false;
            }
        }

        // At the default of 100 this roll never cancels.
        if (Random.Range(0f, 100f) > percentage)
        {
            return false;
        }

        return true;
    }

    override public IEnumerator Execute()
    {

        TriggerCooldown();

        string opt1, opt2;

        //only in normal races, and not in testdrives or trophies
        if (CONT.WorldEvent.raceType == "NormalRace" || CONT.WorldEvent.raceType == "Mirror")
        {
            // Three equally likely pairs drawn from the engineer, pit-crew and commercial options.
            switch (Random.Range(0, 3))
            {
                case 0:
                    opt1 = "[PICK_ENGINEER]";
                    opt2 = "[PICK_PITCREW]";
                    break;

                case 1:
                    opt1 = "[PICK_ENGINEER]";
                    opt2 = "[PICK_COMMERCIAL]";
                    break;

                default:
                    opt1 = "[PICK_COMMERCIAL]";
                    opt2 = "[PICK_PITCREW]";
                    break;
            }
        }
        else
        {
            // Other race types always offer the engineer and commercial options.
            opt1 = "[PICK_ENGINEER]";
            opt2 = "[PICK_COMMERCIAL]";
        }

        yield return Interview.inst.DoInterview("[POOR_RESULT]", "[NEWS_POST_RACE_DILEMMA_POOR_RESULT]", null, null, opt1.WithParams("[P1_TABLEFT]".Loc()), opt2.WithParams("[P1_TABRIGHT]".Loc()));
        if (Random.Range(0, 100) < falloutChance)
        {
            if (TWK.InterviewAnswer == 1)
            {
                // Choosing [PICK_ENGINEER], for example, stores [PICK_ENGINEER]BAD.
                TWK.InterviewFallout = opt1 + "BAD";
            }
            else
            {
                TWK.InterviewFallout = opt2 + "BAD";
            }
        }
    }
}
