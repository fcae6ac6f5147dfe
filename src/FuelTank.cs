/*
 * Tracks a vehicle's fuel contents, reserve and race usage, and can let AI cars follow a scripted
 * linear fuel curve instead. ForceFixedUpdate records the lowest and highest contents reached on
 * each lap. Store and Retrieve move the tank state in and out of snapshot buffers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FuelTank : MonoBehaviour, ISnapshot
{
    public Vehicle vehicle;

    public float refillRate = 0.5f;
    public const float UnitMass = 12;
    public const float ReserveMass = 5f;

    public Vector2 aiLerpStart;
    public Vector2 aiLerpEnd;

    public float capacity;
    public float contents;
    public float reserve;

    public float fuelUsed;

    [Header("For AI strategies")]
    public int refuelOnLap;
    public int refuelInterval;
    public List<Vector2> lapHistory;

    private void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        lapHistory = new List<Vector2>();
    }

    public void Consume(float amt)
    {
        // Clamping to contents keeps the tank from going negative. Usage only counts once
        // racePosition.y is positive.
        amt = Mathf.Min(amt, contents);

        if (vehicle.trackCounter.racePosition.y > 0)
            fuelUsed += amt;

        contents -= amt;
    }

    // For linear AI usage policies.
    void Update()
    {
        // An empty tank takes the reserve once; reserve then becomes zero, so the swap does not
        // repeat.
        if (contents == 0.0f)
        {
            // Deal with 'reserve only' cars.
            contents = reserve;
            reserve = 0.0f;
        }

        // A non-zero start level switches the tank to scripted fuel, which overrides whatever
        // Consume removed. For example, start (0, 100) and end (10, 20) at lap 5 give contents of
        // 60.
        if (aiLerpStart.y != 0)
        {
            float lap = vehicle.trackCounter.racePosition.y / Environment.inst.trackLength;
            float amt = Mathf.InverseLerp(aiLerpStart.x, aiLerpEnd.x, lap);
            contents = Mathf.Lerp(aiLerpStart.y, aiLerpEnd.y, amt);
        }
    }

    public bool WantToPit()
    {
        // True from the lap before refuelOnLap onward, e.g. refuelOnLap 5 returns true from lap 4.
        return RaceType_Base.CurrentLap(vehicle) + 1 >= refuelOnLap;
    }

    public void ForceFixedUpdate()
    {
        int currentLap = RaceType_Base.CurrentLap(vehicle);

        if (currentLap < 0)
            return;

        // New laps start at (1000, 0), so the first reading replaces both the minimum in x and the
        // maximum in y.
        while (currentLap >= lapHistory.Count)
            lapHistory.Add(new Vector2(1000, 0));

        // Get this lap's memory. Find its minimum.
        // And its maximum.
        Vector2 lap = lapHistory[currentLap];
        if (lap.x > contents)
            lap.x = contents;

        if (lap.y < contents)
            lap.y = contents;

        lapHistory[currentLap] = lap;
    }

    /// <summary>
    /// Store and Retrieve must keep the same order of three values, since both advance the shared
    /// offset.
    /// </summary>
    public void Store(float[] buffer, ref int offset)
    {
        buffer[offset++] = contents;
        buffer[offset++] = reserve;
        buffer[offset++] = fuelUsed;
    }

    public void Retrieve(float[] buffer, ref int offset)
    {
        contents = buffer[offset++];
        reserve = buffer[offset++];
        fuelUsed = buffer[offset++];
    }

    public bool Include()
    {
        return true;
    }
}
