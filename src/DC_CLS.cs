/*
 * Console command that wipes the whole console output by setting its text to empty.
 */
using UnityEngine;

public class DC_CLS : DebugCommand
{
    public override void Execute(string[] parms)
    {
        DebugConsole.inst.output.text = "";
    }

    public override void Help()
    {
        DebugConsole.inst.LogString(MyExtensions.RTBlue("cls - clear the debug console output"));
    }
}
