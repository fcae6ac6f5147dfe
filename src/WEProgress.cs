/*
 * Serializable per-event progress record, kept by event id in the library's progress dictionary
 * and saved with the career. MemorialiseResults copies the finished race's outcome records into
 * lastRaceRecord and updates the lap record and the player's last result, while Clear resets only
 * the completion state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Created to persist WE progress
/// </summary>
/// 

[System.Serializable]
public class WEProgress
{
    public bool completed;
    public bool started;
    public float lapRecord;
    public float personalBest;
    public int seasonRacedIn = -1;
    public int lastPlayerResult;    //1st,2nd,3rd etc... 0=DNF

    public string keyId = "";

    public List<string> completedGoals = new List<string>();

    [System.Serializable]
    public class TeamRecord
    {
        public string team;
        public string lastTyreStrat;
        public float time;
        public int lapCount;//for elimination
    }

    public List<TeamRecord> lastRaceRecord = new List<TeamRecord>();

    public WEProgress()
    {
    }

    public WEProgress(WorldEvent we)
    {
        keyId = we.keyId;
    }

    public void MemorialiseResults()
    {
        lastRaceRecord.Clear();

        // Integer division: with seasonProgress 7 and seasonLength 6 this gives (7-1)/6 = 1, while
        // progress 6 gives 0.
        seasonRacedIn = (CONT.Tier.seasonProgress - 1) / CONT.Tier.seasonLength;

        for(int i=0;i< RaceOutcome.inst.records.Count; i++)
        {
            var record = RaceOutcome.inst.records[i];
            // Records without a vehicle are skipped entirely, so they appear neither in
            // lastRaceRecord nor in the lap record.
            if (record.vehicle == null)
            {
                continue;
            }

            TeamRecord tRecord = new TeamRecord();
            tRecord.time = record.time;
            tRecord.team = record.team;
            tRecord.lapCount = record.lapCount;
            tRecord.lastTyreStrat = record.lastTyreStrat;

            lastRaceRecord.Add(tRecord);

            if (record.vehicle.racingContext)
            {
                // A best lap equal to 100000 is ignored; a lapRecord of 0 counts as no record yet,
                // and any lower time replaces the stored one.
                if (record.vehicle.trackCounter.bestLapTime != 100000)
                {
                    if (lapRecord == 0 || record.vehicle.trackCounter.bestLapTime < lapRecord)
                    {
                        lapRecord = record.vehicle.trackCounter.bestLapTime;
                    }
                }

                if (record.dnf)
                {
                    lastPlayerResult = 0;
                }
                else
                {
                    lastPlayerResult = record.position;
                }
            }
        }

    }

    /// <summary>
    /// Leaves lapRecord, personalBest and lastRaceRecord untouched, so a reset event keeps its
    /// recorded times.
    /// </summary>
    public void Clear()
    {
        completed = false;
        started = false;

        completedGoals.Clear();
    }

}
