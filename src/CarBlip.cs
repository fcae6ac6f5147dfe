/*
 * Draws a minimap of the race: one icon per car on track, plus the start/finish line, the pit
 * entry and the next active checkpoint. Update compares the icon count with PositionTracker's car
 * list each frame and calls CreateBlips to rebuild the icons whenever the two differ. It then maps
 * every car's world position onto the map and recolours AI icons by race position relative to this
 * player. HighlightVehicle makes one icon pulse through its Animator, and the StopPulse coroutine
 * clears the pulse after five seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CarBlip : MonoBehaviour
{
    public RacingContext racingContext;
    public GameObject carIconTemplate;
    public GameObject thisPlayerCarIconTemplate;
    public GameObject playerCarIconTemplate;
    public GameObject targetCarIconTemplate;
    public Color aiInFrontColour = Color.red;
    public Color aiBehindColour = Color.gray;
    public Transform startFinishLine;
    public Transform pitEntry;
    public Transform nextCheckpoint;
    /// <summary>
    /// Parallel to vehicles: carIcons[i] is the icon for vehicles[i]. CreateBlips always rebuilds
    /// both arrays together, so the indices stay matched.
    /// </summary>
    Image[] carIcons;
    Vehicle[] vehicles;
    private float highlightAlpha = 1f;
    public float mapSize;
    Image animatingIcon;
    Image targetIcon;
    /// <summary>
    /// Cached and reused by every StopPulse call; it sets the five-second pulse length.
    /// </summary>
    WaitForSeconds stopDelay = new WaitForSeconds(5f);
    void Awake()
    {
    }

    void Start( )
    {
        // Empty arrays let the destroy loop in CreateBlips and the count check in Update run
        // before any car exists. With zero cars on track the lengths match (0 == 0), so no icons
        // are built.
        carIcons    = new Image[0];
        vehicles    = new Vehicle[0];
        if (CONT.WorldEvent.raceType == "Multiplayer")
        {
            // Scales the map for Multiplayer, e.g. a mapSize of 100 becomes 130.
            mapSize *= 1.3f;
        }
        if (CONT.WorldEvent.raceType == "Checkpoint")
        {
            // Both AI colours become the same, so in Checkpoint races the ahead/behind colouring
            // in Update shows no difference.
            aiInFrontColour = aiBehindColour;
        }
        
    }

    /// <summary>
    /// Icon templates are chosen in priority order: this player's car, any other car with a
    /// racingContext, a car on the team at TWK.ShadyTarget when TWK.ShadyOutcome is "FIXPODIUM",
    /// and otherwise the generic template.
    /// </summary>
    void CreateBlips()
    {
        // Remove Old Items
        foreach (Image icon in carIcons)
        {
            Destroy(icon.gameObject);
        }

        // The arrays are sized from the current count, so the next Update check matches and no
        // rebuild happens until the count changes again.
        carIcons = new Image[PositionTracker.inst.carsOnTrack.Count];
        vehicles = new Vehicle[PositionTracker.inst.carsOnTrack.Count];

        if (PositionTracker.inst.carsOnTrack.Count > 0)
        {
            for (int i = 0; i < vehicles.Length; i++)
            {
                Vehicle vehicle = PositionTracker.inst.carsOnTrack[i];
                vehicles[i] = vehicle;

                if (vehicle == this.racingContext.vehicle)
                {
                    carIcons[i] = Instantiate(thisPlayerCarIconTemplate, this.transform).GetComponent<Image>();
                    carIcons[i].color = this.racingContext.hudColourBright;
                }
                else if (vehicle.racingContext)
                {
                    carIcons[i] = Instantiate(playerCarIconTemplate, this.transform).GetComponent<Image>();
                    carIcons[i].color = vehicle.racingContext.hudColourBright;
                }
                else if (TWK.ShadyOutcome == "FIXPODIUM" && vehicle.control.team == TWK.RaceData.teamsInRace[TWK.ShadyTarget])
                {
                    // targetIcon keeps this icon so that it can be raised to the top of the draw
                    // order here and in every Update.
                    targetIcon = carIcons[i] = Instantiate(targetCarIconTemplate, this.transform).GetComponent<Image>();                    
                }
                else
                {
                    carIcons[i] = Instantiate(carIconTemplate, this.transform).GetComponent<Image>();
                }
            }

            // In Unity UI, later siblings draw on top. Icons of player-controlled cars are moved
            // to the end first; the next loop then moves this player's own icon to the front,
            // which draws it beneath the others.
            for (int i = 0; i < vehicles.Length; i++)
            {
                if (vehicles[i].racingContext)
                {
                    carIcons[i].transform.SetAsLastSibling();
                }
            }

            for (int i = 0; i < vehicles.Length; i++)
            {
                if (vehicles[i].racingContext == this.racingContext)
                {
                    carIcons[i].transform.SetAsFirstSibling();
                }
            }

            // Raised last of all, so the target icon draws above the player icons.
            if (targetIcon)
            {
                targetIcon.transform.SetAsLastSibling();
            }
        }
    }

    void Update( )
    {
        // Nothing is positioned until a PositionTracker instance exists.
        if (!PositionTracker.inst)
        {
            return;
        }

        // Rebuilds whenever a car joins or leaves the track.
        if (carIcons.Length != PositionTracker.inst.carsOnTrack.Count)
        {
            CreateBlips();
        }

        Vector3 trackPos;

        // An AI car whose racePosition.y is greater than this player's gets aiInFrontColour and is
        // raised to the top; every other AI car gets aiBehindColour. Both are re-evaluated each
        // frame.
        float playerPosition = racingContext.vehicle.trackCounter.racePosition.y;
        for (int i = 0; i < vehicles.Length; i++)
        {
            Vehicle vehicle = vehicles[i];

            // Converts the offset from the track middle to map units, with world x feeding map x
            // and world z feeding map y. Example: a car 50 units along x from the middle, with
            // mapSize 200 and invTrackScale 0.01, lands at map x = 50 × 2 = 100.
            trackPos = (vehicle.transform.position - Environment.inst.trackMiddle) * (mapSize * Environment.inst.invTrackScale);
            carIcons[i].transform.localPosition = new Vector3(trackPos.x, trackPos.z, -5);

            if (!vehicle.racingContext)
            {
                if (vehicle.trackCounter.racePosition.y > playerPosition)
                {
                    carIcons[i].GetComponent<Image>().color = aiInFrontColour;
                    carIcons[i].transform.SetAsLastSibling();
                }
                else
                {
                    carIcons[i].GetComponent<Image>().color = aiBehindColour;
                }
            }
        }

        // Reasserted after the AI icons above were moved last, so the target stays on top.
        if (targetIcon)
        {
            targetIcon.transform.SetAsLastSibling();
        }

        if (Waypoint.track == null)
        {
            return; //  not setup yet.
        }

        // Track map icons
        trackPos = (Waypoint.track.points[0] - Environment.inst.trackMiddle) * (mapSize * Environment.inst.invTrackScale);
        Vector3 trackDir = Waypoint.track.deltas[0];
        startFinishLine.localPosition    = new Vector3(trackPos.x, trackPos.z, -3);
        // Rotates the line to the track direction at point 0; a delta of (0,0,1) gives atan2(1,0)
        // = 90°.
        startFinishLine.localEulerAngles = new Vector3(0f, 0f, Mathf.Rad2Deg * Mathf.Atan2(trackDir.z, trackDir.x));

        // The pit entry sits at pit point slowStartGrain-1. Its position is computed even when
        // pitting is disabled and the icon is hidden.
        trackPos = (Waypoint.pit.points[Waypoint.slowStartGrain-1] - Environment.inst.trackMiddle) * (mapSize * Environment.inst.invTrackScale);
        if (TWK.PittingEnabled == 0)
        {
            pitEntry.gameObject.SetActive(false);
        }
        else
        {
            pitEntry.gameObject.SetActive(true);
            pitEntry.localPosition    = new Vector3(trackPos.x, trackPos.z, -3);
            // Cancels the parent's z rotation so the icon stays upright however the map is turned.
            pitEntry.localEulerAngles = new Vector3(0f, 0f, -this.transform.localEulerAngles.z);
        }


        Checkpoint checkpoint = RaceType_Checkpoint.GetActiveCheckpoint();
        if (checkpoint == null)
        {
            // The active state is only toggled when it changes, so SetActive is not called every
            // frame.
            if (nextCheckpoint.gameObject.activeSelf)
            {
                nextCheckpoint.gameObject.SetActive(false);
            }
        }
        else
        {
            // checkpoint.trackPos is used as an index into the track's points and deltas.
            int node = checkpoint.trackPos;

            trackPos = (Waypoint.track.points[node] - Environment.inst.trackMiddle) * (mapSize * Environment.inst.invTrackScale);

            trackDir = Waypoint.track.deltas[node];
            nextCheckpoint.localPosition    = new Vector3(trackPos.x, trackPos.z, -4);
            nextCheckpoint.localEulerAngles = new Vector3(0f, 0f, -this.transform.localEulerAngles.z);

            if (!nextCheckpoint.gameObject.activeSelf)
            {
                nextCheckpoint.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Passing null only clears the current pulse. If v is not in vehicles, vehicleIndex stays 0
    /// and the first icon pulses.
    /// </summary>
    public void HighlightVehicle(Vehicle v)
    {
        // Cancels any pending StopPulse so an earlier timer cannot clear this new highlight early.
        StopAllCoroutines();

        int vehicleIndex = 0;
        // The loop does not break, so if the vehicle appears more than once the last match wins.
        for(int i = 0; i < vehicles.Length; i ++)
        {
            if (v == vehicles[i])
            {
                vehicleIndex = i;
            }
        }

        if (animatingIcon != null)
        {
            Animator lastAnimator = animatingIcon.GetComponent<Animator>();
            if (lastAnimator != null)
            {
                lastAnimator.SetBool("BlipPulse", false);
            }
            animatingIcon = null;
        }

        if (v != null)
        {
            animatingIcon  = carIcons[vehicleIndex];
            Animator animator = animatingIcon.GetComponent<Animator>();
            if (animator != null)
            {
                animator.SetBool("BlipPulse", true);
            }
            StartCoroutine(StopPulse());
        }
    }

    /// <summary>
    /// After the delay this calls HighlightVehicle(null), which turns the pulse off and clears
    /// animatingIcon.
    /// </summary>
    IEnumerator StopPulse()
    {
        yield return stopDelay;
        HighlightVehicle(null);
    }
}
