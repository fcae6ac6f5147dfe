/*
 * Enables every listed behaviour and renderer when the feed content is a nonzero int, and disables
 * them all when it is zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class ComponentActivationFeed : Feed
{
    public List<Behaviour> components;
    public List<Renderer> renderers;

    public override void Refresh()
    {
        int i = 0;
        bool b = content.AsInt() != 0;

        for(i=0;i<components.Count;++i) {
            components[i].enabled = b;
        }

        for(i = 0; i < renderers.Count; ++i) {
            renderers[i].enabled = b;
        }
    }
}
