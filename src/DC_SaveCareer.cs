/*
 * Console command that saves CareerData's current save state; it ignores any parameters given.
 */
using UnityEngine;

public class DC_SaveCareer : DebugCommand
{
    public override void Execute(string[] parms)
    {
        CareerData.Save(CareerData.inst.saveState);
    }

    public override void Help()
    {
        DebugConsole.inst.LogString(MyExtensions.RTBlue("savecareer - save all career data"));
    }
}
