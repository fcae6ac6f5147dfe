/*
 * Schedules at most one component failure for the vehicle during a race and applies it when the
 * vehicle reaches a chosen distance. Once the "R_CanDrive" signal fires, a roll against
 * TWK.ComponentFailChance decides whether anything fails; if so, a point measured in laps is
 * picked and converted to track distance. Update compares the vehicle's race position with that
 * point and, once it is passed, runs the handler for the component named in TWK.ComponentToFail.
 * Each handler adds wear or wing damage, plays a sound, starts a visual effect and shakes the
 * camera, and a critical pit message follows. Snapshots save and restore only the fired flag.
 */
using System;
using UnityEngine;


/// <summary>
/// Causes Mechanical failure for Player
/// </summary>
public class PlayerMechanicalFailure : MonoBehaviour, ISnapshot
{
    // Vars

    private Vehicle vehicle;
    /// <summary>
    /// Stays at float.MaxValue until scheduled, so Update never fires before ScheduleMalfunction
    /// has run.
    /// </summary>
    private float malfunctionPoint = float.MaxValue;
    private bool hasMalfunctioned;
    /// <summary>
    /// Scales only the first of the two damage draws in each handler; set to 1.4 for single-lap
    /// events.
    /// </summary>
    private float severity = 1.0f;


    // Start

    private void Start()
    {
        vehicle = GetComponent<Vehicle>();

        // Scheduling waits for the drive signal so that lap count and track length are read at
        // race start.
        ReadySteady.WaitForIt("R_CanDrive", ScheduleMalfunction);
    }


    // Schedule failure

    private void ScheduleMalfunction()
    {
        // Decide if any malfunction will occur..

        if (UnityEngine.Random.Range(0, 100) > TWK.ComponentFailChance)
        {
            // Clears the shared component name when no failure is rolled; the point stays at
            // float.MaxValue.
            TWK.ComponentToFail = "";
            return;
        }

        // If bad nuff - decide when malfunction will occur..

        if (CONT.WorldEvent.Laps > 1)
        {
            // Example: with a chance of 20 and 5 laps, the point falls between 1.0 and 4.5 laps,
            // and a higher chance moves the earliest point sooner.
            malfunctionPoint = UnityEngine.Random.Range((1.2f - TWK.ComponentFailChance / 100.0f), (float)CONT.WorldEvent.Laps - 0.5f);
            severity = 1.0f;
        }
        else if (CONT.WorldEvent.Laps > 0)
        {
            malfunctionPoint = UnityEngine.Random.Range(0.3f, 0.7f);
            severity = 1.4f;
        }
        else
        {
            malfunctionPoint = UnityEngine.Random.Range((1.2f - TWK.ComponentFailChance / 100.0f), 3.0f);
            severity = 1.0f;
        }

        // .. and express in track distance

        malfunctionPoint *= Environment.inst.trackLength;
    }


    // Malfunction if failure component scheduled

    private void Update()
    {
        // racePosition.y is compared with a value in track-distance units, so it is read as
        // distance covered.
        if (vehicle.trackCounter.racePosition.y < malfunctionPoint || hasMalfunctioned)
            return;

        // Set before the switch, so an unknown component name still ends checking for good, but no
        // pit message is posted.
        hasMalfunctioned = true;

        switch (TWK.ComponentToFail)
        {
            case "ENGINE": EngineMalfunction(); break;
            case "GEARBOX": GearboxMalfunction(); break;
            case "SUSPENSION": SuspensionMalfunction(); break;
            case "BRAKES": BrakesMalfunction(); break;
            case "BODYWORK": BodyworkMalfunction(); break;
            default: return;
        }

        vehicle.racingContext.feedback.DismissAllPitMessages();
        vehicle.racingContext.feedback.QueuePitMessage("[RELIABILITY_PITMESSAGE_" + TWK.ComponentToFail + "]", "Pete", "PM_Appear", vehicle.racingContext.feedback.PitMessageCritical);
    }


    // Individual component malfunctions

    void EngineMalfunction()
    {
        Hullabaloo.AutoPlay("DamageEngine");
        vehicle.racingContext.engineWear += UnityEngine.Random.Range(30.0f, 50.0f) * severity;
        vehicle.racingContext.engineWear += UnityEngine.Random.Range(30.0f, 50.0f);

        vehicle.engine.puffSmoke = Time.time + 4.0f;
        vehicle.racingContext.raceCamera.Jiggle(0.1f, 1.9f, 0.9f);
        vehicle.racingContext.raceCamera.PosJiggle(0.2f, 1.9f, 0.9f);
    }

    void GearboxMalfunction()
    {
        Hullabaloo.AutoPlay("DamageGearbox");
        vehicle.racingContext.gearboxWear += UnityEngine.Random.Range(30.0f, 50.0f) * severity;
        vehicle.racingContext.gearboxWear += UnityEngine.Random.Range(30.0f, 50.0f);

        vehicle.gearbox.puffOil = Time.time + 4.0f;
        vehicle.racingContext.raceCamera.Jiggle(0.05f, 1.9f, 0.9f);
        vehicle.racingContext.raceCamera.PosJiggle(0.1f, 1.9f, 0.9f);
    }

    void SuspensionMalfunction()
    {
        Hullabaloo.AutoPlay("DamageSuspension");
        vehicle.racingContext.suspensionWear += UnityEngine.Random.Range(30.0f, 50.0f) * severity;
        vehicle.racingContext.suspensionWear += UnityEngine.Random.Range(30.0f, 50.0f);

        vehicle.chassis.puffSparks = Time.time + 3.0f;
        vehicle.racingContext.raceCamera.Jiggle(0.05f, 1.9f, 0.9f);
        vehicle.racingContext.raceCamera.PosJiggle(0.1f, 0.2f, 0.9f);
    }

    void BrakesMalfunction()
    {
        Hullabaloo.AutoPlay("DamageBrakes");
        vehicle.racingContext.brakesWear += UnityEngine.Random.Range(30.0f, 50.0f) * severity;
        vehicle.racingContext.brakesWear += UnityEngine.Random.Range(30.0f, 50.0f);

        vehicle.brakes.puffSparks = Time.time + 3.0f;
        vehicle.racingContext.raceCamera.Jiggle(0.05f, 1.9f, 0.9f);
        vehicle.racingContext.raceCamera.PosJiggle(0.1f, 1.9f, 0.9f);
    }

    void BodyworkMalfunction()
    {
        Hullabaloo.AutoPlay("DamageBodywork");
        // Range(0, 2) on integers returns 0 or 1, so each wing has an equal chance.
        Wing wing = (UnityEngine.Random.Range(0, 2) == 0) ? vehicle.frontWing : vehicle.rearWing;
        wing.damage += UnityEngine.Random.Range(30.0f, 60.0f) * severity;
        wing.damage += UnityEngine.Random.Range(30.0f, 60.0f);

        wing.ApplyJiggle(UnityEngine.Random.Range(10.0f, 20.0f));
        vehicle.racingContext.raceCamera.Jiggle(0.05f, 1.9f, 0.9f);
        vehicle.racingContext.raceCamera.PosJiggle(0.1f, 1.9f, 0.9f);
    }


    // Snapshot

    bool ISnapshot.Include()
    {
        return true;
    }

    void ISnapshot.Store(float[] buffer, ref int offset)
    {
        // Store and Retrieve must handle the same fields in the same order. The malfunction point
        // is not saved, so restoring a snapshot from before the failure lets it fire again at the
        // same point.
        buffer.Push(ref offset, hasMalfunctioned);
    }

    void ISnapshot.Retrieve(float[] buffer, ref int offset)
    {
        hasMalfunctioned = buffer.PullBool(ref offset);
    }
}
