using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The results of the race being run: records holds one RaceRecord per car in finishing order,
/// finishers first as they cross the line, then the rest as RaceOver closes the race.
/// </summary>
public class RaceOutcome
{
	public static RaceOutcome inst = new RaceOutcome();

	public List<RaceRecord> records = new List<RaceRecord>();

	/// <summary>
	/// Clears the results before a new race.
	/// </summary>
	public void Reset()
	{
		records.Clear();
	}

	/// <summary>
	/// Records v as the next car over the line. Its position is its place in the list, from 1.
	/// </summary>
	public void VehicleFinished(Vehicle v)
	{
		RaceRecord rr = v.raceRecord;
		rr.finishedRace = true;
		records.Add(rr);
		rr.position = records.Count;
	}

	/// <summary>
	/// Closes the race for a car that has not finished, placing it after every car recorded so
	/// far. Its time is extrapolated to raceDistance (grains) from its progress; a car with no
	/// progress gets float.MaxValue.
	/// </summary>
	public void RaceOver(Vehicle v, float raceDistance)
	{
		RaceRecord rr = v.raceRecord;
		float progress = v.trackCounter.racePosition.y;
		rr.time = progress > 0f ? rr.time * raceDistance / progress : float.MaxValue;
		VehicleFinished(v);
	}

	/// <summary>
	/// The record in finishing position (1 is the winner), or null if fewer cars are recorded.
	/// </summary>
	public RaceRecord GetFinishedIn(int position)
	{
		if (position < 1 || position > records.Count)
		{
			return null;
		}
		return records[position - 1];
	}

	/// <summary>
	/// One car's race. The car and its TeamData share the same record. Times are in seconds; a lap
	/// count and position of -1 mean no result yet.
	/// </summary>
	public class RaceRecord
	{
		public string team;
		public TeamData teamData;
		public Vehicle vehicle;
		public int teamIndexInRaceData;

		public int lapCount;
		public float time;
		public int position;
		public bool finishedRace;
		public bool dnf;

		/// <summary>
		/// The figure the race type judges the player on (a time, a gap or a distance).
		/// </summary>
		public float relevantMargin;

		public string lastTyreStrat;
		public int pitCount;
		public int jockeyCount;

		public float ScoreImpact;
		/// <summary>
		/// The hardest impact of the race: each impact set keeps the larger of it and those before.
		/// </summary>
		public float WorstImpact
		{
			get { return worstImpact; }
			set { worstImpact = Mathf.Max(worstImpact, value); }
		}
		float worstImpact;
		public float ScoreOffTrack;
		public float ScoreRacingLine;
		public float ScoreWasteFuel;

		List<float> lapTimes = new List<float>();

		/// <summary>
		/// Laps are zero based. A lap driven again after a rewind overwrites its old time.
		/// </summary>
		public void SetLapTime(int lap, float seconds)
		{
			while (lapTimes.Count <= lap)
			{
				lapTimes.Add(0f);
			}
			lapTimes[lap] = seconds;
		}

		/// <summary>
		/// Laps with a time that are still behind the car, so laps undone by a rewind drop out.
		/// </summary>
		public int LapsCompleted
		{
			get { return Mathf.Clamp(lapCount, 0, lapTimes.Count); }
		}

		/// <summary>
		/// Lap time in hundredths of a second.
		/// </summary>
		public int GetLapTime(int lap)
		{
			return (int)Math.Round(lapTimes[lap] * 100f);
		}

		public float totalLapsTime
		{
			get
			{
				float total = 0f;
				for (int i = 0; i < LapsCompleted; i++)
				{
					total += lapTimes[i];
				}
				return total;
			}
		}
	}
}
