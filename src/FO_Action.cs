/*
 * FO_Basic invokes each listed UnityEvent in order whenever Action runs; FO_Template only holds a
 * list of typed events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class FO_Basic : FO_Base
{
    public List<UnityEvent> actions;

    public override void Action()
    {
        foreach (UnityEvent e in actions)
        {
            e.Invoke();
        }
    }
}

public class FO_Template<T> : FO_Base
{
    public List<UnityEvent<T>> actions;
}
