/*
 * Console command that replays a stored list of command strings from DebugConsole's batches. It
 * feeds each one back through DebugConsole.OnCommand, so batched lines get the same parsing,
 * dispatch and history handling as typed input.
 */
using System.Collections.Generic;
using UnityEngine;

public class DC_Batch : DebugCommand
{
    public override void Execute(string[] parms)
    {
        if (DebugConsole.inst.batches.Count == 0)
        {
            DebugConsole.inst.LogString(MyExtensions.RTRed($"No command batches defined."));
            return;
        }

        List<string> commands = null;

        // A bare "batch" splits to one part and runs the first batch; "batch:warmup" gives two
        // parts and searches the batches by name.
        if (parms.Length == 1)
        {
            commands = DebugConsole.inst.batches[0].commands;
        }
        else
        {
            // The loop has no break, so when several batches share a name the last one in the list
            // wins.
            foreach (var batch in DebugConsole.inst.batches)
            {
                if (batch.name == parms[1])
                {
                    commands = batch.commands;
                }
            }

            if (commands == null)
            {
                DebugConsole.inst.LogString(MyExtensions.RTRed("Unable to find batch ") + parms[1]);
            }
        }

        if (commands != null)
        {
            DebugConsole.inst.LogString(MyExtensions.RTGreen($"Executing batched commands..."));

            foreach (var cmd in commands)
            {
                DebugConsole.inst.OnCommand(cmd);
            }
        }
    }

    public override void Help()
    {
        DebugConsole.inst.LogString(MyExtensions.RTBlue($"batch - run all the commands in the console's FIRST batched commands entry.\nbatch:name - run all the commands in the named batch"));
    }
}
