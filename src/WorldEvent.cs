/*
 * Defines a race event as a component whose inspector settings (wear, fuel, pitting, tier, track,
 * weather, difficulty) drive a race and its menu card. Other systems read and write those settings
 * by string key through Contextualise and ContextSet. OnEnable subscribes the event to career save
 * and load and boxes it under its UID. MakeCurrent copies the rules into the global TWK tweaks,
 * then calls SetTrackWeather, which seeds Random to roll rain per race phase and restores the
 * previous Random state before returning. Progress, trophies and personal bests come from the
 * WEProgress that WorldEventsLibrary keeps for this event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Abstract base: the virtual members return 0, false or empty strings here, so derived events
/// supply titles, trophy caps, reward rows and list cards.
/// </summary>
public abstract class WorldEvent : BaseMonoContext
{
	/// <summary>
	/// The order matters: ConfigWeather uses the integer value (Sun 0, Rain 1, Random 2) as an
	/// index into its object array.
	/// </summary>
	public enum WeatherChoice
	{
		Sun,
		Rain,
		Random
	}

	/// <summary>
	/// ConfigDiff folds these five values into three display slots.
	/// </summary>
	public enum DifficultyChoice
	{
		Trivial,
		Easy,
		Medium,
		Hard,
		Insane
	}

	[ReadOnly]
	public string countryId = "Auto-set on runtime";

	/// <summary>
	/// The progress key: MakeCurrent stores it in TWK.LastEventKeyId, and MemorialiseResults
	/// fetches progress by the current event's keyId.
	/// </summary>
	[ReadOnly]
	public string keyId = "Auto-set on runtime";

	public string expanded = "_Expanded";

	public WorldEvent.WeatherChoice weather = WorldEvent.WeatherChoice.Random;

	public WorldEvent.DifficultyChoice difficulty = WorldEvent.DifficultyChoice.Medium;

	public float objectiveChallenge = 1f;

	public bool enableDamage = true;

	/// <summary>
	/// A value of 0 makes TyreWearString report not applicable. MakeCurrent copies this and the
	/// other rule ints below into TWK.
	/// </summary>
	public int tyreWear;

	public int componentWear;

	public int maxAggression;

	public int fuelUse;

	public int laps;

	public string raceType;

	public int tier;

	/// <summary>
	/// Only the value 1 lets SetTrackWeather spread rain over individual phases. Any other value
	/// turns a successful rain roll into rain for the whole race.
	/// </summary>
	public int pitting;

	public int blockLimit;

	public int preRacingDrive;

	public int playerCount;

	public int minSeasonProgress;

	public List<TeamData> participatingTeams = new List<TeamData>();

	/// <summary>
	/// Four player slots. An empty slot yields driver id -1 and an empty name. MakeCurrent(true)
	/// fills slot 0 and clears the rest.
	/// </summary>
	[NonSerialized]
	public TeamData[] playerTeamData = new TeamData[4];

	public string trackName;

	public string achievementID;

	[HideInInspector]
	public float subjectiveChallenge;

	public float aiHandicap;

	public int trophiesToUnlock;

	public int locationEventsToUnlock;

	public string unlocksAfter;

	public int aiFirstStop;

	public int aiStopInterval;

	/// <summary>
	/// Multiplied into the seed in SetTrackWeather, so events with different values roll different
	/// weather from the same TWK.RandomSeed.
	/// </summary>
	public int weatherSeed;

	public int personalBestAward = 50;

	public Vector2Int backMarkerRange = new Vector2Int(4, 8);

	public Vector2Int leaderRange = new Vector2Int(5, 0);

	public int TyreWear
	{
		get
		{
			return this.tyreWear;
		}
		set
		{
			this.tyreWear = value;
		}
	}

	public int ComponentWear
	{
		get
		{
			return this.componentWear;
		}
		set
		{
			this.componentWear = value;
		}
	}

	public int MaxAggression
	{
		get
		{
			return this.maxAggression;
		}
		set
		{
			this.maxAggression = value;
		}
	}

	public int FuelUse
	{
		get
		{
			return this.fuelUse;
		}
		set
		{
			this.fuelUse = value;
		}
	}

	/// <summary>
	/// Read-only, and ContextSet has no Laps case, so setting "Laps" by key falls through to the
	/// base class.
	/// </summary>
	public int Laps
	{
		get
		{
			return this.laps;
		}
	}

	public string RaceType
	{
		get
		{
			return this.raceType;
		}
		set
		{
			this.raceType = value;
		}
	}

	public int Tier
	{
		get
		{
			return this.tier;
		}
		set
		{
			this.tier = value;
		}
	}

	/// <summary>
	/// 48 is the character code of '0', so tier 3 gives "F3". Only tiers 0 to 9 map to a single
	/// digit. MakeCurrent uses the result to find "RaceDataF3".
	/// </summary>
	public string TierName
	{
		get
		{
			return "F" + (char)(48 + this.tier);
		}
	}

	public int Pitting
	{
		get
		{
			return this.pitting;
		}
		set
		{
			this.pitting = value;
		}
	}

	public int BlockLimit
	{
		get
		{
			return this.blockLimit;
		}
		set
		{
			this.blockLimit = value;
		}
	}

	public int PreRacingDrive
	{
		get
		{
			return this.preRacingDrive;
		}
		set
		{
			this.preRacingDrive = value;
		}
	}

	public int PlayerCount
	{
		get
		{
			return this.playerCount;
		}
		set
		{
			this.playerCount = value;
		}
	}

	public int MinSeasonProgress
	{
		get
		{
			return this.minSeasonProgress;
		}
		set
		{
			this.minSeasonProgress = value;
		}
	}

	/// <summary>
	/// Returns -1 when the slot is empty, matching the Driver1ID to Driver4ID cases in
	/// Contextualise.
	/// </summary>
	public int Driver1ID
	{
		get
		{
			if (this.playerTeamData[0] != null)
			{
				return this.playerTeamData[0].driverId;
			}
			return -1;
		}
	}

	public int Driver2ID
	{
		get
		{
			if (this.playerTeamData[1] != null)
			{
				return this.playerTeamData[1].driverId;
			}
			return -1;
		}
	}

	public int Driver3ID
	{
		get
		{
			if (this.playerTeamData[2] != null)
			{
				return this.playerTeamData[2].driverId;
			}
			return -1;
		}
	}

	public int Driver4ID
	{
		get
		{
			if (this.playerTeamData[3] != null)
			{
				return this.playerTeamData[3].driverId;
			}
			return -1;
		}
	}

	/// <summary>
	/// Exposes the bool as 1 or 0 for consumers that expect an int.
	/// </summary>
	public int Damage
	{
		get
		{
			if (this.enableDamage)
			{
				return 1;
			}
			return 0;
		}
	}

	public string Driver1Name
	{
		get
		{
			return this.LookUpTeamName(this.playerTeamData[0]);
		}
	}

	public string Driver2Name
	{
		get
		{
			return this.LookUpTeamName(this.playerTeamData[1]);
		}
	}

	public string Driver3Name
	{
		get
		{
			return this.LookUpTeamName(this.playerTeamData[2]);
		}
	}

	public string Driver4Name
	{
		get
		{
			return this.LookUpTeamName(this.playerTeamData[3]);
		}
	}

	public string TyreWearString
	{
		get
		{
			return this._TyreWearString();
		}
	}

	/// <summary>
	/// Needs a parent transform. Two events of the same type, with the same name under same-named
	/// parents, produce the same key for Context.Box.
	/// </summary>
	public override string UID()
	{
		return base.transform.parent.name + " " + base.name + " " + base.GetType().ToString();
	}

	private void OnEnable()
	{
		this.RegisterProvider();
		CareerData.saveAllCareerData += this.SaveCareerData;
		CareerData.loadAllCareerData += this.LoadCareerData;
		Context.Box(this.UID(), this);
	}

	/// <summary>
	/// Removes the handlers added in OnEnable, so a disabled event skips career save and load, and
	/// re-enabling it does not subscribe twice.
	/// </summary>
	private void OnDisable()
	{
		CareerData.saveAllCareerData -= this.SaveCareerData;
		CareerData.loadAllCareerData -= this.LoadCareerData;
	}

	/// <summary>
	/// Each case mirrors a property so that string lookups and direct access agree. Value types
	/// come back boxed, and unknown keys go to the base class.
	/// </summary>
	public override object Contextualise(string key)
	{
		string text = key;
		switch (text)
		{
		case "TyreWear":
			return this.tyreWear;
		case "ComponentWear":
			return this.componentWear;
		case "MaxAggression":
			return this.maxAggression;
		case "FuelUse":
			return this.fuelUse;
		case "Laps":
			return this.laps;
		case "RaceType":
			return this.raceType;
		case "Tier":
			return this.tier;
		case "Pitting":
			return this.pitting;
		case "BlockLimit":
			return this.blockLimit;
		case "PreRacingDrive":
			return this.preRacingDrive;
		case "PlayerCount":
			return this.playerCount;
		case "MinSeasonProgress":
			return this.minSeasonProgress;
		case "Driver1ID":
			return (this.playerTeamData[0] != null) ? this.playerTeamData[0].driverId : -1;
		case "Driver2ID":
			return (this.playerTeamData[1] != null) ? this.playerTeamData[1].driverId : -1;
		case "Driver3ID":
			return (this.playerTeamData[2] != null) ? this.playerTeamData[2].driverId : -1;
		case "Driver4ID":
			return (this.playerTeamData[3] != null) ? this.playerTeamData[3].driverId : -1;
		case "Damage":
			return (!this.enableDamage) ? 0 : 1;
		case "Driver1Name":
			return this.LookUpTeamName(this.playerTeamData[0]);
		case "Driver2Name":
			return this.LookUpTeamName(this.playerTeamData[1]);
		case "Driver3Name":
			return this.LookUpTeamName(this.playerTeamData[2]);
		case "Driver4Name":
			return this.LookUpTeamName(this.playerTeamData[3]);
		case "TyreWearString":
			return this._TyreWearString();
		}
		return base.Contextualise(key);
	}

	/// <summary>
	/// Converts incoming values with ToInt or ToString. Keys without a case (Laps, driver ids and
	/// names, Damage) are passed to the base class.
	/// </summary>
	public override void ContextSet(string key, object value)
	{
		string text = key;
		switch (text)
		{
		case "TyreWear":
			this.tyreWear = value.ToInt();
			break;
		case "ComponentWear":
			this.componentWear = value.ToInt();
			break;
		case "MaxAggression":
			this.maxAggression = value.ToInt();
			break;
		case "FuelUse":
			this.fuelUse = value.ToInt();
			break;
		case "RaceType":
			this.raceType = value.ToString();
			break;
		case "Tier":
			this.tier = value.ToInt();
			break;
		case "Pitting":
			this.pitting = value.ToInt();
			break;
		case "BlockLimit":
			this.blockLimit = value.ToInt();
			break;
		case "PreRacingDrive":
			this.preRacingDrive = value.ToInt();
			break;
		case "PlayerCount":
			this.playerCount = value.ToInt();
			break;
		case "MinSeasonProgress":
			this.minSeasonProgress = value.ToInt();
			break;
		default:
			base.ContextSet(key, value);
			break;
		}
	}

	/// <summary>
	/// With tyre wear on, the track's own tyreWear locale key is used. A null track entry falls
	/// back to the not-applicable text.
	/// </summary>
	private string _TyreWearString()
	{
		if (this.tyreWear == 0)
		{
			return Locale.Get("[SETUP_INFO_TYREWEAR_NA]", false);
		}
		TrackData trackData = TrackDataLibrary.inst.trackDataMap[this.trackName];
		if (trackData != null)
		{
			return Locale.Get(trackData.tyreWear, false);
		}
		return Locale.Get("[SETUP_INFO_TYREWEAR_NA]", false);
	}

	/// <summary>
	/// The order matters. CONT.WorldEvent and the active track are set before the weather step, and
	/// the Random case reads CONT.ActiveTrackData. The tyre choice then depends on the
	/// StartingRainRate that SetTrackWeather wrote.
	/// </summary>
	public void MakeCurrent(bool setDefaultTeamData)
	{
		this.participatingTeams.Clear();
		if (setDefaultTeamData)
		{
			// Recolours the shared TWK.PlayerTeamData from the tier's livery indices and leaves it
			// as the only player team.
			this.playerTeamData[0] = TWK.PlayerTeamData;
			TWK.PlayerTeamData.teamCol1 = CarColourTable.inst.liveryColours[CONT.Tier.carColA];
			TWK.PlayerTeamData.teamCol2 = CarColourTable.inst.liveryColours[CONT.Tier.carColB];
			Debug.Log("Have set player team colours from tweaks");
			this.playerTeamData[1] = null;
			this.playerTeamData[2] = null;
			this.playerTeamData[3] = null;
		}
		TWK.LastEventKeyId = this.keyId;
		CONT.WorldEvent = this;
		ReadySteady.Go("S_WorldEvent");
		TrackDataLibrary.inst.SetActiveTrack(this.trackName);
		WorldEvent.WeatherChoice weatherChoice = this.weather;
		// The first normal race of league 5, at season progress 0, is forced sunny. TWK.ForceSunny
		// overrides every event.
		if (this.raceType == "NormalRace" && TWK.LeagueNumber == 5 && CONT.Tier.seasonProgress == 0)
		{
			weatherChoice = WorldEvent.WeatherChoice.Sun;
		}
		if (TWK.ForceSunny > 0)
		{
			weatherChoice = WorldEvent.WeatherChoice.Sun;
		}
		switch (weatherChoice)
		{
		case WorldEvent.WeatherChoice.Rain:
			this.SetTrackWeather(100f, 100f);
			break;
		case WorldEvent.WeatherChoice.Sun:
			this.SetTrackWeather(0f, 0f);
			break;
		case WorldEvent.WeatherChoice.Random:
			this.SetTrackWeather(CONT.ActiveTrackData.rainAmount, CONT.ActiveTrackData.rainChance);
			break;
		}
		// SetTrackWeather leaves StartingRainRate at 0 (dry), 0.6 (damp) or 1 (wet), so both damp
		// and wet starts get Wet_Wheels.
		if (TWK.StartingRainRate <= 0.5f)
		{
			TWK.RaceTyres = "Soft_Wheels";
		}
		else
		{
			TWK.RaceTyres = "Wet_Wheels";
		}
		TWK.PermanentMaxAggression = this.MaxAggression;
		TWK.FuelConsumptionEnabled = this.FuelUse;
		TWK.BlockDurationEnabled = this.BlockLimit;
		TWK.TyreWearEnabled = this.TyreWear;
		TWK.PittingEnabled = this.Pitting;
		TWK.AllowPreRacingDrive = this.PreRacingDrive;
		// Picks the scene object by tier name, e.g. tier 2 finds "RaceDataF2".
		TWK.RaceData = GameObject.Find("RaceData" + this.TierName).GetComponent<RaceData>();
	}

	/// <summary>
	/// The chance is scaled by a curve over rain amount. For example, with rainChance 40 and a
	/// curve value of 0.2, compensation is 0.8 and adjustedChance is 50. Every Random call below
	/// comes from one seeded sequence, so adding, removing or reordering a draw changes the weather
	/// produced for existing seeds.
	/// </summary>
	public void SetTrackWeather(float rainAmount, float rainChance)
	{
		float compensation = 1f - TrackDataLibrary.inst.rainAmountCompensation.Evaluate(rainAmount);
		float adjustedChance = rainChance / compensation;
		// The caller's Random state is saved here and restored at both exits, so other code keeps
		// its sequence.
		UnityEngine.Random.State state = UnityEngine.Random.state;
		// Integer division buckets season progress: 0 to 9 gives a factor of 1, 10 to 19 gives 2.
		// For example, seed 7 with weatherSeed 3 at progress 12 gives 42.
		UnityEngine.Random.InitState(TWK.RandomSeed * this.weatherSeed * (1 + CONT.Tier.seasonProgress / 10));
		float roll = UnityEngine.Random.Range(0f, 100f);
		// All phases start at 0, so a failed rain roll leaves them at 0 and the rolls below give a
		// dry race.
		TWK.RainChanceEarly = 0f;
		TWK.RainChanceMid = 0f;
		TWK.RainChanceLate = 0f;
		// The int overload excludes its upper bound, giving 0 to 4. Five pairs of change points
		// are possible, with 4 taking the default branch.
		int percent = UnityEngine.Random.Range(0, 5);
		switch (percent)
		{
		case 0:
			TWK.FirstWeatherChange = 1f;
			TWK.SecondWeatherChange = 5f;
			break;
		case 1:
			TWK.FirstWeatherChange = 1f;
			TWK.SecondWeatherChange = 3f;
			break;
		case 2:
			TWK.FirstWeatherChange = 2f;
			TWK.SecondWeatherChange = 5f;
			break;
		case 3:
			TWK.FirstWeatherChange = 3f;
			TWK.SecondWeatherChange = 5f;
			break;
		default:
			TWK.FirstWeatherChange = 2f;
			TWK.SecondWeatherChange = 4f;
			break;
		}
		if (roll <= adjustedChance)
		{
			// Rain covers one phase, plus a second with rainAmount percent chance, plus a third if
			// two further rolls both pass. At rainAmount 50 these extra phases come 50% and 25% of
			// the time. Shuffle decides which phases get them.
			if (this.pitting == 1)
			{
				int rainyPhases = 1;
				if (UnityEngine.Random.Range(0f, 100f) < rainAmount)
				{
					rainyPhases++;
				}
				if (UnityEngine.Random.Range(0f, 100f) < rainAmount && UnityEngine.Random.Range(0f, 100f) < rainAmount)
				{
					rainyPhases++;
				}
				List<FloatTweak> list = new List<FloatTweak>();
				list.Add(TWK._RainChanceEarly);
				list.Add(TWK._RainChanceMid);
				list.Add(TWK._RainChanceLate);
				list.Shuffle(Time.frameCount, 20);
				for (int i = 0; i < rainyPhases; i++)
				{
					// The three int draws span 5–49, 5–39 and 5–29, summing to 15–117 before the
					// cap at 100.
					list[i].value += (float)UnityEngine.Random.Range(5, 50);
					list[i].value += (float)UnityEngine.Random.Range(5, 40);
					list[i].value += (float)UnityEngine.Random.Range(5, 30);
					list[i].value = Mathf.Min(100f, list[i].value);
				}
			}
			else
			{
				// Without pitting, a rain roll soaks every phase. This path restores Random and
				// returns early, skipping the phase rolls below.
				TWK.StartingRainRate = 1f;
				TWK.TrackCondition = Locale.Get("[WET]", false);
				TWK.RainChanceLateString = (TWK.RainChanceMidString = (TWK.ChanceOfRain = "100%"));
				TWK.RainChanceLate = (TWK.RainChanceMid = (TWK.RainChanceEarly = 100f));
				TWK.SuggestedTyre = Locale.Get("[WET]", false);
				TWK.WeatherCamEarly = "Weather Rain";
				TWK.WeatherCamMid = "Weather Rain";
				TWK.WeatherCamLate = "Weather Rain";
				TWK.LateWeather = 2;
				TWK.MidWeather = 2;
				UnityEngine.Random.state = state;
				return;
			}
		}
		// A roll of 0 to 99 splits at 60% of the early chance. With an early chance of 50, rolls
		// 0–29 start wet, 30–49 start damp, and 50–99 start dry.
		float earlyRoll = (float)UnityEngine.Random.Range(0, 100);
		if (earlyRoll < TWK.RainChanceEarly * 0.6f)
		{
			TWK.StartingRainRate = 1f;
			TWK.TrackCondition = Locale.Get("[WET]", false);
			TWK.ChanceOfRain = "100%";
			TWK.SuggestedTyre = Locale.Get("[WET]", false);
			TWK.WeatherCamEarly = "Weather Rain";
		}
		else if (earlyRoll < TWK.RainChanceEarly)
		{
			TWK.StartingRainRate = 0.6f;
			TWK.TrackCondition = Locale.Get("[DAMP]", false);
			TWK.ChanceOfRain = "100%";
			if (UnityEngine.Random.Range(0, 100) < TWK.RainChanceMid)
			{
				TWK.SuggestedTyre = Locale.Get("[WET]", false);
			}
			else
			{
				TWK.SuggestedTyre = Locale.Get("[MED]", false);
			}
			TWK.WeatherCamEarly = "Weather Changeable";
		}
		else
		{
			TWK.WeatherCamEarly = "Weather Sunny";
			TWK.StartingRainRate = 0f;
			TWK.TrackCondition = Locale.Get("[DRY]", false);
			// The chance of rain in at least one later phase, 1 − (1−mid)(1−late) in percent,
			// truncated. With mid 40 and late 50: 100 − 60×50/100 = 70, shown as "70%".
			percent = (int)(100f - (100f - TWK.RainChanceMid) * (100f - TWK.RainChanceLate) / 100f);
			TWK.ChanceOfRain = percent.ToString() + "%";
			TWK.SuggestedTyre = Locale.Get("[MED]", false);
		}
		percent = (int)TWK.RainChanceMid;
		TWK.RainChanceMidString = percent.ToString() + "%";
		percent = (int)TWK.RainChanceLate;
		TWK.RainChanceLateString = percent.ToString() + "%";
		// Chance bands for the mid camera: ≤5 sunny, ≤15 overcast, ≤35 cloudy, ≤60 changeable,
		// otherwise rain. The late camera below uses the same bands.
		if (TWK.RainChanceMid <= 5f)
		{
			TWK.WeatherCamMid = "Weather Sunny";
		}
		else if (TWK.RainChanceMid <= 15f)
		{
			TWK.WeatherCamMid = "Weather Overcast";
		}
		else if (TWK.RainChanceMid <= 35f)
		{
			TWK.WeatherCamMid = "Weather Cloudy";
		}
		else if (TWK.RainChanceMid <= 60f)
		{
			TWK.WeatherCamMid = "Weather Changeable";
		}
		else
		{
			TWK.WeatherCamMid = "Weather Rain";
		}
		if (TWK.RainChanceLate <= 5f)
		{
			TWK.WeatherCamLate = "Weather Sunny";
		}
		else if (TWK.RainChanceLate <= 15f)
		{
			TWK.WeatherCamLate = "Weather Overcast";
		}
		else if (TWK.RainChanceLate <= 35f)
		{
			TWK.WeatherCamLate = "Weather Cloudy";
		}
		else if (TWK.RainChanceLate <= 60f)
		{
			TWK.WeatherCamLate = "Weather Changeable";
		}
		else
		{
			TWK.WeatherCamLate = "Weather Rain";
		}
		// The same 60% split as the early roll, giving 2 for full rain, 1 for a partial chance and
		// 0 for dry. With mid 50, rolls 0–29 give 2 and 30–49 give 1.
		roll = (float)UnityEngine.Random.Range(0, 100);
		if (roll < TWK.RainChanceMid * 0.6f)
		{
			TWK.MidWeather = 2;
		}
		else if (roll < TWK.RainChanceMid)
		{
			TWK.MidWeather = 1;
		}
		else
		{
			TWK.MidWeather = 0;
		}
		roll = (float)UnityEngine.Random.Range(0, 100);
		if (roll < TWK.RainChanceLate * 0.6f)
		{
			TWK.LateWeather = 2;
		}
		else if (roll < TWK.RainChanceLate)
		{
			TWK.LateWeather = 1;
		}
		else
		{
			TWK.LateWeather = 0;
		}
		UnityEngine.Random.state = state;
	}

	public string LookUpTeamName(TeamData td)
	{
		if (td == null)
		{
			return "";
		}
		return td.shortName;
	}

	/// <summary>
	/// Returns null with a warning when there is no template with that name. Otherwise the clone is
	/// parented under rel.content and shown.
	/// </summary>
	public GameObject CloneCard(RaceEventsList rel, string cardName)
	{
		GameObject origByName = rel.GetOrigByName(cardName);
		if (origByName == null)
		{
			Debug.LogWarning("Missing card name:[" + cardName + "]");
			return null;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(origByName, rel.content.transform);
		gameObject.AddComponent<SnappingListEntry>();
		gameObject.SetActive(true);
		RaceEventsListCard component = gameObject.GetComponent<RaceEventsListCard>();
		component.GenerateRewardRows();
		WEProgress progress = WorldEventsLibrary.Inst.GetProgress(this);
		component.worldEvent = this;
		// The alert marks events the player has not started yet.
		component.alert.SetActive(!progress.started);
		int currentTrophies = this.CurrentTrophies();
		int maxTrophies = this.MaxTrophies();
		string text = "";
		text += currentTrophies.ToString();
		text += "/";
		text += maxTrophies.ToString();
		component.trophyEarned.text = text;
		// The text reads current over maximum, e.g. "2/3". With the base MaxTrophies of 0 and
		// nothing earned, 0 equals 0 and the card counts as complete.
		component.complete = (currentTrophies == maxTrophies);
		Locale.LocaliseObject(gameObject);
		return gameObject;
	}

	/// <summary>
	/// Shows the first maxTrophies outline icons and the first progressTrophies filled icons, and
	/// hides the rest. For example, max 3 with progress 1 over five slots shows outlines 0–2 and
	/// filled 0.
	/// </summary>
	public void ConfigTrophy(int maxTrophies, int progressTrophies, GameObject[] availableTrophy, GameObject[] completedTrophy)
	{
		int count = maxTrophies;
		for (int i = 0; i < availableTrophy.Length; i++)
		{
			this.ShowElement(availableTrophy[i], i < count);
		}
		count = progressTrophies;
		for (int j = 0; j < completedTrophy.Length; j++)
		{
			this.ShowElement(completedTrophy[j], j < count);
		}
	}

	/// <summary>
	/// Hides every weather icon, then shows the one indexed by the weather enum value, so the array
	/// needs an entry for each value used.
	/// </summary>
	private void ConfigWeather(WEProgress weProg, GameObject[] weatherObjs)
	{
		for (int i = 0; i < weatherObjs.Length; i++)
		{
			weatherObjs[i].SetActive(false);
		}
		weatherObjs[(int)this.weather].SetActive(true);
	}

	/// <summary>
	/// Trivial and Easy share slot 0, Medium uses slot 1, and Hard and Insane share slot 2.
	/// </summary>
	private void ConfigDiff(WEProgress weProg, GameObject[] diffObjs)
	{
		for (int i = 0; i < diffObjs.Length; i++)
		{
			diffObjs[i].SetActive(false);
		}
		switch (this.difficulty)
		{
		case WorldEvent.DifficultyChoice.Trivial:
		case WorldEvent.DifficultyChoice.Easy:
			diffObjs[0].SetActive(true);
			return;
		case WorldEvent.DifficultyChoice.Medium:
			diffObjs[1].SetActive(true);
			return;
		case WorldEvent.DifficultyChoice.Hard:
		case WorldEvent.DifficultyChoice.Insane:
			diffObjs[2].SetActive(true);
			return;
		default:
			return;
		}
	}

	public virtual int ConfigRewardLines(RewardsRow[] rows)
	{
		return 0;
	}

	/// <summary>
	/// Trophies count as earned only once this goal id is in the completed list. The row's Animator
	/// runs only for completed goals.
	/// </summary>
	public void ConfigRewardLine(RewardsRow r, string goalId)
	{
		EventGoal goalById = WorldEventsLibrary.GetGoalById(goalId);
		WEProgress progress = WorldEventsLibrary.Inst.GetProgress(this);
		r.bux.text = goalById.BuxWithBonus.ToString() ?? "";
		r.desc.text = Locale.Get(goalById.desc, false);
		bool completed = progress.completedGoals.Contains(goalId);
		int earned = (!completed) ? 0 : goalById.trophies;
		this.ConfigTrophy(goalById.trophies, earned, r.availableTrophy, r.completedTrophy);
		r.singleTrophy.SetActive(goalById.trophies > 0);
		r.gameObject.SetActive(true);
		r.gameObject.GetComponent<Animator>().enabled = completed;
	}

	/// <summary>
	/// Hides through alpha rather than SetActive, so the object stays active and keeps its place in
	/// any layout.
	/// </summary>
	private void ShowElement(GameObject star, bool show)
	{
		Image component = star.GetComponent<Image>();
		Color color = component.color;
		color.a = ((!show) ? 0f : 1f);
		component.color = color;
	}

	public void PopulatePB(GameObject card)
	{
		WEProgress progress = WorldEventsLibrary.Inst.GetProgress(this);
		card.gameObject.SetChildText("Text_PB_Time", MyExtensions.Loc("[PB_TITLE]".WithParams(new object[]
		{
			MyExtensions.MinutesSecondsHundredths(progress.personalBest, 0f)
		})));
		card.gameObject.SetChildText("Text_PB_Body", MyExtensions.Loc("[PB_BODY]".WithParams(new object[]
		{
			this.personalBestAward
		})));
	}

	public virtual bool GenerateListCards(RaceEventsList rel, string locationGPTitle)
	{
		return false;
	}

	public virtual string EventTitle()
	{
		return "";
	}

	public virtual string RaceTypeShort()
	{
		return "";
	}

	public virtual int MaxTrophies()
	{
		return 0;
	}

	/// <summary>
	/// Takes the maximum trophies of any single completed goal, not the sum. Goals worth 1 and 3
	/// give 3, and an empty list gives 0. Unknown ids are logged and skipped.
	/// </summary>
	public int CurrentTrophies()
	{
		WEProgress progress = WorldEventsLibrary.Inst.GetProgress(this);
		List<string> completedGoals = progress.completedGoals;
		int best = 0;
		for (int i = 0; i < completedGoals.Count; i++)
		{
			EventGoal goalById = WorldEventsLibrary.GetGoalById(completedGoals[i]);
			if (goalById == null)
			{
				Debug.LogWarning("CurrentTrophies: Invalid goal[" + completedGoals[i] + "] in weProg[" + progress.keyId + "]");
			}
			else
			{
				best = Mathf.Max(best, goalById.trophies);
			}
		}
		return best;
	}

	/// <summary>
	/// Same scan as CurrentTrophies, but it keeps the highest levelUp value instead.
	/// </summary>
	public int CurrentLevelUp()
	{
		WEProgress progress = WorldEventsLibrary.Inst.GetProgress(this);
		List<string> completedGoals = progress.completedGoals;
		int best = 0;
		for (int i = 0; i < completedGoals.Count; i++)
		{
			EventGoal goalById = WorldEventsLibrary.GetGoalById(completedGoals[i]);
			if (goalById == null)
			{
				Debug.LogWarning("CurrentTrophies: Invalid goal[" + completedGoals[i] + "] in weProg[" + progress.keyId + "]");
			}
			else
			{
				best = Mathf.Max(best, goalById.levelUp);
			}
		}
		return best;
	}

	public virtual bool CompleteGoal(string goalId)
	{
		Debug.Log("CompleteGoal: CompleteGoal[" + goalId + "]");
		return WorldEventsLibrary.Inst.GetProgress(this).completedGoals.AddIfNew(goalId);
	}

	public virtual bool GoalIsComplete(string goalId)
	{
		return WorldEventsLibrary.Inst.GetProgress(this).completedGoals.Contains(goalId);
	}

	/// <summary>
	/// Like CurrentTrophies, this skips unknown goal ids. It returns null when no
	/// completed goal has more than 0 trophies.
	/// </summary>
	public EventGoal GetTopCompletedGoal()
	{
		EventGoal result = null;
		int topTrophies = 0;
		foreach (string text in WorldEventsLibrary.Inst.GetProgress(this).completedGoals)
		{
			EventGoal goalById = WorldEventsLibrary.GetGoalById(text);
			if (goalById != null && goalById.trophies > topTrophies)
			{
				result = goalById;
				topTrophies = goalById.trophies;
			}
		}
		return result;
	}

	/// <summary>
	/// A goal pays out only until it is completed, after which this returns 0.
	/// </summary>
	public virtual int PendingBux(string goalId)
	{
		if (WorldEventsLibrary.Inst.GetProgress(this).completedGoals.Contains(goalId))
		{
			return 0;
		}
		return WorldEventsLibrary.GetGoalBux(goalId);
	}

	public virtual int GetPendingRewardsUpTo(string goalId)
	{
		return 0;
	}

	/// <summary>
	/// Switches on the child at the track's complexity index under Event_Difficulty on both cards.
	/// Other children are left untouched.
	/// </summary>
	public virtual void RefreshDifficulty(GameObject card, GameObject cardEx)
	{
		TrackData trackData = TrackDataLibrary.inst.trackDataMap[this.trackName];
		MyExtensions.FindInChildren(card, "Event_Difficulty").transform.GetChild(trackData.complexity).gameObject.SetActive(true);
		MyExtensions.FindInChildren(cardEx, "Event_Difficulty").transform.GetChild(trackData.complexity).gameObject.SetActive(true);
	}

	/// <summary>
	/// The "Participated" goal recorded here is what Participated and PlayableState count.
	/// </summary>
	public virtual void RaceCompleted()
	{
		this.CompleteGoal("Participated");
	}

	/// <summary>
	/// Returns locale keys with parameters, not localised text. Any of the three TWK overrides
	/// being positive unlocks the event outright.
	/// </summary>
	public virtual string PlayableState()
	{
		if (TWK.ForceFullProgress + TWK.ProduceProgressionTimes + TWK.UnlockAllGPS > 0)
		{
			return "[UNLOCKED]";
		}
		if (CONT.Tier.trophiesComplete < this.trophiesToUnlock)
		{
			return "[LOCKED_TROPHIES]".WithParams(new object[]
			{
				CONT.Tier.trophiesComplete,
				this.trophiesToUnlock
			});
		}
		if (this.locationEventsToUnlock > 0)
		{
			// Counts participation among the WorldEvent components on this GameObject, including
			// this one. With locationEventsToUnlock 2 and only one participated, the event stays
			// locked with 1 and 2 as parameters.
			WorldEvent[] components = base.GetComponents<WorldEvent>();
			int participated = 0;
			foreach (WorldEvent worldEvent in components)
			{
				if (worldEvent.Participated())
				{
					participated++;
				}
			}
			if (participated < this.locationEventsToUnlock)
			{
				return "[LOCKED_PARTICIPATION]".WithParams(new object[]
				{
					TrackDataLibrary.inst.trackDataMap[this.trackName].nameString,
					participated,
					this.locationEventsToUnlock
				});
			}
		}
		return "[UNLOCKED]";
	}

	public virtual bool Participated()
	{
		return WorldEventsLibrary.Inst.GetProgress(this).completedGoals.Contains("Participated");
	}

	public virtual void MemorialiseResults()
	{
		// Progress is looked up by the current event's keyId, not necessarily this instance's.
		WEProgress progress = WorldEventsLibrary.Inst.GetProgress(CONT.WorldEvent.keyId);
		progress.MemorialiseResults();
		// Personal bests are checked only when TWK.EventWon is 3, and only for finished records
		// with a vehicle in racing context and a recorded best lap.
		if (TWK.EventWon == 3)
		{
			for (int i = 0; i < RaceOutcome.inst.records.Count; i++)
			{
				RaceOutcome.RaceRecord raceRecord = RaceOutcome.inst.records[i];
				if (!(raceRecord.vehicle == null) && raceRecord.vehicle.racingContext && raceRecord.vehicle.trackCounter.bestLapTime != 100000f && !raceRecord.dnf)
				{
					this.CheckPersonalBest(progress, raceRecord.relevantMargin);
				}
			}
		}
	}

	public virtual void CheckPersonalBest(WEProgress progress, float margin)
	{
		// A stored 0 means no record yet, so any margin is taken, and afterwards lower is better.
		// For example, a stored 62.5 replaced by a margin of 61.0 sets NewPersonalBest to 1.
		if (progress.personalBest == 0f || margin < progress.personalBest)
		{
			TWK.NewPersonalBest = 1;
			progress.personalBest = margin;
			TWK.ResultPersonalBest = MyExtensions.MinutesSecondsHundredths(margin, -1f);
		}
		else
		{
			TWK.NewPersonalBest = 0;
		}
	}
}
