/*
 * Shows the first-time tip when the Tweaks flag named FirstTimeHint plus the short race type
 * equals 1, and never when no world event is set; no cooldown is used.
 */
using System.Collections;
using UnityEngine;


public class FirstTimeTipDroplet : CooldownDroplet
{
    public override IEnumerator Execute()
    {
        yield return StartCoroutine(PitWallNews.inst.ShowFirstTimeTip());
    }

    public override bool CooledDown()
    {
        if (CONT.WorldEvent == null) return false;
        string raceType = CONT.WorldEvent.RaceTypeShort();
        string hint = "FirstTimeHint" + raceType;
        Debug.Log("Checking first time hint [" + hint + "] " + (Tweaks.AsInt(hint, 0) == 1));
        if (Tweaks.AsInt(hint, 0) == 1) return true;
        return false;
    }
}
