/*
 * Plays whatever phone-call fallout is pending. CooledDown takes and clears the fallout, boxes the
 * caller if it is registered, and asks StringScript.Prep for a variant; it fails on an empty event
 * or a negative variant. Execute then runs the script and shows that variant.
 */
using System.Collections;
using UnityEngine;

public class FalloutDroplet : CooldownDroplet
{
    string falloutEvent = null;
    int alt;

    public override bool CooledDown()
    {
        falloutEvent = TWK.PhoneCallFallout;
        TWK.PhoneCallFallout = "";

        if (falloutEvent == "") return false;

        if (BaseContext.registry.TryGetValue(TWK.PhoneFalloutCaller, out IContext res))
        {
            Context.Box("FalloutChar", res);
        }

        alt = StringScript.Prep(falloutEvent);

        if (alt < 0) return false;

        return true;
    }

    public override IEnumerator Execute()
    {
        TWK.NewsExpression = CastList.RandomExpressionString(CastList.ExpressionMask.RandomCommentary);
        StringScript.Execute(falloutEvent, alt);
        yield return StartCoroutine(PitWallNews.inst.ShowFallout(falloutEvent, alt, false));
    }
}
