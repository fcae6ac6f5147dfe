/*
 * Each LateUpdate writes the player's race position and a car count to two text fields once
 * PositionTracker exists. The count is every tracked car, or in Elimination races only cars whose
 * engine is not broken. CheckRaceType makes that choice, and Start hands it to
 * ReadySteady.WaitForIt for "S_WorldEvent".
 */
using UnityEngine;
using TMPro;


public class PositionReadout : MonoBehaviour
{
    public RacingContext racingContext;

    public TMP_Text playerPosReadout;
    public TMP_Text carCountReadout;

    bool dontCountBrokenCars;

    void Start()
    {
        ReadySteady.WaitForIt("S_WorldEvent", CheckRaceType);
    }

    void CheckRaceType()
    {
        dontCountBrokenCars = CONT.WorldEvent.raceType == "Elimination";
    }
    
    // Update is called once per frame
    void LateUpdate()
    {
        if (playerPosReadout != null && PositionTracker.inst != null)
        {
            playerPosReadout.text = racingContext.vehicle.racePosition.ToString();

            if (dontCountBrokenCars)
            {
                // Starts at 1 to count the player's own vehicle, which the loop skips.
                int numCarsNotBroken = 1;
                foreach (Vehicle v in PositionTracker.inst.carsOnTrack)
                {
                    if (v != racingContext.vehicle && !v.engine.broken)
                        numCarsNotBroken++;
                }
                carCountReadout.text = numCarsNotBroken.ToString();
            }
            else
                carCountReadout.text = PositionTracker.inst.carsOnTrack.Count.ToString();
        }
    }
}
