/*
 * Shows a phone-call fallout story when the pending fallout is one of two staff grievances, and
 * ignores the base cooldown. An ex-staff caller has the staff member and a team drawn at random
 * from the race boxed for the news text. A poached-staff caller has the caller's team boxed, and
 * that team's driver RelMod is set to -2.
 */
using System.Collections;
using UnityEngine;

public class AngryExStaffDroplet : CooldownDroplet
{
    private string falloutEvent = null;
    private int alt;

    public int failChance;

    public override bool CooledDown()
    {
        if (TWK.PhoneCallFallout == "ANGRY EX STAFF")
        {
            return true;
        }
        if (TWK.PhoneCallFallout == "ANGRY POACHED STAFF")
        {
            return true;
        }
        return false;
    }

    public override IEnumerator Execute()
    {
        string fallout = TWK.PhoneCallFallout;
        // Cleared before branching so the same fallout is not shown again on a later check.
        TWK.PhoneCallFallout = "";
        if (fallout == "ANGRY EX STAFF")
        {
            TWK.NewsExpression = "Surprised";
            Context.Box("AngryStaff", CastList.inst.FindStaff(TWK.PhoneFalloutCaller));

            TeamData toBoost = TWK.RaceData.teamsInRace[UnityEngine.Random.Range(0, 9)];
            Context.Box("RivalTeam", toBoost);
            yield return StartCoroutine(PitWallNews.inst.ShowFallout("[ANGRY_STAFF_RIVAL_BOOST]", 0, true));
        }
        else
        {
            TWK.NewsExpression = "Surprised";
            TeamData angryTeam = MyExtensions.Find<TeamData>(TWK.RaceData.teamsInRace, TWK.PhoneFalloutCaller);
            Context.Box("AngryTeam", angryTeam);

            angryTeam.driver["RelMod"] = -2;


            yield return StartCoroutine(PitWallNews.inst.ShowFallout("[ANGRY_RIVAL_POACHED_STAFF]", 0, true));
        }
    }
}
