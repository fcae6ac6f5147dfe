/*
 * Console command that logs the runtime type of the value ContextBox holds under a given name;
 * three or more parts do nothing.
 */
using UnityEngine;

public class DC_Type : DebugCommand
{

    public override void Execute(string[] parms)
    {
        if (parms.Length < 2)
        {
            DebugConsole.inst.LogString(MyExtensions.RTGreen($"Not enough parameters."));
            return;
        }

        if (parms.Length == 2) // one field so we will query for the type
        {
            var name = parms[1];
            // GetType on the unboxed value reports its concrete runtime type, not the declared
            // one.
            var t = ContextBox.Get(name).unboxed.GetType();
            DebugConsole.inst.LogString(MyExtensions.RTGreen("Queried type ") + name + ". Response: " + t);
        }
    }

    public override void Help()
    {
        DebugConsole.inst.LogString($"type:ContextName - show the type of the currentl\n");
    }
}
