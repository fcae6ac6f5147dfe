/*
 * Console command that starts one of the five leagues F1 to F5 through
 * F_ShowPromotion.StartLeague, unless TWK.League already names that league.
 */
using UnityEngine;

public class DC_StartLeague : DebugCommand
{
    public override void Execute(string[] parms)
    {
        if (parms.Length < 2)
        {
            DebugConsole.inst.LogString(MyExtensions.RTRed("\nNot enough parameters."));
            return;
        }

        var league = parms[1];

        // The match is exact and case-sensitive, so "startleague:f3" is rejected.
        if (league == "F1" || league == "F2" || league == "F3" || league == "F4" || league == "F5")
        {
            DebugConsole.inst.LogString($"Attempting to start League[{league}]");
        }
        else
        {
            DebugConsole.inst.LogString(MyExtensions.RTRed("Invalid league choice, must be one of F1,F2,F3,F4,F5"));
            return;
        }

        // Asking for the league that TWK.League already holds only logs a note and starts nothing.
        if (league == TWK.League)
        {
            DebugConsole.inst.LogString($"... no action needed [{TWK.League}] is already [{league}]");
            return;
        }

        DebugConsole.inst.LogString($"... starting new league[{league}]");
        F_ShowPromotion.StartLeague(league);
    }

    public override void Help()
    {
        DebugConsole.inst.LogString(MyExtensions.RTBlue("For example startleague:F3 will start the F3 league"));
    }
}
