/*
 * Shows a car's reset and wrong-way warnings, and moves it back onto the track when it has turned
 * round and dropped far enough behind. Start turns the component off until the "R_CanDrive" signal
 * calls Enable. From then on, each frame until the race is finished, Update checks first whether
 * the car is overturned and then whether it faces against the track. It raises the flags on
 * racingContext only after a shared grace delay runs out. Respawn places the car on the track
 * ahead of its current race position.
 */
using UnityEngine;

public class ResetCarMonitor : MonoBehaviour
{
    Vehicle vehicle;
    /// <summary>
    /// Grace time in seconds before a warning shows. It is reset to 2 on every frame the car is
    /// upright and facing forward, and it counts down while a problem lasts. It starts at 0, so a
    /// problem on the first frame shows at once.
    /// </summary>
    float warningDelay;

    void Start()
    {
        vehicle = GetComponent<Vehicle>();
        // Update stays off until the ready callback calls Enable.
        ReadySteady.WaitForIt("R_CanDrive", Enable);
        enabled = false;
    }

    void Enable()
    {
        enabled = true;
    }

    void Update()
    {
        // A finished car gets no new warnings or respawns, and its flags keep their last values.
        if (vehicle.raceRecord.finishedRace)
        {
            return;
        }

        //the wrongway checks need to use the correct direction
        Vector3 dir;
        if (vehicle.control.pitting)
        {
            dir = Waypoint.pit.GetTrackDirection(vehicle.trackCounter.pitPosition.y);
        }
        else
        {
            dir = Waypoint.track.GetTrackDirection(vehicle.trackCounter.racePosition.y);
        }

        // The dot product falls below 0.3 when the car's up axis tilts more than about 72.5
        // degrees from vertical. This test is checked before the wrong-way test.
        if (Vector3.Dot(transform.up, Vector3.up) < 0.3f)
        {
            // Both problem branches share one countdown, so moving from overturned to wrong-way
            // does not restart it.
            if (warningDelay > 0.0f)
            {
                warningDelay -= Time.deltaTime;
                return;
            }

            vehicle.racingContext.showReset = 1;
            vehicle.racingContext.showWrongWay = 0;
            vehicle.racingContext.showCarDisabled = 1;
        }
        else if (Vector3.Dot(transform.forward, dir) < 0.0f)
        {
            // A negative dot product means the car faces more than 90 degrees away from the
            // direction of the track or pit.
            if (warningDelay > 0.0f)
            {
                warningDelay -= Time.deltaTime;
                return;
            }

            vehicle.racingContext.showReset = 1;
            vehicle.racingContext.showWrongWay = 1;
            vehicle.racingContext.showCarDisabled = 0;

            // The car respawns only when it has dropped more than 40 track units behind its best
            // position. For example, furthest 500 and current 455 gives 45, which triggers a
            // respawn.
            if (vehicle.trackCounter.furthestPosition - vehicle.trackCounter.racePosition.y > 40.0f)
            {
                Respawn();
            }
        }
        else
        {
            warningDelay = 2.0f;
            vehicle.racingContext.showReset = 0;
        }
    }

    private void Respawn()
    {
        //deal with sticky bodies
        vehicle.rigid.velocity = Vector3.zero;
        vehicle.rigid.angularVelocity = Vector3.zero;

        //clear brake points
        foreach (Tyre t in vehicle.wheels)
        {
            t.wheel.brakeTorque = float.PositiveInfinity;
            t.impairment = 0;
        }

        Vector3 point, direction;
        // The respawn point is 5 track units ahead of the current race position.
        point = Waypoint.track.GetRespawnPosition(vehicle.trackCounter.racePosition.y + 5.0f, out direction);

        vehicle.transform.position = point;
        vehicle.transform.forward = direction;

        vehicle.racingContext.raceCamera.CameraSwapTidy();
    }
}
