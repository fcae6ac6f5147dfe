/*
 * Flags a championship swing after normal races instead of firing itself. CooledDown always
 * returns false, so unless a debug force overrides it only the fail streams follow. It can leave
 * SwapLeader or ForceFailure set to the index of the highest-scoring rival, and both are reset to
 * -1 on every check so stale values do not carry over.
 */
using UnityEngine;

public class ChampMonitorDroplet : CooldownDroplet
{

    public override bool CooledDown()
    {
        TWK.SwapLeader = -1;
        TWK.ForceFailure = -1;
        if (TWK.ProduceProgressionTimes == 1)
        {
            return false;
        }
        if (CONT.WorldEvent.RaceType == "NormalRace")
        {
            CheckChampionshipStatus();
        }
        return false;
    }

    void CheckChampionshipStatus()
    {
        if (!base.CooledDown())
        {
            return;
        }

        // Check if there's a close leader in the championship
        int playerPoints = TWK.PlayerTeamData.championshipPoints;
        int topPoints = -1;
        int topIndex = -1;
        for (int i = 0; i < TWK.RaceData.teamsInRace.Length; i++)
        {
            TeamData td = TWK.RaceData.teamsInRace[i];
            if (td != TWK.PlayerTeamData && td.championshipPoints > topPoints)
            {
                topPoints = td.championshipPoints;
                topIndex = i;
            }
        }

        // Based on points difference, either swap or fail
        int tierProgress = CONT.Tier.SeasonProgressWrap;
        // Season progress indexes the threshold table, clamped to its last entry. With a threshold
        // of 10, a lead of 12 does nothing, a lead of 7 gives a swap, and a lead of 3 or a deficit
        // forces a failure.
        int failThreshold = CONT.Tier.champLeadThresholds[Mathf.Min(tierProgress, CONT.Tier.champLeadThresholds.Length - 1)];
        int difference = playerPoints - topPoints;
        if (difference >= failThreshold)
        {
            return;
        }

        if (difference < failThreshold - 5)
        {
            // Fail
            TWK.ForceFailure = topIndex;
            TriggerCooldown(0, 3);
            return;
        }

        // Swap
        TriggerCooldown(0, 2);
        TWK.SwapLeader = topIndex;
    }
}
