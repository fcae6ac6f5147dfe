/*
 * Keeps race statistics for each tla string, plus win counts between pairs of them, and stores
 * both in PlayerFile. After a race, RecordRace walks the RaceOutcome finishing order and scores
 * each entry that has a racing context. It adds that entry's time and score to the per-player
 * totals in CONT.Multiplayer, folds the result into its TLARecord, and counts a victory over every
 * later finisher. RecordChampionship reports those accumulated totals against the championship
 * standings. Both methods save at once. The query methods gather TrackRecords by track name across
 * every tla.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class TLADatabase : MonoBehaviour {
	/// <summary>
	/// Set in Awake. The two-argument RecordVictory writes through this reference rather than
	/// through its own instance.
	/// </summary>
	public static TLADatabase inst;
	public List<TLARecord> trackRecords = new List<TLARecord>();
	public TLARecordList records;
	[Serializable]
	public class TLARecordList { public List<TLARecord> data; }

	public TLAVictoryList victoryList = new TLAVictoryList();
	[Serializable]
	public class TLAVictory { 
		public string encoded; 
		public int count; 
	}
	[Serializable]
	public class TLAVictoryList { public List<TLAVictory> data = new List<TLAVictory>(); }

    void Awake() {
    	inst = this;
	}
	
	public void Save() {
		PlayerFile.SetString("TLARecords", JsonHelper.ToJSON(records));
		PlayerFile.SetString("TLAVictories", JsonHelper.ToJSON(victoryList));
		PlayerFile.Save();
	}

	public void Load() {
		PlayerFile.Load();
		// Each list is replaced only if its key exists, so a file without a key keeps the current
		// list.
		if (PlayerFile.HasKey("TLARecords")) records = JsonHelper.FromJSON<TLARecordList>(PlayerFile.GetString("TLARecords"));
		if (PlayerFile.HasKey("TLAVictories")) victoryList = JsonHelper.FromJSON<TLAVictoryList>(PlayerFile.GetString("TLAVictories"));
	}

	public void RecordVictory(string encoded) {
		// The key is the winner's tla followed by the loser's. A new key is created at 0, and the
		// increment below makes it 1.
		TLAVictory TLAV = victoryList.data.Find(x => x.encoded == encoded);
		if (TLAV == null) { 
			TLAV = new TLAVictory() { encoded = encoded, count = 0 };
			victoryList.data.Add(TLAV);
		}
		TLAV.count++;
	}

	public void RecordRace() {
		// Index i is treated as finishing order: the position passed on is i+1, and every later
		// record counts as beaten.
		for (int i = 0; i < RaceOutcome.inst.records.Count; i++) {
			RaceOutcome.RaceRecord RR = RaceOutcome.inst.records[i];
			if (RR.vehicle.racingContext) {
				// Place points fall off linearly: with 8 records the first (i=0) gets 8 ×
				// Score_PerPoint and the last gets 1 ×. The other terms add weighted counts taken
				// from the record.
				float score = (RaceOutcome.inst.records.Count - i) * TWK.Score_PerPoint;
				score += RR.ScoreImpact * TWK.Score_ByImpact;
				score += RR.ScoreOffTrack * TWK.Score_OffTrack;
				score += RR.ScoreRacingLine * TWK.Score_RacingLine;
				score += RR.ScoreWasteFuel * TWK.Score_WasteFuel;
				float totalTime = RR.totalLapsTime;
				// A zero time becomes 100000, which loses every best-time comparison.
				if (totalTime == 0f) totalTime = 100000f;
				// A car exactly one lap short has its time extrapolated: laps 5, lapCount 4 and
				// time 200 give 200 × 5 / 4 = 250.
				if (RR.lapCount > 0 && RR.lapCount == CONT.Multiplayer.laps-1) totalTime = totalTime * CONT.Multiplayer.laps / RR.lapCount;
				RecordTLAPerformance(RR, i+1, CONT.Multiplayer.tier, CONT.Multiplayer.trackName, 0, totalTime, (int)score);
				int b = RR.vehicle.racingContext.playerIndex;
				// RecordChampionship later reports these running totals, so RecordRace has to run
				// after every race that should count.
				CONT.Multiplayer.totalTime[b] += totalTime;
				CONT.Multiplayer.totalScore[b] += (int)score;
				for (int j = i+1; j < RaceOutcome.inst.records.Count; j++) {
					RaceOutcome.RaceRecord losers = RaceOutcome.inst.records[j];
					if (losers.vehicle.racingContext) {
						RecordVictory(RR.vehicle.racingContext.tla, losers.vehicle.racingContext.tla);
					}
				}
			}
		}
		Save();
	}

	public void RecordChampionship() {
		CONT.Championship.CompleteGoal("PartChamp");
		// Here the position is the team's rank in the points standings, not its race order.
		var field = CONT.Multiplayer.TeamsSortedByPoints();
		for (int i = 0; i < RaceOutcome.inst.records.Count; i++) {
			RaceOutcome.RaceRecord RR = RaceOutcome.inst.records[i];
			if (RR.vehicle.racingContext) {
				int b = RR.vehicle.racingContext.playerIndex;
				// This runs for every racing-context vehicle on the leading team, so the goal can
				// be completed more than once.
				if (RR.vehicle.control.team == field[0]) CONT.Championship.CompleteGoal("WonChamp");
				RecordTLAPerformance(RR, field.IndexOf(RR.vehicle.control.team) + 1, CONT.Championship.tier, CONT.Championship.champID, CONT.Multiplayer.cumulativePoints[RR.teamIndexInRaceData], CONT.Multiplayer.totalTime[b], CONT.Multiplayer.totalScore[b]);
			}
		}
		Save();
	}

	void RecordVictory(string tlawin, string tlalose) {
		TLADatabase.inst.RecordVictory(tlawin + tlalose);
	}

	void RecordTLAPerformance(RaceOutcome.RaceRecord rr, int position, int tier, string raceName, int points, float totalTime, int score) {
		// Entries with a non-zero driverHCap value are left out of the statistics.
		if (CONT.Multiplayer.driverHCap[rr.vehicle.racingContext.playerIndex] != 0) return;
		string tla = rr.vehicle.racingContext.tla;
		TLARecord trackRecord = records.data.Find(x => x.tla == tla);
		if (trackRecord == null) { 
			trackRecord = new TLARecord() { tla = tla };
			records.data.Add(trackRecord);
		}
		trackRecord.UpdateTrackRecord(raceName, tier, position, points, rr.vehicle.trackCounter.bestLapTime, totalTime, score);
	}

	/// <summary>
	/// Matches the stored name exactly, so callers must pass the base name. UpdateTrackRecord
	/// stores names without " Alt" or " Mirror".
	/// </summary>
	public List<TLARecord.TrackRecord> GetRecordsForTrack(string trackName, int tier) {
		List<TLARecord.TrackRecord> all = new List<TLARecord.TrackRecord>();
		foreach (TLARecord t in records.data) {
			all.AddRange(t.trackRecords.data.FindAll(x => x.track == trackName && x.tier == tier));
		}
		return all;
	}

	public void RemoveRecords(List<TLARecord.TrackRecord> toRemove) {
		// List.Remove compares by reference here, so only the instances returned by these queries
		// are removed.
		foreach (TLARecord.TrackRecord tr in toRemove) {
			foreach (TLARecord t in records.data) {
				t.trackRecords.data.Remove(tr);
			}
		}
	}

	public List<TLARecord.TrackRecord> CollateRecords(string track) { 
		// Strips the variant suffixes to match stored names, then returns every tier of that
		// track.
		track = track.Replace(" Alt","").Replace(" Mirror","");
		List<TLARecord.TrackRecord> all = new List<TLARecord.TrackRecord>();
		foreach (TLARecord t in records.data) {
			all.AddRange(t.trackRecords.data.FindAll(x => x.track == track));
		}
		return all;
	}
}
