/*
 * Holds one tla's results as a list of TrackRecords, one for each track and tier, plus one "OVRL"
 * record per tier that sums that tier. UpdateTrackRecord folds a single race result into the
 * matching track record and into the tier's OVRL record, creating either on first use. Save and
 * Load store the list in PlayerFile under "TLATR_" plus the tla. Load then calls RefreshTotals to
 * rebuild the record-level fields from the list. A lap or time of 100000 means nothing has been
 * set yet.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[Serializable]
public class TLARecord {
	[Serializable]
	public class TrackRecordList { public List<TrackRecord> data = new List<TrackRecord>(); }
	[Serializable]
	public class TrackRecord {
		public string tla;
		public string track;
		public int tier;
		public int numRaces;
		public int numWins;
		public int totalPoints;
		public float totalFinishPos;
		/// <summary>
		/// 100000 means no lap yet, so the first real lap always replaces it.
		/// </summary>
		public float bestLap = 100000f;
		public float bestLapAlt = 100000f; // storing seperate records for when alt or mirror task are completed
		public float bestLapMirror = 100000f;
		public float bestTotalTime = 100000f;
		/// <summary>
		/// -1 lets any score of 0 or more become the first best score.
		/// </summary>
		public int bestScore = -1;
		/// <summary>
		/// Static, so one switch affects every TrackRecord at once. Alt takes precedence when both
		/// flags are set.
		/// </summary>
		public static bool altRelevant = false;
		public static bool mirrorRelevant = false;
		public float RelevantLapTime {get{
				if (altRelevant) return bestLapAlt;
				if (mirrorRelevant) return bestLapMirror;
				return bestLap;
		}}
		public float AverageFinish {get {
				// Positions 1, 3 and 5 over 3 races give 9 / 3 = 3. A result of -1 means no races.
				if (numRaces > 0) return totalFinishPos/numRaces;
				return -1f;
			}
		}
	}
	public string tla;
	public TrackRecordList trackRecords = new TrackRecordList();
	public int numRaces;
	public int numWins;
	public float totalFinishPos;
	public float bestLap = 100000f;
	public float bestLapAlt = 100000f;
	public float bestLapMirror = 100000f;
	public float AverageFinish {get {
			if (numRaces > 0) return totalFinishPos/numRaces;
			return -1f;
		}
	}
	

	public void UpdateTrackRecord(string track, int tier, int finishPosition, int points, float bestLap, float totalTime, int score) {
		bool isAlt = false;
		bool isMirror = false;
		// "Name Alt" becomes "Name" with isAlt set. A name containing " Alt" is never treated as a
		// mirror variant.
		if (track.Contains(" Alt")) {
			isAlt = true;
			track = track.Replace(" Alt", "");
		} else if (track.Contains(" Mirror")) {
			isMirror = true;
			track = track.Replace(" Mirror", "");
		}

		TrackRecord trackRecord = trackRecords.data.Find(x => x.track == track && x.tier == tier);
		if (trackRecord == null) { 
			trackRecord = new TrackRecord() { track = track, tla = tla, tier = tier };
			trackRecords.data.Add(trackRecord);
		}
		TrackRecord totalRecord = trackRecords.data.Find(x => x.track == "OVRL" && x.tier == tier);
		if (totalRecord == null) { 
			totalRecord = new TrackRecord() { track = "OVRL", tla = tla, tier = tier };
			trackRecords.data.Add(totalRecord);
		}

		// The track record keeps its highest single points value, while OVRL adds them up: points
		// 10 then 15 give 15 and 25.
		trackRecord.totalPoints = Mathf.Max(trackRecord.totalPoints, points);
		totalRecord.totalPoints += points;

		trackRecord.totalFinishPos += finishPosition;
		totalRecord.totalFinishPos += finishPosition;

		// Lower is better, and a stored 0 is also treated as unset.
		if (totalTime < trackRecord.bestTotalTime || trackRecord.bestTotalTime == 0f) {
			trackRecord.bestTotalTime = totalTime;
		}

		if (score > trackRecord.bestScore) {
			trackRecord.bestScore = score;
		} 
		
		trackRecord.numRaces++;
		totalRecord.numRaces++;
		// Only numRaces is bumped at record level here. The other record-level fields change only
		// in RefreshTotals.
		numRaces++;

		if (isAlt) {
			// Each lap variant is tracked separately on both records. A stored 0 counts as unset,
			// just like the 100000 default.
			if (trackRecord.bestLapAlt == 0f || trackRecord.bestLapAlt > bestLap) {
				trackRecord.bestLapAlt = bestLap;
			}
			if (totalRecord.bestLapAlt == 0f || totalRecord.bestLapAlt > bestLap) {
				totalRecord.bestLapAlt = bestLap;
			}
		} else if (isMirror) {
			if (trackRecord.bestLapMirror == 0f || trackRecord.bestLapMirror > bestLap) {
				trackRecord.bestLapMirror = bestLap;
			}
			if (totalRecord.bestLapMirror == 0f || totalRecord.bestLapMirror > bestLap) {
				totalRecord.bestLapMirror = bestLap;
			}
		} else {
			if (trackRecord.bestLap == 0f || trackRecord.bestLap > bestLap) {
				trackRecord.bestLap = bestLap;
			}
			if (totalRecord.bestLap == 0f || totalRecord.bestLap > bestLap) {
				totalRecord.bestLap = bestLap;
			}
		}

		if (finishPosition == 1) {
			trackRecord.numWins++;
			totalRecord.numWins++;
		}
	}

	public void Save () {
		PlayerFile.SetString("TLATR_" + tla, JsonHelper.ToJSON(trackRecords));
	}

	public void Load() {
		// If the key is missing, the current list is kept.
		if (PlayerFile.HasKey("TLATR_" + tla)) trackRecords = JsonHelper.FromJSON<TrackRecordList>(PlayerFile.GetString("TLATR_" + tla));
		foreach (TrackRecord tr in trackRecords.data) {
			// Zero laps read from storage are reset to 100000, so Min here and the comparisons in
			// UpdateTrackRecord treat them as unset.
			if (tr.bestLap == 0f) tr.bestLap = 100000f;
			if (tr.bestLapAlt == 0f) tr.bestLapAlt = 100000f;
			if (tr.bestLapMirror == 0f) tr.bestLapMirror = 100000f;
		}
		RefreshTotals();
	}

	public void RefreshTotals() {
		bestLap = 100000f;
		bestLapAlt = 100000f;
		bestLapMirror = 100000f;
		numRaces = 0;
		numWins = 0;
		totalFinishPos = 0;
		// Sums over every entry in the list, including the OVRL entries.
		foreach (TrackRecord tr in trackRecords.data) {
			numRaces += tr.numRaces;
			numWins += tr.numWins;
			totalFinishPos += tr.totalFinishPos;
			bestLap = Mathf.Min(bestLap, tr.bestLap);
			bestLapAlt = Mathf.Min(bestLapAlt, tr.bestLapAlt);
			bestLapMirror = Mathf.Min(bestLapMirror, tr.bestLapMirror);
		}
	}
}
