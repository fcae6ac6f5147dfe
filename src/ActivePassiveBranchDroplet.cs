/*
 * Branches an interview chain on a dice roll: in a listed race type, or when forced to pass, a
 * roll plus a carried bonus must reach threshold to run the pass streams, otherwise the fail
 * streams run. activeCooldown serves as that bonus, growing by one on each check that cannot roll
 * and halving after every roll.
 */
using System.Collections;
using UnityEngine;

public class ActivePassiveBranchDroplet : BaseInterviewDroplet
{
    public int rollRange;
    public int threshold;

    public override IEnumerator Check()
    {
        if (MyExtensions.ContainsString(validRaceTypes, CONT.WorldEvent.RaceType) || debugForce == ForceMode.Pass)
        {
            if (debugForce != ForceMode.Fail)
            {
                // Reseeds Unity's shared generator from the frame count, so two rolls made in the
                // same frame give the same value.
                UnityEngine.Random.InitState(Time.frameCount);
                // With rollRange 10, activeCooldown 4 and threshold 8, the result spans 4 to 13
                // and passes for raw rolls of 4 or more.
                int result = UnityEngine.Random.Range(0, rollRange) + activeCooldown;
                activeCooldown /= 2;
                if (result >= threshold || debugForce == ForceMode.Pass)
                {
                    foreach (Droplet dpl2 in passStreams)
                    {
                        yield return dpl2.Check();
                    }
                    yield break;
                }
                {
                    foreach (Droplet dpl in failStreams)
                    {
                        yield return dpl.Check();
                    }
                    yield break;
                }
            }
        }
        activeCooldown += 1;
        foreach (Droplet dpl3 in failStreams)
        {
            yield return dpl3.Check();
        }
        yield break;
    }
}
