/*
 * Keeps a shared list of vehicles and, every frame, ranks them by total progress (race order) and
 * by progress within the lap (track order), reporting new finishers to RaceOutcome. It also
 * records, per grid slot, the race time at which each integer progress step was reached. These
 * times sit in a buffer indexed by progress modulo track length, so gaps between cars can be read
 * in seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PositionTracker : MonoBehaviour
{
	public static PositionTracker inst;

	public List<Vehicle> carsOnTrack = new List<Vehicle>();

	public Vehicle[] carsInRaceOrder = new Vehicle[10];
	public Vehicle[] carsInTrackOrder = new Vehicle[10];

	float[] allCarProgressTimes;

	/// <summary>
	/// Indexed by grid slot, so grid indices must stay below 10.
	/// </summary>
	int[] currentCarProgress = new int[10];

	private void Awake()
	{
		inst = this;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	public void Register (Vehicle v)
    {
		if (carsOnTrack.Contains(v))
			return;
		carsOnTrack.Add(v);
    }

	public void Unregister(Vehicle v)
	{
		carsOnTrack.Remove(v);
	}

	/// <summary>
	/// Wraps one step past either end: -1 gives the last car and Length gives the first.
	/// </summary>
	public Vehicle GetCarOnTrack(int i)
    {
		if (i < 0)
			i += carsInTrackOrder.Length;
		if (i >= carsInTrackOrder.Length)
			i -= carsInTrackOrder.Length;
		return carsInTrackOrder[i];
    }

	public bool FinishedRace(Vehicle v)
    {
		if (CONT.WorldEvent.Laps == 0)
			return false;

		// racePosition.y is total progress: with trackLength 100 and 3 laps, a car finishes at y
		// 300.
		if (v.trackCounter.racePosition.y / Environment.inst.trackLength >= CONT.WorldEvent.Laps)
			return true;
		return false;
    }

	public void SortCars()
    {
		// Descending total progress, so the leader gets racePosition 1.
		carsOnTrack.Sort((Vehicle v1, Vehicle v2) => v2.trackCounter.racePosition.y.CompareTo(v1.trackCounter.racePosition.y));

		int p = 0;
		foreach(Vehicle v in carsOnTrack)
        {
			carsInRaceOrder[p] = v;
			v.racePosition = ++p;

			if (!v.raceRecord.finishedRace && FinishedRace(v))
				RaceOutcome.inst.VehicleFinished(v);
		}
    }

	// Update is called once per frame
	void Update () {
		RefreshPositions();

		if (Environment.inst.trackLength > 0 && CONT.WorldEvent)
			RefreshProgressionTimes();
	}

	public float GetRelativeTrackTime(Vehicle v1, Vehicle v2)
    {
		// A vehicle not found on the grid falls back to index 0.
		int car1 = 0, car2 = 0;
		for (int i = 0; i < RaceType_Base.vehiclesInGridOrder.Length; i++)
        {
			Vehicle v;
			v = RaceType_Base.vehiclesInGridOrder[i];
			if (v == v1)
				car1 = i;
			if (v == v2)
				car2 = i;
        }

		return GetRelativeTrackTime(car1, car2);
    }

	/// <summary>
	/// Gap in seconds, negative when i1 leads: the leader's stored time at the trailer's step minus
	/// its time at its own step, e.g. step 40 at 12 s and step 50 at 15 s give -3.
	/// </summary>
	public float GetRelativeTrackTime(int i1, int i2)
    {
		int prog1 = currentCarProgress[i1];
		int prog2 = currentCarProgress[i2];

		if(prog1 > prog2)
        {
			// A gap of a full lap or more would read a slot already overwritten by a later lap.
			if (prog1 - prog2 >= Environment.inst.trackLength)
				return 99999.0f;  //they are probably broken, so lets pretend they are really slow?
			return GetProgressTime(i1, prog2) - GetProgressTime(i1, prog1);
        }

		if(prog1 < prog2)
        {
			if (prog2 - prog1 >= Environment.inst.trackLength)
				return -99999.0f;  //they are probably broken, so lets pretend they are really slow?
			return GetProgressTime(i2, prog2) - GetProgressTime(i2, prog1);
		}

		return 0;
    }

	private void RefreshProgressionTimes()
    {
		if(allCarProgressTimes == null)
        {
			// Allocated once, with ten slots per progress step, so it keeps the track length of
			// that moment.
			allCarProgressTimes = new float[Environment.inst.trackLength * 10];
        }

		for (int i = 0; i < RaceType_Base.vehiclesInGridOrder.Length; i++)
        {
			Vehicle v = RaceType_Base.vehiclesInGridOrder[i];
			if (v == null || v.trackCounter == null)
				continue;

			int nextProgress = (int)v.trackCounter.racePosition.y;
			int prevProgress = currentCarProgress[i];

			float progressDelta = (float)nextProgress - prevProgress;
			// Cars that haven't advanced are skipped, so currentCarProgress never decreases.
			if (progressDelta <= 0)
				continue;

			float prevTime = GetProgressTime(i, prevProgress);
			float nextTime = v.raceRecord.time;

			// Interpolates times for every step crossed: from step 10 at 5 s to step 14 at 7 s,
			// steps 11 to 14 get 5.5, 6, 6.5 and 7.
			for(int j = prevProgress + 1; j <= nextProgress; j++)
            {
				float frac = (j - prevProgress) / progressDelta;
				SetProgressTime(i, j, Mathf.Lerp(prevTime, nextTime, frac));
			}

			currentCarProgress[i] = nextProgress;
		}
	}

	private float GetProgressTime(int car, int progress)
    {
		if (progress < 0)
			return 0;

		// Negative progress reads as 0; otherwise progress 105 on a 100-long track reads slot 5.
		return allCarProgressTimes[(progress % Environment.inst.trackLength) * 10 + car];
	}

	private void SetProgressTime(int car, int progress, float time)
    {
		if (progress < 0)
			return;

		allCarProgressTimes[(progress % Environment.inst.trackLength) * 10 + car] = time;
    }

	public void RefreshPositions ()
    {
		// The arrays start at length 10 and are resized whenever the car count changes.
		if(carsOnTrack.Count != carsInRaceOrder.Length)
        {
			carsInRaceOrder = new Vehicle[carsOnTrack.Count];
			carsInTrackOrder = new Vehicle[carsOnTrack.Count];
        }

		// Must run before the re-sort below, since it numbers carsOnTrack in race order.
		SortCars();

		// Adding trackLength before the modulo maps slightly negative progress, e.g. -3 on a 100
		// track, to 97, leaving carsOnTrack in track order.
		carsOnTrack.Sort ((Vehicle v1, Vehicle v2) => (
			((v2.trackCounter.racePosition.y + Environment.inst.trackLength) % Environment.inst.trackLength).CompareTo( 
			((v1.trackCounter.racePosition.y + Environment.inst.trackLength) % Environment.inst.trackLength))
		));

		int p = 0;
		foreach (Vehicle v  in carsOnTrack)
        {
			carsInTrackOrder[p] = v;
			v.trackPosition = p++;
        }
    }
}
