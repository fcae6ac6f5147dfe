/*
 * Links components into a chain: each typed entry point runs the argument-free Action hook, then
 * passes the same argument to chain, so one call walks the links until one is null.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class FO_Base : MonoBehaviour
{
    /// <summary>
    /// Hidden from the inspector, so the link has to be set from code.
    /// </summary>
    [HideInInspector]
    public FO_Base chain;

    public virtual void Action()
    {
    }

    public virtual void StringAction(string arg)
    {
        Action();
        if (chain != null)
        {
            chain.StringAction(arg);
        }
    }

    public virtual void IntAction(int arg)
    {
        Action();
        if (chain != null)
        {
            chain.IntAction(arg);
        }
    }

    public virtual void FloatAction(float arg)
    {
        Action();
        if (chain != null)
        {
            chain.FloatAction(arg);
        }
    }

    public virtual void ObjectAction(UnityEngine.Object arg)
    {
        Action();
        if (chain != null)
        {
            chain.ObjectAction(arg);
        }
    }
}
