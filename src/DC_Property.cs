/*
 * Console command that reads, lists or writes properties on context providers looked up by name in
 * BaseContext.registry, with ContextBox as a fallback for listing. The number of colon-separated
 * parts picks the mode. Two parts read a value or list properties, three parts write one, and any
 * other count does nothing after the length check.
 */
using System;
using System.Linq;
using UnityEngine;


public class DC_Property : DebugCommand
{
    public override void Execute(string[] parms)
    {
        if (parms.Length < 2)
        {
            DebugConsole.inst.LogString(MyExtensions.RTGreen($"Not enough parameters."));
            return;
        }

        if (parms.Length == 2) // one field so we will query for the value
        {
            var query = parms[1];

            // Splitting on '.' uses only the first two pieces, so "prop:Car.Speed" reads property
            // Speed of provider Car, and "prop:A.B.C" reads B of A.
            if (query.Contains("."))
            {
                var tuple = query.Split('.');
                if (BaseContext.registry.TryGetValue(tuple[0], out var ctx))
                {
                    var response = ctx[tuple[1]];
                    DebugConsole.inst.LogString(MyExtensions.RTGreen("Queried provider ") + query + MyExtensions.RTGreen(". Response: ") + response);
                    return;
                }
                else
                {
                    DebugConsole.inst.LogString(MyExtensions.RTRed($"Couldn't find that provider."));
                    return;
                }
            }

            if (BaseContext.registry.TryGetValue(query, out var ctx2))
            {
                DebugConsole.inst.LogString(MyExtensions.RTBlue($"Available properties (R)=Read Only:\n{ctx2.ListProperties()}\n"));
                return;
            }

            // Names not in the registry fall back to ContextBox; an unboxed value equal to
            // ContextFree.inst counts as nothing found.
            var ctxBox = ContextBox.Get(query);
            if (ctxBox.unboxed != ContextFree.inst)
            {
                DebugConsole.inst.LogString(MyExtensions.RTBlue($"Available properties (R)=Read Only:\n{ctxBox.unboxed.ListProperties()}\n"));
                return;
            }                    
            
            DebugConsole.inst.LogString(MyExtensions.RTRed($"Couldn't find that provider or context."));
            return;
        }

        if (parms.Length == 3) // Two fields so we want to SET a value on a provider
        {
            var query = parms[1];
            var value = parms[2];

            // The value reaches ContextSet as the raw string, so "prop:Car.Speed:12" sends "12".
            // Without a dot the query names a whole provider, and the set is refused.
            if (query.Contains("."))
            {
                var tuple = query.Split('.');
                if (BaseContext.registry.TryGetValue(tuple[0], out var ctx))
                {
                    ctx.ContextSet(tuple[1], value);
                    DebugConsole.inst.LogString(MyExtensions.RTGreen("Sent ") + value + MyExtensions.RTGreen(" to provider ") + query);
                    return;
                }
                else
                {
                    DebugConsole.inst.LogString(MyExtensions.RTRed($"Couldn't find that provider."));
                    return;
                }
            }

            DebugConsole.inst.LogString(MyExtensions.RTRed("It is not possible to 'set' an entire context provider; they are what they are.") + value);
            return;
        }
    }

    public override void Help()
    {
        DebugConsole.inst.LogString(MyExtensions.RTBlue($"prop:ProviderName - list all the properties that can be read or written for a provider\nprop:ProviderName.Property - display the current value of a property\nprop:ProviderName.Property:Value - attempt to set a property of the provider"));
    }
}
