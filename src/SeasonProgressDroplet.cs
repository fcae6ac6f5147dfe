/*
 * Posts pit-wall news about the player's championship standing at four points in a season: the
 * first race, one third, two thirds and the last race. CooledDown ranks up to ten teams by
 * championship points into prevChampOrder and chooses the body for the current race. Execute shows
 * the body with the track name, the player's ordinal position and points.
 */
using System.Collections;
using System.Collections.Generic;

public class SeasonProgressDroplet : CooldownDroplet
{
    private string body;

    public override bool CooledDown()
    {
        if (CONT.WorldEvent.raceType != "NormalRace") return false;

        List<TeamData> leaderboard = new List<TeamData>(TWK.RaceData.teamsInRace);
        // Only the first ten teams are ranked, and ranks are rewritten on every check, even when
        // no news follows.
        if (leaderboard.Count > 10) leaderboard.RemoveRange(10, leaderboard.Count - 10);
        leaderboard.Sort(TeamData.ByChampionshipPoints);

        int ord = 0;
        foreach (TeamData t in leaderboard)
        {
            t.prevChampOrder = ++ord;
        }

        // Progress wraps each season; with seasonLength 9, news fires at counters 0, 3, 6 and 8.
        int racesCounter = CONT.Tier.seasonProgress % CONT.Tier.seasonLength;

        if (racesCounter == 0) // first race
        {
            body = "[NEWS_FIRST_RACE_BODY]";

            return true;
        }
        else if (racesCounter == CONT.Tier.seasonLength / 3) // 1/3 of the seasons
        {
            if (TWK.PlayerTeamData.prevChampOrder == 1)
            {
                body = "[NEWS_EARLY_SEASON_AHEAD_BODY]";
            }
            else if (TWK.PlayerTeamData.prevChampOrder > 6)
            {
                body = "[NEWS_EARLY_SEASON_BEHIND_BODY]";
            }
            else
            {
                body = "[NEWS_EARLY_SEASON_COMPETING_BODY]";
            }

            return true;
        }
        else if (racesCounter == CONT.Tier.seasonLength * 2 / 3) // 2/3 of the seasons
        {
            if (TWK.PlayerTeamData.prevChampOrder == 1)
            {
                body = "[NEWS_LATE_SEASON_AHEAD_BODY]";
            }
            else if (TWK.PlayerTeamData.prevChampOrder > 6)
            {
                body = "[NEWS_LATE_SEASON_BEHIND_BODY]";
            }
            else
            {
                body = "[NEWS_LATE_SEASON_COMPETING_BODY]";
            }

            return true;
        }
        else if (racesCounter == CONT.Tier.seasonLength - 1) // last race
        {
            if (TWK.PlayerTeamData.prevChampOrder == 1)
            {
                // Here the player is leaderboard[0]. A lead of more than 10 points over second
                // place is reported as in the bag.
                if (leaderboard[0].championshipPoints - leaderboard[1].championshipPoints > 10)
                {
                    body = "[NEWS_LAST_RACE_IN_THE_BAG_BODY]";
                }
                else
                {
                    body = "[NEWS_LAST_RACE_AHEAD_BODY]";
                }
            }
            else if (leaderboard[0].championshipPoints - TWK.PlayerTeamData.championshipPoints > 10)
            {
                body = "[NEWS_LAST_RACE_RIVAL_UNCATCHABLE]";
            }
            else if (TWK.PlayerTeamData.prevChampOrder > 6)
            {
                body = "[NEWS_LATE_SEASON_BEHIND_BODY]";
            }
            else
            {
                body = "[NEWS_LATE_SEASON_COMPETING_BODY]";
            }

            return true;
        }

        return false;
    }

    public override IEnumerator Execute()
    {
        Context.Box("NewsOpp1", TWK.PlayerTeamData);
        TWK.NewsExpression = CastList.RandomExpressionString(CastList.ExpressionMask.RandomCommentary);
        yield return base.StartCoroutine(PitWallNews.inst.ShowNews(body.WithParams(CONT.ActiveTrackData.nameString, TWK.PlayerTeamData.prevChampOrder.WithOrdinal(), TWK.PlayerTeamData.championshipPoints)));
    }
}
