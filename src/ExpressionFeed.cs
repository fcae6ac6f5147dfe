/*
 * Each frame applies the feed's unboxed context and shoulder flag to a child CustomCharacter,
 * searching again while none is found.
 */
using UnityEngine;

public class ExpressionFeed : Feed
{
    public CustomCharacter target;
    public bool showShoulders = true;

    void Start()
    {

    }

    void Update()
    {
        if (target == null)
        {
            target = GetComponentInChildren<CustomCharacter>();
            if (target == null)
                return;
        }

        target.showShoulders = showShoulders;
        target.FeedAppearance(content.boxedContext.unboxed);
    }
}
