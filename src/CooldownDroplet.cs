/*
 * Gives droplets their common gate: CooledDown decides and a debug setting can override it. A pass
 * runs Execute before the pass streams, while a fail runs only the fail streams. The default
 * Execute just restarts cooldown entry 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CooldownDroplet : Droplet
{
    [Header("Debug Settings")]
    public ForceMode debugForce = ForceMode.None;
    public enum ForceMode
    {
        None,
        Pass,
        Fail
    }

    public override IEnumerator Check()
    {
        // Evaluated even when the result is forced, so any side effects of CooledDown still
        // happen.
        bool passres = CooledDown();

        if (debugForce == ForceMode.Pass)
        {
            passres = true;
        }
        if (debugForce == ForceMode.Fail)
        {
            passres = false;
        }

        if (passres)
        {
            yield return Execute();

            foreach (Droplet dpl in passStreams)
            {
                yield return dpl.Check();
            }
        }
        else
        {
            foreach (Droplet dpl in failStreams)
            {
                yield return dpl.Check();
            }
        }
    }

    public override IEnumerator Execute()
    {
        TriggerCooldown(0);
        yield break;
    }
}
