/*
 * Holds one serializable sound sequence step: time, volume, pan and noise name.
 */
using System;

[Serializable]
public struct SoundSequenceElement {
    public float time;
    public float volume;
    public float pan;
    public string noise;
}
