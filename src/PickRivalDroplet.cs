/*
 * Asks in an interview which of two rival teams is better. With falloutChance percent, it records
 * the answer as a rival fallout, with the favoured driver first.
 */
using System.Collections;

using UnityEngine;

public class PickRivalDroplet : BaseInterviewDroplet
{
    public float percentage = 100f;
    public int falloutChance = 100;
    public override bool CooledDown()
    {
        if (!base.CooledDown())
        {
            return false;
        }
        // Passes with percentage percent; at 100 it always passes.
        if (Random.Range(0f, 100f) > percentage)
        {
            return false;
        }
        return true;
    }
    public override IEnumerator Execute()
    {
        TriggerCooldown();

        int n = Mathf.Min(TWK.RaceData.teamsInRace.Length, 10);

        // i falls in 0 to n-3 and j in i+1 to n-2, so the teams differ and td1 comes earlier; with
        // n=10, i is 0 to 7 and j is at most 8.
        int i = Random.Range(0, n - 2);
        int j = Random.Range(i + 1, n - 1);

        TeamData td1 = TWK.RaceData.teamsInRace[i];
        TeamData td2 = TWK.RaceData.teamsInRace[j];

        yield return Interview.inst.DoInterview("[TITLE_WHOS_BETTER]", "[DILEMMA_WHOS_BETTER]", td1, td2, "[WHOS_BETTER_OPT1]", "[WHOS_BETTER_OPT2]");

        if (Random.Range(0, 100) < falloutChance)
        {
            TWK.InterviewFallout = "RIVAL BETTER";
            // Answer 1 favours td1, so its driver becomes Rival1; any other answer swaps the two.
            if (TWK.InterviewAnswer == 1)
            {
                TWK.InterviewFalloutRival1 = td1.driverId;
                TWK.InterviewFalloutRival2 = td2.driverId;
            }
            else
            {
                TWK.InterviewFalloutRival1 = td2.driverId;
                TWK.InterviewFalloutRival2 = td1.driverId;
            }
        }
    }
}
