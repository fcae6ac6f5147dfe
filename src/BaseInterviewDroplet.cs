using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base for the post-race interview droplets: an interview only comes up after one of the race
/// types listed in validRaceTypes, and then cools down as any CooldownDroplet does.
/// </summary>
public class BaseInterviewDroplet : CooldownDroplet
{
    [Tooltip("Race types (e.g. NormalRace, Mirror) after which this interview can come up")]
    public List<string> validRaceTypes = new List<string>();

    public override bool CooledDown()
    {
        // Checked before the cooldown, so a Checks cooldown only counts down after a valid race.
        if (!MyExtensions.ContainsString(validRaceTypes, CONT.WorldEvent.RaceType)) return false;
        return base.CooledDown();
    }
}
