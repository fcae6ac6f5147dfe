/*
 * Shows a new-configuration news story whenever the full track has not been raced and the active
 * track name lacks "Alt"; no cooldown is checked or triggered.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CheckFullTrackDroplet : CooldownDroplet
{
    public override bool CooledDown()
    {
        if (TWK.HasRacedFullTrack == 1) return false;
        if (TWK.ActiveTrack.Contains("Alt")) return false;
        return true;
    }

    public override IEnumerator Execute()
    {
        TWK.NewsExpression = "Happy";
        yield return StartCoroutine(PitWallNews.inst.ShowFallout("[NEWS_NEW_CONFIGURATION_BODY]", 0, true));
    }
}
