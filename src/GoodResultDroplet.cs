/*
 * After a good result, asks the player to credit one of two staff roles. This needs the cooldown
 * to have passed, EventWon of at least 2, at least three staff in post and a successful percentage
 * roll. Normal and Mirror races draw one of three role pairs; other race types always offer
 * engineer against commercial.
 */
using System.Collections;
using UnityEngine;

public class GoodResultDroplet : BaseInterviewDroplet
{
    public float percentage = 100;
    public int falloutChance = 100;

    public override bool CooledDown()
    {
        if (!base.CooledDown()) return false;
        if (TWK.EventWon < 2) return false;
        if (CastList.inst.StaffInPost() < 3) return false;
        if (UnityEngine.Random.Range(0f, 100f) > percentage) return false;
        return true;
    }

    public override IEnumerator Execute()
    {
        TriggerCooldown(0);

        string opt1;
        string opt2;
        if (CONT.WorldEvent.raceType == "NormalRace" || CONT.WorldEvent.raceType == "Mirror")
        {
            switch (UnityEngine.Random.Range(0, 3))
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
            opt1 = "[PICK_ENGINEER]";
            opt2 = "[PICK_COMMERCIAL]";
        }
        // Each option key is formatted with a localized tab label: left for option 1 and right for
        // option 2.
        yield return Interview.inst.DoInterview(
            "[GOOD_RESULT]",
            "[NEWS_POST_RACE_DILEMMA_GOOD_RESULT]",
            null, null,
            opt1: opt1.WithParams(MyExtensions.Loc("[P1_TABLEFT]")),
            opt2: opt2.WithParams(MyExtensions.Loc("[P1_TABRIGHT]")));

        if (UnityEngine.Random.Range(0, 100) < falloutChance)
        {
            if (TWK.InterviewAnswer == 1)
            {
                // The fallout is the chosen raw option key followed by GOOD, such as
                // [PICK_ENGINEER]GOOD; any answer other than 1 takes option 2.
                TWK.InterviewFallout = opt1 + "GOOD";
            }
            else
            {
                TWK.InterviewFallout = opt2 + "GOOD";
            }
        }
    }
}
