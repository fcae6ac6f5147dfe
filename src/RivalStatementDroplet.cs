/*
 * Runs a post-race interview about a rival's nice or nasty statement about the player. Execute
 * draws one candidate of each kind from the first nine teams, then picks which statement to use.
 * It runs the interview and records praise or diss fallout from the player's answer.
 */
using System.Collections;
using UnityEngine;

public class RivalStatementDroplet : BaseInterviewDroplet
{
    public float percentage = 100f;
    public int niceFalloutChance = 100;
    public int nastyFalloutChance = 100;

    public override bool CooledDown()
    {
        if (!base.CooledDown()) return false;
        if (Random.Range(0f, 100f) > percentage) return false;
        return true;
    }

    public override IEnumerator Execute()
    {
        TriggerCooldown();

        string news;
        string resp1;
        string resp2;
        
        TeamData rivalTeam;

        {
            TeamData niceRival = null;
            TeamData nastyRival = null;
            // nd and ndd are one more than the candidates taken so far. Taking a team when
            // Range(0, n) is 0 gives every candidate an equal chance. For example, the third nice
            // candidate replaces the held one with odds 1 in 3.
            int nd = 1, ndd = 1;
            for (int i = 0; i < 9; i++)
            {
                rivalTeam = TWK.RaceData.teamsInRace[i];
                // A driver with positive happiness who loses the nice draw still falls through to
                // the nasty draw.
                if (rivalTeam.driver.happiness > 0f && UnityEngine.Random.Range(0, nd) == 0)
                {
                    niceRival = rivalTeam;
                    nd += 1;
                }
                else if (UnityEngine.Random.Range(0, ndd) == 0)
                {
                    nastyRival = rivalTeam;
                    ndd += 1;
                }
            }
            // Nasty is used when there is no nice candidate. Otherwise a coin flip chooses nasty,
            // but only if a nasty candidate exists.
            if (niceRival == null || (nastyRival != null && UnityEngine.Random.Range(0, 2) == 1))
            {
                rivalTeam = nastyRival; /* Nasty */
                news = "[INTERVIEW_POST_RACE_RIVAL_STATEMENT_NEG]";
                resp1 = "[RIVAL_NASTY_RESPONSE_NICE]";
                resp2 = "[RIVAL_NASTY_RESPONSE_NASTY]";
            }
            else
            {
                rivalTeam = niceRival; /* Nice */
                news = "[INTERVIEW_POST_RACE_RIVAL_STATEMENT_POS]";
                resp1 = "[RIVAL_NICE_RESPONSE_NICE]";
                resp2 = "[RIVAL_NICE_RESPONSE_NASTY]";
            }
            yield return Interview.inst.DoInterview("[DRIVER_DISPUTE]", news, rivalTeam, null, resp1, resp2);
            TWK.InterviewFalloutRival1 = rivalTeam.driverId;
        }

        if (TWK.InterviewAnswer == 1)
        {
            if (Random.Range(0, 100) < niceFalloutChance)
                TWK.InterviewFallout = "PRAISED_RIVAL";
        }
        else
        {
            if (Random.Range(0, 100) < nastyFalloutChance)
                TWK.InterviewFallout = "DISSED_RIVAL";
        }

    }
}
