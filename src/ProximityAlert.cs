/*
 * Colours a marker for trackedVehicle by the race-position gap between it and this player's
 * vehicle, fading each part 20% per frame toward its target colour. The gap is wrapped into half a
 * lap either way, then banded. While the marker is off screen, everything goes bright for a gap
 * above -5 and up to 5, and dark from -5 down to -15. Beyond -10 the sub-arrow is hidden.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ProximityAlert : MonoBehaviour
{
    public RacingContext racingContext;
    LocationTracker tracker;
    public TMP_Text mainArrow;
    public TMP_Text subArrow;
    public SpriteRenderer playerHelmet;
    public TMP_Text tla;

    public Color brightColour;
    public Color darkColour;
    public Vehicle trackedVehicle;

    void Awake()
    {
        tracker = GetComponent<LocationTracker>();
    }

    void Start()
    {
    }

    void LateUpdate()
    {
        if (Environment.inst == null)
        {
            return;
        }
        float trackingPos = trackedVehicle.trackCounter.racePosition.y;
        float playerPos = racingContext.vehicle.trackCounter.racePosition.y;

        float diff = trackingPos - playerPos;
        float trackLength = Environment.inst.trackLength;

        // With trackLength 1000, the tracked vehicle at 10 and the player at 990, the gap of -980
        // wraps to 20.
        while (diff < -trackLength * 0.5f)
        {
            diff += trackLength;
        }

        while (diff > trackLength * 0.5f)
        {
            diff -= trackLength;
        }

        // On screen, or outside -15 to 5, the arrows fade out; the helmet and label stay bright
        // for a gap from -5 to 30 and fade out otherwise.
        if (!tracker.offScreen || diff > 5 || diff < -15)
        {
            mainArrow.color = Blend(mainArrow.color, Color.clear);
            subArrow.color = Blend(subArrow.color, Color.clear);
            if (diff > 30 || diff < -5)
            {
                playerHelmet.color = Blend(playerHelmet.color, Color.clear);
                tla.color = Blend(tla.color, Color.clear);
            }
            else
            {
                playerHelmet.color = Blend(playerHelmet.color, brightColour);
                tla.color = Blend(tla.color, brightColour);
            }
        }
        else if (diff > -5)
        {
            //inside bright area
            mainArrow.color = Blend(mainArrow.color, brightColour);
            subArrow.color = Blend(subArrow.color, brightColour);
            playerHelmet.color = Blend(playerHelmet.color, brightColour);
            tla.color = Blend(tla.color, brightColour);
        }
        else if (diff > -10)
        {
            //inside dark area
            mainArrow.color = Blend(mainArrow.color, darkColour);
            subArrow.color = Blend(subArrow.color, darkColour);
            playerHelmet.color = Blend(playerHelmet.color, darkColour);
            tla.color = Blend(tla.color, darkColour);
        }
        else
        {
            mainArrow.color = Blend(mainArrow.color, darkColour);
            playerHelmet.color = Blend(playerHelmet.color, darkColour);
            tla.color = Blend(tla.color, darkColour);
            subArrow.color = Blend(subArrow.color, Color.clear);
        }

        // Counter-rotates the helmet against this object's z rotation so it stays upright.
        playerHelmet.transform.localEulerAngles = new Vector3(0, 0, -transform.localEulerAngles.z);
    }

    /// <summary>
    /// Moves 20% of the way per call, so the fade speed depends on frame rate.
    /// </summary>
    Color Blend(Color c, Color to)
    {
        return Color.Lerp(c, to, 0.2f);
    }
}
