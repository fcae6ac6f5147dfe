/*
 * Runs every pass stream, then saves the career under saveState so the save includes their
 * changes; fail streams are not run.
 */
using System.Collections;
using UnityEngine;

public class CareerSaveDroplet : Droplet
{
    public string saveState = "DEFAULT";
    public override IEnumerator Check()
    {
        foreach (Droplet dpl in passStreams)
        {
            yield return dpl.Check();
        }
        CareerData.Save(saveState);
        yield break;
    }
}
