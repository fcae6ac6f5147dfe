/*
 * Console command that exchanges two entries of CastList's driversMap. It then refreshes every
 * team in the current race so that its driver reflects the new mapping.
 */
using UnityEngine;

public class DC_SwapDrivers : DebugCommand
{
    public override void Execute(string[] parms)
    {
        if (parms.Length != 3)
        {
            DebugConsole.inst.LogString("Must specify two players by index");
            return;
        }

        bool okA = int.TryParse(parms[1], out int indexA);
        bool okB = int.TryParse(parms[2], out int indexB);

        if (!okA || !okB)
        {
            DebugConsole.inst.LogString("Must specify two players by index");
            return;
        }

        // Both indices must fall in 0..Length-1; with four entries, "swapdrivers:1:3" passes,
        // while 4 or -1 is refused.
        var count = CastList.inst.driversMap.Length;
        if (indexA >= count || indexB >= count || indexA < 0 || indexB < 0)
        {
            DebugConsole.inst.LogString("Invalid player index");
            return;
        }

        var driverA = CastList.inst.driversMap[indexA];
        var driverB = CastList.inst.driversMap[indexB];
        CastList.inst.driversMap[indexA] = driverB;
        CastList.inst.driversMap[indexB] = driverA;

        // Without this pass, teams keep the driver objects they held before the swap; each driver
        // is looked up again by the team's driverId.
        foreach (TeamData team in TWK.RaceData.teamsInRace)
        {
            team.driver = CastList.GetMappedDriver(team.driverId);
        }
    }

    public override void Help()
    {
        DebugConsole.inst.LogString(MyExtensions.RTBlue("swapdrivers:driverA:driverB - swaps the drivers so they end up in each other's team"));
    }
}
