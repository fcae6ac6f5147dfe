/*
 * Measures how this car's position relative to the single player's car changes. It samples the gap
 * when racing starts, again when this car enters a pit stage, and again once both cars are out of
 * the pits. A coroutine started in Start waits frame by frame between these moments and then logs
 * the three figures. Gaps use each car's trackCounter.racePosition.y.
 */
using System.Collections;
using UnityEngine;

public class PitAdvantageChecker : MonoBehaviour
{
    private Vehicle vehicle;
    
    public float pitAdvantageGained = 0f;
    public float gridDeficit = 0f;
    public float racingAdvantageGained = 0f;
    // Start is called before the first frame update
    void Start()
    {
        vehicle = GetComponent<Vehicle>();
        StartCoroutine(MeasurePitAdvantage());
    }
    
    private IEnumerator MeasurePitAdvantage()
    {
        while (TWK.RaceState != "Racing")
            yield return null;
        
        gridDeficit = vehicle.trackCounter.racePosition.y - RacingContextManager.inst.SinglePlayer.vehicle.trackCounter.racePosition.y;
        
        while (vehicle.control.pitStage == CarControl.PitStage.None)
            yield return null;
        
        float prePitSeparation = vehicle.trackCounter.racePosition.y - RacingContextManager.inst.SinglePlayer.vehicle.trackCounter.racePosition.y;
        
        
        // The change in gap between the start and this car's pit entry; e.g. a start gap of 5 and
        // a pre-pit gap of 2 gives 3.
        racingAdvantageGained = gridDeficit - prePitSeparation;
        
        // Only ends once the player's car is in a pit stage, so a player stop that finished before
        // this car's stop is not counted.
        while (RacingContextManager.inst.SinglePlayer.vehicle.control.pitStage == CarControl.PitStage.None)
            yield return null;
        
        while (vehicle.control.pitStage != CarControl.PitStage.None || RacingContextManager.inst.SinglePlayer.vehicle.control.pitStage != CarControl.PitStage.None)
            yield return null;
        
        // The change in gap across both stops, measured from the pre-pit sample.
        pitAdvantageGained = prePitSeparation - (vehicle.trackCounter.racePosition.y - RacingContextManager.inst.SinglePlayer.vehicle.trackCounter.racePosition.y);
        
        Debug.Log(vehicle.name + " Grid Separation: " + gridDeficit.ToString() + " Racing Gain: " + racingAdvantageGained.ToString() + " Pitting Gain: " + pitAdvantageGained.ToString());
    }
}
