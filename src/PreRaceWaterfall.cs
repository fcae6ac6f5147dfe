/*
 * Runs the pre-race droplet chain. It clears the shady and phone fallouts, loads the chain's
 * career state and checks the chain unless the event is a test drive. It then saves state and
 * career data, plays an engine rev and signals WaterfallDone.
 */
using System.Collections;

using UnityEngine;

public class PreRaceWaterfall : MonoBehaviour
{
    public Droplet waterfall;
    
    public IEnumerator CheckWaterfall()
    {
        TWK.ShadyOutcome = "";
        TWK.PhoneCallFallout = "";
        waterfall.LoadCareer();
        if (CONT.WorldEvent.raceType != "TestDrive")
        {
            yield return StartCoroutine(waterfall.Check());
        }
        // Saved even when the check was skipped for a test drive.
        waterfall.SaveCareer();
        CareerData.Save("");
        Hullabaloo.AutoPlay("EngineRev");
        FlowPump.Message("WaterfallDone");
    }
}
