/*
 * Passes a string argument to each typed event, skipping Action, then forwards it down the chain.
 */
using UnityEngine;
using UnityEngine.Events;

public class FO_String : FO_Template<string>
{
    public override void StringAction(string arg)
    {
        foreach (UnityEvent<string> e in actions)
        {
            e.Invoke(arg);
        }

        if (chain != null)
        {
            chain.StringAction(arg);
        }
    }
}
