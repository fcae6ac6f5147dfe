/*
 * Plays a list of sound elements, starting one coroutine per element, so each plays after its own
 * delay counted from Trigger and elements can overlap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundSequence : MonoBehaviour
{
    public bool is3D;
    public List<SoundSequenceElement> elements;

    public void Trigger()
    {
        foreach (SoundSequenceElement e in elements)
        {
            StartCoroutine(PlayElement(e));
        }
    }

    IEnumerator PlayElement(SoundSequenceElement sse)
    {
        // WaitForSeconds counts scaled game time, so a time scale of zero holds playback.
        yield return new WaitForSeconds(sse.time);

        NoiseHandle.OneShot(sse.noise).Pan(sse.pan).Volume(sse.volume).Play();
    }
}
