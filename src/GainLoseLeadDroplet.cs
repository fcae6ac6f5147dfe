/*
 * Breaks news when the player takes, loses or mathematically clinches the championship lead,
 * comparing standings sorted by current points and by previous points. Only the third race of a
 * season onward is considered. The flags set in CooledDown choose the interview body in Execute.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GainLoseLeadDroplet : CooldownDroplet
{
    public float percentage = 100;
    bool gainedLead = false;
    bool wonEarly = false;

    // Runs after the race has been counted, so the last race of a season is seasonLength, not 0.
    int RaceInSeason { get { return (CONT.Tier.seasonProgress - 1) % CONT.Tier.seasonLength + 1; } }

    public override bool CooledDown()
    {
        if (!base.CooledDown()) return false;
        if (RaceInSeason < 3) return false;
        if (UnityEngine.Random.Range(0f, 100f) > percentage) return false;
        gainedLead = wonEarly = false;

        List<TeamData> teams = new List<TeamData>(TWK.RaceData.teamsInRace);
        List<TeamData> oldTeams = new List<TeamData>(TWK.RaceData.teamsInRace);

        teams.Sort(TeamData.ByChampionshipPoints);
        oldTeams.Sort(TeamData.ByPreviousChampionshipPoints);

        if (teams[0] == TWK.PlayerTeamData) //player has taken championship lead
        {
            // Clinched means the lead exceeds 10 points per remaining race: with seasonLength 10
            // at race 7, that is a lead over 30.
            if (teams[0].championshipPoints - teams[1].championshipPoints > (CONT.Tier.seasonLength - RaceInSeason) * 10)
            {
                wonEarly = true;
                return true;
            }
            else if (oldTeams[0] != TWK.PlayerTeamData)
            {
                gainedLead = true;
                return true;
            }
        }
        else if (oldTeams[0] == TWK.PlayerTeamData && teams[0] != TWK.PlayerTeamData)
        {
            // Leader before this race but not now; gainedLead false selects the lost-lead body.
            gainedLead = false;
            return true;
        }


        return false;
    }

    public override IEnumerator Execute()
    {        
        // The amount is the number of races left in the season, counted in the units of cooldown
        // entry 0.
        TriggerCooldown(0, CONT.Tier.seasonLength - RaceInSeason);

        yield return Interview.inst.DoInterview(
            "[BREAKING_NEWS]",
            wonEarly ? "[NEWS_LEAD_CLINCHED_BODY]" : gainedLead ? "[NEWS_LEAD_GAINED_BODY]" : "[NEWS_LEAD_LOST_BODY]",
            null, null,
            opt1: "[CONTINUE]",
            opt2: "");
    }
}
