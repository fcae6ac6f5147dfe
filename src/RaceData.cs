/*
 * Holds one tier's race setup: the teams taking part, prize and points tables per placement, AI
 * tyre prefabs, and driving profiles for the weakest and strongest cars at season start and end,
 * which DrivingProfile.Lerp can blend. Each instance joins the static all list on Awake unless
 * addToAll is off, and leaves it on destroy. ResetSeason clears the season stats, and
 * CalculateChampOrder ranks the first ten teams into champStanding.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


[Serializable]
public struct DrivingProfile
{
    public float acceleration;
    public float topSpeed;
    public float braking;
    public float cornering;

    public void Lerp(DrivingProfile a, DrivingProfile b, float t, float scale)
    {
        // Each field is interpolated from a to b by t through the float Lerp extension, then
        // multiplied by scale.
        acceleration = t.Lerp(a.acceleration, b.acceleration) * scale;
        topSpeed = t.Lerp(a.topSpeed, b.topSpeed) * scale;
        braking = t.Lerp(a.braking, b.braking) * scale;
        cornering = t.Lerp(a.cornering, b.cornering) * scale;
    }
}

public class RaceData : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives any single instance; OnDestroy removes each entry.
    /// </summary>
    public static List<RaceData> all = new List<RaceData>();

    public int teamsUsedInRace = 10;
    public bool addToAll = true;

    public TeamData[] teamsInRace;
    public int[] buxForPlacement;
    public int[] pointsForPlacement;
    public Vector2Int barReadoutRange;

    public GameObject dryAITyres;
    public GameObject dryHighFuelAITyres;
    public GameObject wetAITyres;

    [Header("LEGACY: Performance Ranges")]
    public Vector2 accelerationRange;
    public Vector2 topSpeedRange;
    public Vector2 corneringRange;
    public Vector2 brakingRange;

    [Header("First Race Driving Profiles")]
    public DrivingProfile seasonStartWorstCar;
    public DrivingProfile seasonStartBestCar;

    [Header("Last Race Driving Profiles")]
    public DrivingProfile seasonEndWorstCar;
    public DrivingProfile seasonEndBestCar;

    // Use this for initialization
    void Awake()
    {
        if (addToAll)
        {
            all.Add(this);
        }
    }


    void OnDestroy()
    {
        all.Remove(this);
    }

    public void ResetSeason()
    {
        foreach (TeamData team in teamsInRace)
        {
            team.championshipPoints = 0;
            team.winnings = 0;
            team.wins = 0;
            team.podiums = 0;
            // Halving moves happiness toward zero, e.g. 3 becomes 1.5 and -4 becomes -2, so it
            // stays within the clamp range.
            team.driver.happiness = team.driver.happiness * 0.5f;
        }
        CONT.Tier.GenerateMechFailSeq();
    }

    public void CalculateChampOrder()
    {
        List<TeamData> list = new List<TeamData>();
        // Reads exactly the first ten teams, so teamsInRace needs at least ten entries.
        for (int i = 0; i < 10; i++)
        {
            list.Add(teamsInRace[i]);
        }
        list.Sort(delegate (TeamData a, TeamData b)
        {
            // Higher points rank first, and ties go to the lower teamIndex, e.g. two teams on 25
            // points with indices 3 and 1 rank index 1 ahead.
            return a.championshipPoints == b.championshipPoints ? a.teamIndex.CompareTo(b.teamIndex) : b.championshipPoints.CompareTo(a.championshipPoints);
        });

        for (int i = 0; i < 10; i++)
        {
            list[i].champStanding = i + 1;
        }
    }
}
