/*
 * Runs a post-race interview about a tussle with the rival whose race record has the highest
 * jockeyCount. CooledDown finds that rival among the participating teams. Execute picks won or
 * lost texts and records a nice or nasty fallout key from the player's answer.
 */
using System.Collections;
using UnityEngine;

public class TussleDroplet : BaseInterviewDroplet
{
    public float percentage = 100f;
    public int placateFalloutChance = 100;
    public int dissFalloutChance = 100;

    private TeamData rivalTeam;

    public override bool CooledDown()
    {
        rivalTeam = null;

        foreach (TeamData t in CONT.WorldEvent.participatingTeams)
        {
            if (t != TWK.PlayerTeamData)
            {
                // The strict comparison keeps the earlier team on ties.
                if ((rivalTeam == null) || (rivalTeam.raceRecord.jockeyCount < t.raceRecord.jockeyCount)) rivalTeam = t;
            }
        }

        if (rivalTeam == null) return false;
        // The rival needs a jockeyCount of at least 6.
        if (rivalTeam.raceRecord.jockeyCount < 6) return false;
        if (!base.CooledDown()) return false;
        if (Random.Range(0f, 100f) > percentage) return false;

        return true;
    }

    public override IEnumerator Execute()
    {
        TriggerCooldown();

        string title;
        string news;
        string prefix;
        string falloutPrefix;

        // A lower lastResult than the rival's counts as winning the tussle.
        if (TWK.PlayerTeamData.lastResult < rivalTeam.lastResult)
        {
            news = "[NEWS_POST_RACE_DILEMMA_TUSSLE_WON]";
            prefix = "[NEWS_POST_RACE_DILEMMA_TUSSLE_WON_ANSWER_";
            falloutPrefix = "TUSSLE WON ";
        }
        else
        {
            news = "[NEWS_POST_RACE_DILEMMA_TUSSLE_LOST]";
            prefix = "[NEWS_POST_RACE_DILEMMA_TUSSLE_LOST_ANSWER_";
            falloutPrefix = "TUSSLE LOST ";
        }

        title = "[TUSSLE_TITLE]";

        // Answer keys are built from the prefix, for example
        // [NEWS_POST_RACE_DILEMMA_TUSSLE_WON_ANSWER_1].
        yield return Interview.inst.DoInterview(title, news, rivalTeam, null, $"{prefix}1]", $"{prefix}2]");

        TWK.InterviewFalloutRival1 = rivalTeam.driverId;

        // The resulting fallout keys look like "TUSSLE WON NICE" or "TUSSLE LOST NASTY".
        if (TWK.InterviewAnswer == 1)
        {
            if (UnityEngine.Random.Range(0, 100) < placateFalloutChance)
                TWK.InterviewFallout = $"{falloutPrefix}NICE";
        }
        else
        {
            if (UnityEngine.Random.Range(0, 100) < dissFalloutChance)
                TWK.InterviewFallout = $"{falloutPrefix}NASTY";
        }
    }
}
