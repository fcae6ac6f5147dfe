/*
 * A singleton set in Awake that holds every track's data in a list and in a name-keyed map built
 * from it; a later duplicate name replaces an earlier one in the map. It hooks the career load and
 * save events. For each track, these persist five custom strategies and the selected strategy
 * indices. SetActiveTrack publishes one track's data and tyre hints to shared tweak and context
 * state.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrackDataLibrary : MonoBehaviour {
	public AnimationCurve rainAmountCompensation; // Mapping from 'Rain protection' to 'Fuel save target'
	public Dictionary<string, TrackData> trackDataMap = new Dictionary<string, TrackData>();
	public List<TrackData> trackData = new List<TrackData>();
	public static TrackDataLibrary inst;

	void Awake() {
		inst = this;
		foreach (TrackData td in trackData) {
			trackDataMap[td.name] = td;
		}
		CareerData.loadAllCareerData += LoadCareerData;
		CareerData.saveAllCareerData += SaveCareerData;
	}

	void LoadCareerData() {
		foreach (TrackData td in trackData) {
			for (int i = 0; i < 5; i++) {
				// Five slots per track. Keys join track name, slot and suffix, e.g. A2customfuel.
				// The defaults passed are that slot's two-stop strategy values, or for the
				// selection its current value.
				td.customStrategies[i].fuelLoad = CareerData.LoadInt(td.name + i + "customfuel", td.twoStopStrategies[i].fuelLoad);
				td.customStrategies[i].tyreChoice = CareerData.LoadString(td.name + i + "customtyre", td.twoStopStrategies[i].tyreChoice);
				td.customStrategies[i].wetTyreChoice = CareerData.LoadString(td.name + i + "customwettyre", td.twoStopStrategies[i].wetTyreChoice);
				td.selectedStrategies[i] = CareerData.LoadInt(td.name + i + "strat", td.selectedStrategies[i]);
			}
		}
	}
	
	void SaveCareerData() {
		foreach (TrackData td in trackData) {
			for (int i = 0; i < 5; i++) {
				CareerData.SaveInt(td.name + i + "customfuel", td.customStrategies[i].fuelLoad);
				CareerData.SaveString(td.name + i + "customtyre", td.customStrategies[i].tyreChoice);
				CareerData.SaveString(td.name + i + "customwettyre", td.customStrategies[i].wetTyreChoice);
				CareerData.SaveInt(td.name + i + "strat", td.selectedStrategies[i]);
			}
		}
	}
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetActiveTrack(string name) {
		TWK.ActiveTrack = name;
		Debug.LogWarning("Attempting to set active track to[" + name + "]. Options: " + JsonHelper.ToJSON(trackDataMap.Keys));
		// A name not in the map makes this Dictionary indexer throw KeyNotFoundException, after
		// the warning has listed the valid keys.
		TrackData t = trackDataMap[name];
		CONT.ActiveTrackData = t;
		Debug.LogWarning("Obtained Track: " + t.name + " sceneID:" + t.sceneID);
	    TWK.BestDryTyreChoice = t.bestDryTyreChoice;
	    TWK.WorstDryTyreChoice = t.worstDryTyreChoice;
	    TWK.DryTrackWearModifier = t.dryWearModifier;
    }

}
