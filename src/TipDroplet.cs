/*
 * Shows a pit-wall tip and waits for that coroutine to finish.
 */
using System.Collections;
using UnityEngine;

public class TipDroplet : CooldownDroplet
{
    public override IEnumerator Execute()
    {
        yield return base.StartCoroutine(PitWallNews.inst.ShowTip());
    }
}
