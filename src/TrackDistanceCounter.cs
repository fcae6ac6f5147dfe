/*
 * Tracks one vehicle's distance along the racing line and the pit lane on each physics step, turns
 * that distance into a lap count, and on each new lap records lap times and refills boost.
 * ForceFixedUpdate is called from outside rather than by Unity's FixedUpdate, and it does nothing
 * until the start/finish waypoint, PositionTracker and Environment all exist. Store and Retrieve
 * write and read the same fields in the same order, so a snapshot buffer can rewind both the
 * counter and its vehicle's race record.
 */
using Perks;
using System;
using UnityEngine;

public class TrackDistanceCounter : MonoBehaviour, ISnapshot
{
    public Waypoint startFinish;
    /// <summary>
    /// Starts far below any real distance, so the first Mathf.Max in ForceFixedUpdate takes the
    /// vehicle's actual position.
    /// </summary>
    public float furthestPosition = -100000;
    public Vehicle vehicle;
    public Vector3 racePosition;
    public float raceLineDelta;
    public float raceLineDeltaDelta;
    public Vector3 pitPosition;
    public float minY;
    public float lastLapTime;
    public float bestLapTime;
    public float lapBeganTime;
    public bool autoRefillBoost = true;
    public bool Include()
    {
        return true;
    }


    /// <summary>
    /// Must read the fields in exactly the order Store writes them, advancing the shared offset;
    /// otherwise every later value in the buffer is read into the wrong field.
    /// </summary>
    public void Retrieve(float[] buffer, ref int offset)
    {
        racePosition = MyExtensions.PullVector3(buffer, ref offset);
        pitPosition = MyExtensions.PullVector3(buffer, ref offset);
        raceLineDelta = buffer[offset++];
        raceLineDeltaDelta = buffer[offset++];
        lastLapTime = buffer[offset++];
        lapBeganTime = buffer[offset++];
        vehicle.raceRecord.time = buffer[offset++];
        // The lap count travels as a float and is truncated back to an int here.
        vehicle.raceRecord.lapCount = (int)buffer[offset++];
        vehicle.raceRecord.ScoreOffTrack = buffer[offset++];
        furthestPosition = buffer[offset++];
    }

    public void Store(float[] buffer, ref int offset)
    {
        MyExtensions.Push(buffer, ref offset, racePosition);
        MyExtensions.Push(buffer, ref offset, pitPosition);
        buffer[offset++] = raceLineDelta;
        buffer[offset++] = raceLineDeltaDelta;
        buffer[offset++] = lastLapTime;
        buffer[offset++] = lapBeganTime;
        buffer[offset++] = vehicle.raceRecord.time;
        buffer[offset++] = vehicle.raceRecord.lapCount;
        buffer[offset++] = vehicle.raceRecord.ScoreOffTrack;
        buffer[offset++] = furthestPosition;
    }

    void Start()
    {
        bestLapTime = 100000;
        lastLapTime = 0f;
    }

    public void ForceFixedUpdate()
    {
        if (startFinish == null || PositionTracker.inst == null || Environment.inst == null)
            return;

        //TRACK DISTANCE
        //---------------------------------------------------------------------------
        float rp = racePosition.x;
        // The previous x distance and the previous per-step delta are saved before GetTrackDist
        // overwrites racePosition, because both deltas below are differences against them.
        float rld = raceLineDelta;

        racePosition = Waypoint.track.GetTrackDist(transform.position, racePosition);

        raceLineDelta = racePosition.x - rp;
        // With a blend factor of 1, Lerp returns its target, so this is just the change in the
        // per-step delta since the last step.
        raceLineDeltaDelta = Mathf.Lerp(raceLineDeltaDelta, raceLineDelta - rld, 1.0f);

        minY = Mathf.Min(racePosition.y, minY);

        pitPosition = Waypoint.pit.GetTrackDist(transform.position, pitPosition);

        PositionTracker.inst.Register(vehicle);

        ///new furthest position code
        furthestPosition = Mathf.Max(furthestPosition, racePosition.y);

        // Completed laps come from the continuous y distance: with a track length of 1000, y =
        // 2500 gives 2. The cast truncates toward zero, so y = -300 would give 0; the check below
        // forces -1 for any negative distance.
        int lc = (int)(racePosition.y / Environment.inst.trackLength);

        //hackjab to place cars behind start line before race
        if (racePosition.y < 0)
            lc = -1;
        //---------------------------------------------------------------------------

        if (!vehicle.raceRecord.finishedRace)
        {
            // Only an increase counts, so driving backwards over the line never lowers lapCount.
            if (lc > vehicle.raceRecord.lapCount)
            {
                if (vehicle.slipstream && autoRefillBoost)
                {
                    // No refill happens on the change that reaches the event's lap total; a lap
                    // total of zero removes that limit.
                    if (lc < CONT.WorldEvent.Laps || CONT.WorldEvent.Laps == 0)
                    {
                        if (vehicle.racingContext)
                        {
                            // A pit reminder is queued when more than 40 boost is still left as
                            // any lap after the first crossing completes.
                            if (vehicle.slipstream.contents > 40 && lc > 0)
                                vehicle.racingContext.feedback.QueuePitMessage("[FORGOT_BOOST]", "Pete", "PM_Appear", vehicle.racingContext.feedback.PitMessageInfo);

                            // Every other vehicle whose y distance is behind this one gets a
                            // back-marker boost refill.
                            foreach (var rc in RacingContextManager.inst.activeRacingContexts)
                                if (rc.vehicle != vehicle && rc.vehicle.trackCounter.racePosition.y < racePosition.y && rc.vehicle.slipstream)
                                    rc.vehicle.slipstream.Refill(TWK.BackMarkerBoost); //vehicle could be inactive if  player has current stage races enabled

                            if (!vehicle.control.pitting && TWK.RaceState == "Racing")
                                Hullabaloo.AutoPlay("BoostBarFill");
                        }

                        vehicle.slipstream.contents = vehicle.slipstream.capacity;
                    }
                }

                // lapCount is updated before the lap time is taken, and SetLapTime uses the
                // zero-based index lc - 1, for example index 0 when the first lap completes.
                vehicle.raceRecord.lapCount = lc;

                if (vehicle.raceRecord.lapCount > 0)
                {
                    lastLapTime = (vehicle.raceRecord.time - lapBeganTime);
                    vehicle.raceRecord.SetLapTime(lc - 1, lastLapTime);

                    if (lastLapTime < bestLapTime)
                        bestLapTime = lastLapTime;
                }

                // The first crossing, from -1 to 0, records no lap time and only sets this start
                // time.
                lapBeganTime = vehicle.raceRecord.time;
            }

            if (TWK.RaceState == "Racing")
            {
                // Race time advances only in the "Racing" state and stops once the record is
                // marked finished.
                vehicle.raceRecord.time += Time.fixedDeltaTime;
            }
        }
    }
}
