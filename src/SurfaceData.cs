/*
 * Serializable per-surface parameters built on Bumpiness: dry and wet grip, abrasion and impact
 * damage curves, suspension wear, visual impairment, random jiggle, tyre and skid noise names,
 * drag, and whether the surface counts as track.
 */
using System;
using UnityEngine;

[Serializable]
public class SurfaceData : Bumpiness
{
    public string name;

    public float grip = 1;
    public AnimationCurve abrasionDamage;
    public float suspensionWear = 1f;
    public float wearFactor;
    public AnimationCurve impactDamage;
    public float impairmentRate;
    public Color impairmentColor;
    public float jiggleOdds;
    public float jiggleAmount;
    public bool debris;
    public float moistureLevel;
    public float rainEffect;
    public string tyreNoiseString;
    public string skidNoiseString;
    public float wetgrip;

    public float drag;
    public bool onTrack;
}
