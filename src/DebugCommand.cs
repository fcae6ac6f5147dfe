/*
 * Debug console commands. Each DebugCommand subclass overrides Execute, which receives the
 * parameter array, and Help, which prints usage to the shared DebugConsole. The help texts write
 * arguments after colons, as in twk:Name:Value. The checks treat parms[0] as the command word and
 * later entries as its arguments. The help command lists the console's command dictionary and
 * looks commands up there by name. Output is coloured with the RT helpers imported from
 * MyExtensions.
 */
using static MyExtensions;

/// <summary>
/// Defaults: Execute does nothing and Help reports that no help exists, so a subclass overrides
/// only what it supports.
/// </summary>
public class DebugCommand {
	public virtual void Execute(string[] parms) { }
	public virtual void Help() {
		DebugConsole.inst.LogString(RTRed("No help available"));
	}
}

public class DC_LogUsedTracks : DebugCommand {
	public override void Execute(string[] parms) {
		EarlyAccessManager.LogNeededScenes();
	}
	public override void Help() {
		DebugConsole.inst.LogString("Log out USEDSCENES.txt contaning all tracks needed for current access config.");
	}
}

public class DC_AwardTrophy : DebugCommand {
	public override void Execute(string[] parms) {
		TrophyCabinet.Award(parms[1]);
	}
	public override void Help() {
		DebugConsole.inst.LogString(RTBlue("Award - give the player a named achievement"));
	}
}

public class DC_RandomGoals : DebugCommand {
    public override void Execute(string[] parms) {
        CONT.Goals.Randomise(0);
    }
    public override void Help() {
        DebugConsole.inst.LogString(RTBlue("RandomGoals - give the player three random sponsor goals"));
    }
}

public class DC_Localise : DebugCommand {
    public override void Execute(string[] parms) {
        // Needs a key; with only the command word it logs an error and returns without looking
        // anything up.
        if (parms.Length < 2) {
            DebugConsole.inst.LogString (RTRed ("\nNot enough parameters."));
            return;
        }
        DebugConsole.inst.LogString(Locale.Get(parms[1]));
    }

    public override void Help() {
        DebugConsole.inst.LogString(RTBlue("loc:key - display the localised string for the key, including all context-based substitutions."));
    }
}

public class DC_Help : DebugCommand {
    public override void Execute(string[] parms) {
        // With no argument it lists every registered command name; with one it prints that
        // command's help, or reports an unknown name.
        if (parms.Length < 2) {
            DebugConsole.inst.LogString(RTGreen("\nList of debug commands:"));
            foreach (string s in DebugConsole.inst.commands.Keys) {
                DebugConsole.inst.LogString(RTBlue(s));
            }
            DebugConsole.inst.LogString(RTGreen("Type ") + "help:command" + RTGreen(" for more details.\n"));
        } else {

            DebugCommand dc;
            if (DebugConsole.inst.commands.TryGetValue (parms [1], out dc)) {
                dc.Help ();
            } else {
                DebugConsole.inst.LogString(RTRed("Unknown command ") + parms[1]);
            }
        }
    }

    public override void Help() {
        DebugConsole.inst.LogString(RTBlue("\nSeriously?\n"));
    }
}

public class DC_Tweak : DebugCommand {
    public override void Execute(string[] parms) {
        if (parms.Length < 2) {
            DebugConsole.inst.LogString(RTRed("Not enough parameters."));
            return;
        }
        // One argument reads the tweak; two or more set it, and entries past parms[2] are ignored.
        if (parms.Length == 2) {
            string s = " " + parms[1] + RTGreen(" is currently ") + Tweaks.AsString(parms[1]);
            // Prints the runtime type of the registered tweak value before its name and current
            // value as text.
            DebugConsole.inst.LogString(RTGreen(TWK.registry[parms[1]].GetType().ToString()) + s);
            return;
        }
        Tweaks.SetString(parms[1], parms[2]);
        // The registry is read after SetString, so the type shown is that of the tweak as now
        // stored.
        DebugConsole.inst.LogString(RTGreen(TWK.registry[parms[1]].GetType().ToString()) + RTGreen(" ") + parms[1] + RTGreen(" now set to ") + parms[2]);
    }
    
    public override void Help() {
        DebugConsole.inst.LogString(RTBlue("\n" + 
            "twk:Name - display current value of tweak 'Name'\n" +
            "twk:Name:Value - set tweak 'Name' to 'Value'\n" +
            "NB: If you set a tweak that does not currently exist, a string tweak will be created by default.\n"
        ));
    }
}

public class DC_Timescale : DebugCommand {
    public override void Execute(string[] parms) {
        // No argument prints the time scale; one parses it with the ToFloat extension and sets it;
        // more arguments do nothing.
        if (parms.Length == 1) {
            DebugConsole.inst.LogString("Timescale: " + UnityEngine.Time.timeScale);
            return;
        }
        if (parms.Length == 2) {
            UnityEngine.Time.timeScale = parms[1].ToFloat();
            DebugConsole.inst.LogString("Setting timescale: " + UnityEngine.Time.timeScale);
            return;
        }
    }
    
    public override void Help() {
        DebugConsole.inst.LogString(RTBlue("\n" + 
            "twk:Name - display current value of tweak 'Name'\n" +
            "twk:Name:Value - set tweak 'Name' to 'Value'\n" +
            "NB: If you set a tweak that does not currently exist, a string tweak will be created by default.\n"
        ));
    }
}


public class DC_Context : DebugCommand {
    public override void Execute(string[] parms) {
        // A dot in the name marks a property of the current provider; without one the name is a
        // context slot. One argument reads, two write, and more do nothing.
        if (parms.Length < 2) {
            DebugConsole.inst.LogString(RTGreen("Not enough parameters."));
            return;
        }
        if (parms.Length == 2) {
            if (parms[1].Contains(".")) {
                ContextQuery cq = new ContextQuery(parms[1]);
                DebugConsole.inst.LogString(RTGreen("Queried context ") + parms[1] + RTGreen(". Response: ") + cq.AsString());
                return;
            } else {
                // Shows the UID of the provider currently boxed in that slot.
                DebugConsole.inst.LogString(RTGreen("Context ") + parms[1] + RTGreen(" is currently ") + ContextBox.Get(parms[1]).unboxed.UID());
                return;
            }
        }
        if (parms.Length == 3) {
            if (parms[1].Contains(".")) {   // Send Property
                ContextQuery cq = new ContextQuery(parms[1]);
                cq.Set(parms[2]);
                DebugConsole.inst.LogString(RTGreen("Sent ") + parms[2] + RTGreen(" to ") + parms[1]);
            } else {
                IContext c;
                // Providers are looked up by name in BaseContext.registry, the same keys
                // DC_ListProviders prints. An unknown name is reported and the slot is left
                // unchanged.
                if (BaseContext.registry.TryGetValue(parms[2], out c)) {
                    Context.Box(parms[1], c);
                    DebugConsole.inst.LogString(RTGreen("Context ") + parms[1] + RTGreen(" now set to ") + parms[2]);
                } else {
                    DebugConsole.inst.LogString(RTRed("Failed to find context provider ") + parms[2]);
                }
            }
        }
    }

    public override void Help() {
        DebugConsole.inst.LogString(RTBlue("cont:Name - displays the current context provider for 'Name'\n" +
        "cont:Name.Property - queries the current context provider for 'Name' for the value 'Property'\n" +
        "cont:Name:Provider - sets 'Provider' as the context provider for context 'Name'\n" +
        "cont:Name.Property:Value - attempts to set a Property of the current context provider.\n" +
        "Type 'listproviders' to get a list of all valid providers (this will include every team, driver, engineer etc).\n"+
        "Type 'prop:Name' to see the list of properties you can get and set for a context or provider."));
    }
}

public class DC_ListProviders : DebugCommand {
    public override void Execute(string[] parms) {
        foreach (string s in BaseContext.registry.Keys) {
            DebugConsole.inst.LogString(RTGreen(s));
        }
    }

    public override void Help() {
        DebugConsole.inst.LogString(RTBlue("Context providers are the things that supply responses when you query a context.\n" + 
                                           "Think of a context as a slot, and the provider as what's occupying the slot.\n" + 
                                           "For example, when you use 'Engineer.FullName', the context is 'Engineer' and the context provider for it is whichever\n" +
                                           "engineer is currently employed by Bluefield Racing."));
    }
}
