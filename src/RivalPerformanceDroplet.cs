/*
 * Runs a post-race interview about a randomly chosen rival's performance. CooledDown gates it on
 * the base cooldown and a percentage roll. Execute picks one of the first nine teams, has the
 * player answer nicely or nastily, and stores the rival driver and a possible praise or diss
 * fallout in TWK.
 */
using System.Collections;
using UnityEngine;

public class RivalPerformanceDroplet : BaseInterviewDroplet
{
    public float percentage = 100f;
    public int praiseFalloutChance = 100;
    public int dissFalloutChance = 100;

    public override bool CooledDown()
    {
        if (!base.CooledDown()) return false;
        // The float roll lies in 0–100, so the default 100 never blocks here.
        if (Random.Range(0f, 100f) > percentage) return false;
        return true;
    }

    public override IEnumerator Execute()
    {
        TriggerCooldown();

        TeamData rivalTeam = TWK.RaceData.teamsInRace[Random.Range(0, 9)];

        string title;
        string news;
        string resp1;
        string resp2;

        // The threshold is 4, 5 or 6. A teamIndex of 0–3 always gets the good story and 6 or more
        // always the poor one. Index 4 is good two times in three, and index 5 one time in three.
        if (rivalTeam.teamIndex < Random.Range(4, 7))
        {
            title = "[RIVAL_PERFORMANCE_GOOD_TITLE]";
            news = "[INTERVIEW_POST_RACE_RIVAL_PERFORMANCE_GOOD]";
            resp1 = "[RIVAL_GOOD_RESPONSE_NICE]";
            resp2 = "[RIVAL_GOOD_RESPONSE_NASTY]";
        }
        else
        {
            title = "[RIVAL_PERFORMANCE_POOR_TITLE]";
            news = "[INTERVIEW_POST_RACE_RIVAL_PERFORMANCE_POOR]";
            resp1 = "[RIVAL_POOR_RESPONSE_NICE]";
            resp2 = "[RIVAL_POOR_RESPONSE_NASTY]";
        }

        yield return Interview.inst.DoInterview(title, news, rivalTeam, null, resp1, resp2);

        TWK.InterviewFalloutRival1 = rivalTeam.driverId;

        // Answer 1 is the nice response; any other answer takes the diss branch.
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
