using System.Collections;
using UnityEngine;


public class CheckNobbleDroplet : CooldownDroplet
{
    public int failChance;

    public override bool CooledDown()
    {
        // Cleared every check so a failure queued earlier does not stay forced.
        MechanicalFailure.forceTeamFailure = null;

        if (TWK.ShadyOutcome != "NOBBLE")
            return false;

        // A high roll queues a mechanical failure for the first team and skips the news; the
        // scaled chance shows the failed-nobble story instead.
        if (UnityEngine.Random.Range(0, 100) < failChance * Perks.PerkRegistry.shadyShield)
        {
            TWK.ShadyOutcome = "";
            return true;
        }

        MechanicalFailure.forceTeamFailure = TWK.RaceData.teamsInRace[0];
        return false;
    }

    public override IEnumerator Execute()
    {
        //If you dont manage to do Nobble mechanical failure then miss the Nobble unds Shady and play it straight
        TWK.ShadyOutcome = "";
        TWK.NewsExpression = "Surprised";
        Context.Box("NobbleDriver", TWK.RaceData.teamsInRace[0].driver);
        Context.Box("NobbleTeam", TWK.RaceData.teamsInRace[0].driver);
        yield return StartCoroutine(PitWallNews.inst.ShowFallout("[SHADY_NOBBLE_FAIL]", 0, true));
    }
}
