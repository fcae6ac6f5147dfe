/*
 * Runs the end-of-race podium. EndOfRace takes the top three finishers from RaceOutcome, silences
 * and valets them, plays the transition and publishes each podium driver as a named context. It
 * then hides every car on track and starts DriveIntoPlace for each podium car, third place first.
 * DriveIntoPlace teleports a car to its entry point, drives it toward its stop point, and then
 * holds the brakes for as long as the coroutine runs. Places with no finisher stay null and are
 * skipped throughout.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PodiumSequence : MonoBehaviour
{
    public Transform firstPlaceEnter;
    public Transform secondPlaceEnter;
    public Transform thirdPlaceEnter;

    public Transform firstPlaceStop;
    public Transform secondPlaceStop;
    public Transform thirdPlaceStop;

    public RectTransform firstPlaceUISlot;
    public RectTransform secondPlaceUISlot;
    public RectTransform thirdPlaceUISlot;
    
    public float firstPlaceSpeed = 3;
    public float secondPlaceSpeed = 3;
    public float thirdPlaceSpeed = 3;

    public Animator transition;
    public Camera podiumCam;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    /// <summary>
    /// GetComponentInChildren also checks this object itself and returns the first active Canvas
    /// found.
    /// </summary>
    public void HideOverlay()
    {
        GetComponentInChildren<Canvas>().enabled = false;
    }

    Vehicle VehicleFinishedInPos(int i)
    {
        // Positions are 1-based; this returns null when no vehicle is recorded for that place.
        var finished = RaceOutcome.inst.GetFinishedIn(i);
        return finished != null ? finished.vehicle : null;
    }

    public System.Collections.IEnumerator EndOfRace()
    {
        HBMusic.inst.Decay();

        foreach (var lt in FindObjectsOfType<LocationTracker>(true))
        {
            Destroy(lt.gameObject);
        }

        //populate - will get nulls if there were insufficient crossings
        Vehicle first = null;
        Vehicle second = null;
        Vehicle third = null;

        int count = PositionTracker.inst.carsInRaceOrder.Length;

        foreach (var rc in RacingContextManager.inst.activeRacingContexts)
        {
            rc.raceCamera.enabled = false;
        }

        // A place is filled only when enough cars were in race order and a finisher exists; with
        // two cars, for example, third stays null.
        if (count > 0 && VehicleFinishedInPos(1) != null)
        {
            first = VehicleFinishedInPos(1);
            first.engine.engineOffSFX.Stop();
            first.engine.engineOnSFX.Stop();
            first.ValetCar();
        }
        if (count > 1 && VehicleFinishedInPos(2) != null)
        {
            second = VehicleFinishedInPos(2);
            second.engine.engineOffSFX.Stop();
            second.engine.engineOnSFX.Stop();
            second.ValetCar();
        }
        if (count > 2 && VehicleFinishedInPos(3) != null)
        {
            third = VehicleFinishedInPos(3);
            third.engine.engineOffSFX.Stop();
            third.engine.engineOnSFX.Stop();
            third.ValetCar();            
        }

        PositionTracker.inst.enabled = false;
        GameObject.FindGameObjectWithTag("FSTransition").GetComponent<Animator>().Play("ToPodiumTransition");
        yield return new WaitForSeconds(0.5f);

        // Podium children are revealed only after the 0.5 s wait that follows the start of the
        // transition animation.
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(true);
        }

        //Force podium cam...
        TWK.CameraState = "PodiumCam";

        var isMP = CONT.WorldEvent.RaceType == "Multiplayer";

        RacingContextManager.inst.DisableRaceCameras();

        if (first)
        {
            if (first.racingContext)
            {
                Context.Box("FirstPlaceDriver", first.racingContext);
                // In multiplayer the flag is the 1-based player index, so playerIndex 0 gives 1;
                // single-player cars and cars without a context get 0.
                TWK.FirstPlaceIsPlayer = isMP ? first.racingContext.playerIndex + 1 : 0;

                //check if we won a sim race
                if (isMP && CONT.Multiplayer.aICars >= 3)
                {
                    // Awarded only for a multiplayer win, by a car with a racing context, against
                    // at least three AI cars.
                    TrophyCabinet.Award("BeatCompetition");
                }
            }
            else //a rival (only record driver name)
            {
                // Cars without a racing context box the team's driver instead.
                Context.Box("FirstPlaceDriver", first.control.team.driver);
                TWK.FirstPlaceIsPlayer = 0; //necessary for "playerCar" rig positioning
            }
        }

        if (second)
        {
            if (second.racingContext)
            {
                Context.Box("SecondPlaceDriver", second.racingContext);
                TWK.SecondPlaceIsPlayer = isMP ? second.racingContext.playerIndex + 1 : 0;
            }
            else //a rival (only record driver name)
            {
                Context.Box("SecondPlaceDriver", second.control.team.driver);
                TWK.SecondPlaceIsPlayer = 0; //necessary for "playerCar" rig positioning
            }
        }

        if (third)
        {
            if (third.racingContext)
            {
                Context.Box("ThirdPlaceDriver", third.racingContext);
                TWK.ThirdPlaceIsPlayer = isMP ? third.racingContext.playerIndex + 1 : 0;
            }
            else  //a rival (only record driver name)
            {
                Context.Box("ThirdPlaceDriver", third.control.team.driver);
                TWK.ThirdPlaceIsPlayer = 0; //necessary for "playerCar" rig positioning
            }
        }

        // Every car on track is parked high above the scene; DriveIntoPlace later teleports the
        // podium cars back down to their entry points.
        StopAndHideAllCars();                

        yield return new WaitForSeconds(0.1f);
        UISettings.uiWantsMouse = true;

        // Third place starts first, and all three coroutines then run side by side.
        if (third != null)
        {
            third.driverInfo.SetTrackPosition(3);
            third.control.helmet.SetActive(true);
            StartCoroutine(DriveIntoPlace(third, thirdPlaceEnter, thirdPlaceStop, thirdPlaceUISlot, thirdPlaceSpeed));
        }
        if (second != null)
        {
            second.driverInfo.SetTrackPosition(2);
            second.control.helmet.SetActive(true);
            StartCoroutine(DriveIntoPlace(second, secondPlaceEnter, secondPlaceStop, secondPlaceUISlot, secondPlaceSpeed));
        }
        if (first != null)
        {
            first.driverInfo.SetTrackPosition(1);
            first.control.helmet.SetActive(true);
            StartCoroutine(DriveIntoPlace(first, firstPlaceEnter, firstPlaceStop, firstPlaceUISlot, firstPlaceSpeed));
        }
    }

    private System.Collections.IEnumerator DriveIntoPlace(Vehicle vehicle, Transform from, Transform to, Transform uiSlot, float speed)
    {
        // Velocities, steering and handbrake are reset so the car starts still at the entry pose;
        // the low drag undoes the huge drag set by StopAndHideAllCars.
        vehicle.transform.position = from.transform.position;
        vehicle.transform.forward = from.transform.forward;
        vehicle.rigid.rotation = from.transform.rotation;
        vehicle.rigid.angularVelocity = Vector3.zero;
        vehicle.rigid.velocity = Vector3.zero;
        vehicle.control.leftRight = 0;
        vehicle.rigid.drag = 0.1f;
        vehicle.handBrake = false;

        // Control is switched off so that only the velocity written below moves the car.
        vehicle.control.enabled = false;

        bool hasStopped = false;

        while (!hasStopped)
        {
            // t is the remaining distance to the stop point, measured along the entry's forward
            // axis.
            var t = Vector3.Dot(from.transform.forward, to.position - vehicle.transform.position);

            // Speed scales with the remaining distance, capped at 10: with speed 3, t=4 gives 12
            // units/s and t=20 gives 30. Vertical velocity is kept so gravity still acts.
            var v = from.transform.forward * speed * Mathf.Clamp(t, 0, 10);
            v.y = vehicle.rigid.velocity.y;
            vehicle.rigid.velocity = v;

            // Arrival is declared within 0.5 units, or once the car has passed the stop point and
            // t turns negative.
            if (t < 0.5f)
            {
                hasStopped = true;
            }

            yield return new WaitForFixedUpdate();
        }

        // After arrival the car is pinned by infinite drag and full brakes every physics step. The
        // loop never ends, so it lasts until the coroutine is stopped or its MonoBehaviour is
        // disabled or destroyed.
        vehicle.rigid.drag = float.PositiveInfinity;
        
        while (true)
        {            
            vehicle.brakes.Apply(1, 0, 0);
            yield return new WaitForFixedUpdate();
        }
    }

    void StopAndHideAllCars()
    {
        foreach (var v in PositionTracker.inst.carsOnTrack)
        {
            // Zero velocity, selfDrive on, aiVersion -1, drag 100000 and motor 0 keep each car
            // still before it is moved 20000 units up.
            v.rigid.velocity = Vector3.zero;
            v.control.selfDrive = true;
            v.control.aiVersion = -1;

            v.rigid.drag = 100000;

            v.control.motor = 0;

            v.transform.position = Vector3.up * 20000;
        }
    }
}
