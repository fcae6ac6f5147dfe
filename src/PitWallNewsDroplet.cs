using MoonSharp.Interpreter;
using System.Collections;
using UnityEngine;

public class PitWallNewsDroplet : Droplet
{
    override public IEnumerator Check()
    {
        LoadCareer();
        // Fallout from the previous run is reset before the streams run so it does not carry over.
        TWK.RivalPrankFallout = "";
        TWK.RivalPrankDriver = -1;
        yield return passStreams[0].Check();
        TWK.PhoneCallFallout = "";
        Context.Box("NewsOpp1", null); //clear so we don't get stuck in a loop if the time period changes
        FlowPump.Message("PitWallNewsDone");
        SaveCareer();
    }
}
