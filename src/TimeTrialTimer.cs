/*
 * Subclasses EventTimer, with Start and UpdateTime simply deferring to the base versions.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;

public class TimeTrialTimer:EventTimer
{
    public override void Start()
    {
        base.Start();
    }
    public override void UpdateTime()
    {
        base.UpdateTime();
    }
}
