/*
 * Data for one track, exposed to context queries. UID is the track name. Contextualise answers
 * named keys with localised text, formatted length, corner count or circuit type, and passes any
 * other key to the base. TrackDataLibrary loads and saves the custom and selected strategies.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class TrackData : BaseContext {
	public string name;
	public string nameString;
	public int sceneID;
	public GameObject cardPrefab;
	public float rainChance;	// 0 to 1 for %
	public float rainAmount;    // For gameplay, between 0 and 1. For cutscenes, between 0 and 120 (mpg of fuel saved)
	public float dryWearModifier;
	public string bestDryTyreChoice;
	public string worstDryTyreChoice;
	public string downforceHint;
	public Sprite flagSprite;	// Set
	public float difficulty; // From 6 to 11
	public string cityString;
	public float lengthKM;   // 6
	public int corners;
	public string tyreWear;	// loc key
	[Header("0 1 or 2 for Complexity")]
	public int complexity;
	
	public bool longPitLane;
	public bool tightCorners;
	public Sprite trackImage;

	public StopStrategy[] oneStopStrategies;	// 1,2,3,4,5
	public StopStrategy[] twoStopStrategies;    // 1,2,3,4,5
	public StopStrategy[] customStrategies;     // 1,2,3,4,5

	public int[] selectedStrategies;
	public float[] fuelPerLapByTier;    // Pre percentagefuelmod!
	public float barsForTwoLapsT5;

	public override string UID() {
		return name;
	}

	public override object Contextualise(string key) {
		switch (key) {
			case "Name":
				return Locale.Get(nameString);
			case "ColourText":
				// The description key is the name key with its closing bracket replaced by _DESC],
				// e.g. [X] becomes [X_DESC].
				return Locale.Get(nameString.Replace("]", "_DESC]"));
			case "Circuit":
				return GetCircuit();
			case "City":
				return Locale.Get(cityString);
			case "Length":
				// One decimal place, e.g. 5.27 becomes 5.3.
				return string.Format("{0:F1}", lengthKM);
			case "Corners":
				return corners.ToString();
			case "TyreWear":
				return Locale.Get(tyreWear);
		}
		return base.Contextualise(key);
	}
	
	public string GetCircuit() {
		// Any name containing " Alt" counts as the alternate layout.
		if (name.Contains(" Alt")) return "Alt";
		return "Standard";
	}
}
