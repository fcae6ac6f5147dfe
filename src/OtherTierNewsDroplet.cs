/*
 * Sets up a news item about another league. Once the base cooldown passes, CooledDown fills the
 * news strings, picks a league and boxes two of its drivers into the context; Execute only
 * triggers the cooldown.
 */
using System.Collections;

using UnityEngine;

public class OtherTierNewsDroplet : CooldownDroplet
{
    public override bool CooledDown()
    {
        if (!base.CooledDown()) 
        {
            return false;
        }

        TWK.NewsTitleString = "[OTHER_TIER_NEWS_TITLE]";
        TWK.NewsString = "[OTHER_TIER_NEWS]";
        TWK.NewsExpression = "Neutral";

        int r1 = Random.Range((int)0,9);
        // Adding 1 to 8 modulo 9 guarantees r2 differs from r1, with both in 0 to 8.
        int r2 = (r1 + Random.Range(1,9) )%9;
        // Offsets 0 to 3 modulo 5, plus 1, give F1 to F5; for a league number L from 1 to 5 the
        // result is never L, so L=2 gives F3, F4, F5 or F1.
        int j = (TWK.LeagueNumber + Random.Range(0,4))%5+1;
        TWK.OtherLeague = "F"+j.ToString();
        // Looks up a scene object named RaceData plus the league, such as RaceDataF3.
        RaceData d = GameObject.Find("RaceData"+TWK.OtherLeague).GetComponent<RaceData>();

        Context.Box("Rival1",d.teamsInRace[r1].driver);
        Context.Box("Rival2",d.teamsInRace[r2].driver);

        return true;
    }

    override public IEnumerator Execute()
    {
        TriggerCooldown();
        yield break;
    }

}
