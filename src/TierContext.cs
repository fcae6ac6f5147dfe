/*
 * Holds one racing tier's tuning values and career state, and exposes them to a string-keyed
 * context system through Contextualise and ContextSet. The career part is persisted through
 * CareerData save and load events. The GameObject name is the context UID and the save-key prefix,
 * and its last character gives the tier number that shapes the mechanical-failure sequence built
 * in Awake. After a race, AdvanceRivalProgress turns the player's time gap to a reference record
 * into a change of rivalProgress, and IsPromotionAvailable checks championship leadership at
 * season ends. The computed keys in Contextualise are repeated by the C# properties at the end of
 * the class.
 */
using UnityEngine;
using Rewired;

public class TierContext : BaseMonoContext 
{   
	/// <summary>
	/// Allocates a fresh five-slot perk array, replacing whatever the field initializer or
	/// inspector put there, then builds mechFailSeq. That sequence depends on seasonLength and the
	/// object name, so both must already be set when the component wakes.
	/// </summary>
	void Awake()
	{
		activePerks = new Perks.Perk[5];
		GenerateMechFailSeq();
	}
	
	/// <summary>
	/// Repairs only a NaN or infinite rivalProgress and leaves any finite value untouched. The
	/// replacement grows with seasons played: seasonProgress is clamped to 0..10 and mapped
	/// linearly onto 0..0.6, so progress 5 gives 0.3 and progress 10 or more gives 0.6.
	/// </summary>
	public void FixBrokenProgress()
	{
		if (!float.IsFinite(rivalProgress))
		{
			float progressStartRatio = Mathf.Clamp(seasonProgress, 0, 10) / 10f;
			rivalProgress = Mathf.Lerp(0f, 0.6f, progressStartRatio);	
		}		
	}
	
	/// <summary>
	/// Copies the installed shell, pattern, both car colours and all five sponsor slots into the
	/// winning fields, which are saved and exposed under their own keys. Suit colours and sponsor
	/// times are not copied.
	/// </summary>
	public void MemorialiseWinningCar()
	{
		winningBodyShell = installedBodyShell;
		winningBodyShellPattern = installedBodyShellPattern;
		
		winningCarColA = carColA;
		winningCarColB = carColB;
		
		winningSponsorA = sponsorA;
		winningSponsorB = sponsorB;
		winningSponsorC = sponsorC;
		winningSponsorD = sponsorD;
		winningSponsorE = sponsorE;
	}
	
	/// <summary>
	/// AdvanceRivalProgress evaluates rivalProgressionCurve at a time gap clamped to -100..100, and
	/// seasonProgressionModifier at seasonProgress, then multiplies the two results.
	/// </summary>
	[Header("Computed Progress")]
	public AnimationCurve rivalProgressionCurve;
	public AnimationCurve seasonProgressionModifier;
	public int[] champLeadThresholds;
    /// <summary>
    /// Five slots; Awake replaces this array with a new, empty one of the same size.
    /// </summary>
    public Perks.Perk[] activePerks = new Perks.Perk[5];

    /// <summary>
    /// Per-tier settings, set in the inspector or through ContextSet. Unlike the progress fields
    /// below, SaveCareerData writes none of them.
    /// </summary>
    [Header("--- Tiered Parameters ---")]
    public int trophiesTotal;
    public int trophiesToPromote;

	//Minimum modifiers
	public float minAccelerationModifier;
	public float minTopSpeedModifier;
	public float minCorneringModifier;
	public float minBrakingModifier;
	
	public int gpTrophiesTotal;
	
	public float minReliability;
	public float reliabilityDecay;
	
	public int sponsorTally;
	/// <summary>
	/// CurrentSeason and SeasonProgressWrap divide by this value, and so does IsPromotionAvailable
	/// once seasonProgress is nonzero, so it must not be zero. GenerateMechFailSeq sizes the
	/// failure sequence from it.
	/// </summary>
	public int seasonLength;
	
	public string eraString;
	public float startSeasonProgressMod;
	public float endSeasonProgressMod;
    public float tyrePingForce;

    //Progress
    public int gPWinsInRow;
    public int trophiesComplete;
    public int gpTrophiesComplete;

    /// <summary>
    /// Running count across all seasons. For example, with seasonLength 8 a value of 10 gives
    /// CurrentSeason 2 and SeasonProgressWrap 2.
    /// </summary>
    public int seasonProgress;
    /// <summary>
    /// AdvanceRivalProgress keeps this in 0..1, and FixBrokenProgress restores it if it ever
    /// becomes non-finite.
    /// </summary>
    public float rivalProgress;

    public int displayedProgress;
    public int displayedSeason;

    //Bonuses - Usually single use
    public int bonusSpeed;
    public int bonusAcceleration;
    public int bonusBraking;
    public int bonusTyreGrip;
    public int bonusTyreWear;
    public int bonusGearChange;
    public int bonusAerodynamics;
    public int bonusEfficiency;

    public int bonusInstantPit;
    public int bonusRefuel;
    public int bonusWingRepair;
    public int bonusReward;

    /// <summary>
    /// Built by GenerateMechFailSeq from 'Y', 'N' and, in tier 2, one 'R'. Its length equals
    /// seasonLength, and it is saved and loaded as a plain string.
    /// </summary>
    public string mechFailSeq;
    public int racesSinceCash;
    public float reliability;
    public float engineReliabilityMod;
    public float suspensionReliabilityMod;
    public float gearboxReliabilityMod;
    public float brakesReliabilityMod;

    public int installedBodyShell;
    public int installedBodyShellPattern;
    /// <summary>
    /// carColA and carColB index CarColourTable liveryColours and build [CARCOLn] locale keys, so
    /// they must stay inside that table.
    /// </summary>
    public int carColA = 1;
    public int carColB;
    public int suitColA = 1;
    public int suitColB;

    /// <summary>
    /// There are five sponsor slots, and the matching times are below. MemorialiseWinningCar copies
    /// the slot values but not the times.
    /// </summary>
    public int sponsorA = -1;
    public int sponsorB = -1;
    public int sponsorC = -1;
    public int sponsorD = -1;
    public int sponsorE = -1;

    public float sponsorATime = -1;
    public float sponsorBTime = -1;
    public float sponsorCTime = -1;
    public float sponsorDTime = -1;
    public float sponsorETime = -1;
	
	/// <summary>
	/// Filled by MemorialiseWinningCar. The ints are copied, so later changes to the installed
	/// livery do not alter these values.
	/// </summary>
	public int winningBodyShell = -1;
    public int winningBodyShellPattern = -1;
    public int winningCarColA = 1;
    public int winningCarColB;

    public int winningSponsorA = -1;
    public int winningSponsorB = -1;
    public int winningSponsorC = -1;
    public int winningSponsorD = -1;
    public int winningSponsorE = -1;

    /// <summary>
    /// Restores reliability to 100 and rerolls the four part modifiers. The int overload of
    /// Random.Range excludes its maximum, so each modifier is a whole number from -10 to 9. These
    /// rolls use Unity's global generator, which GenerateMechFailSeq reseeds.
    /// </summary>
    public void RepairAll()
    {
        reliability = 100;
        engineReliabilityMod = Random.Range(-10, 10);
        suspensionReliabilityMod = Random.Range(-10, 10);
        gearboxReliabilityMod = Random.Range(-10, 10);
        brakesReliabilityMod = Random.Range(-10, 10);
    }

    /// <summary>
    /// Zeros all twelve bonus counters: the eight performance ones and the four pit and reward
    /// ones. Because these values are saved, a reset only persists if it happens before the next
    /// SaveCareerData.
    /// </summary>
    public void ResetBonuses()
    {
        bonusSpeed = 0;
        bonusAcceleration = 0;
        bonusBraking = 0;
        bonusTyreGrip = 0;
        bonusTyreWear = 0;
        bonusGearChange = 0;
        bonusAerodynamics = 0;
        bonusEfficiency = 0;

        bonusInstantPit = 0;
        bonusRefuel = 0;
        bonusWingRepair = 0;
        bonusReward = 0;
    }
    	
	/// <summary>
	/// Promotion is possible only at a season boundary, where seasonProgress is a nonzero multiple
	/// of seasonLength. With seasonLength 8 the check can pass at 8 or 16 but never at 0 or 12.
	/// After that, the player's team must lead the championship.
	/// </summary>
	private bool IsPromotionAvailable()
	{
		if (seasonProgress == 0 || (seasonProgress % seasonLength ) != 0)
			return false;
		
		TeamData leading = null;
		// Starting the bar at 1 means a team with zero points can never lead. If nobody has
		// scored, leading stays null and the result is false.
		int points = 1;
		
		foreach (TeamData t in TWK.RaceData.teamsInRace)
		{
			if (t.championshipPoints >= points)
			{
				// A team with more points takes over. The player's team also takes over on a tie,
				// so ties go to the player in any listing order. A rival on 25 followed by the
				// player on 25 leaves the player leading. The player followed by a rival on 25
				// keeps the player, because the rival would need more than 25.
				if (t.championshipPoints > points || t == TWK.PlayerTeamData)
				{
					leading = t;
					points = t.championshipPoints;
				}
			}
		}

		return leading == TWK.PlayerTeamData;
	}
	
	/// <summary>
	/// Ranks the player by counting teams with strictly more points, so tied teams share a place.
	/// For example, the player on 30 against teams on 40, 35 and 30 ranks 3. A player with no
	/// points is reported as 10, however many teams there are.
	/// </summary>
	public int PositionInChampionship()
	{
		if (TWK.PlayerTeamData.championshipPoints == 0)
			return 10;
		
		int result = 1;
		foreach (TeamData t in TWK.RaceData.teamsInRace)
		{
			if (t.championshipPoints > TWK.PlayerTeamData.championshipPoints)
				result += 1;
		}
		return result;
	}

	public void AdvanceRivalProgress()
	{
		// Picks the reference record: index 0, or index 1 when index 0 is the player's own, so the
		// player is never compared with itself. In that case records must hold at least two
		// entries.
		RaceOutcome.RaceRecord record = RaceOutcome.inst.records[0];
		if (TWK.PlayerTeamData.raceRecord == record)
			record = RaceOutcome.inst.records[1];

		float time;
		// A player time of float.MaxValue or -1 is fixed at a gap of -20, as if the player were 20
		// seconds behind. Otherwise the gap is the reference time minus the player time, so it is
		// positive when the player was faster: reference 95.0 and player 93.5 give 1.5.
		if (TWK.PlayerTeamData.raceRecord.time == float.MaxValue || TWK.PlayerTeamData.raceRecord.time == -1)
			time = -20;
		else
			time = record.time - TWK.PlayerTeamData.raceRecord.time;

		// The WinByMiles award is checked on the raw gap, before clamping, so any lead over 25
		// seconds counts.
		if (time > 25)
			TrophyCabinet.Award("WinByMiles");

		// After clamping, the curve value is scaled by the season modifier. For example, a curve
		// value of 0.05 and a modifier of 0.8 give a delta of 0.04.
		time = Mathf.Clamp(time, -100, 100);
		
		float progressFraction = rivalProgressionCurve.Evaluate(time);
		float seasonModif = seasonProgressionModifier.Evaluate(seasonProgress);
		
		float progressDelta = progressFraction * seasonModif;
		
		Debug.Log("ADAPTIVE DIFFICULTY: Rival progress fraction based on a time delta of " + time + " : " + progressDelta);

        // The running value lives on CONT.Tier, while seasonProgress and both curves come from
        // this component.
        CONT.Tier.rivalProgress = Mathf.Clamp01(CONT.Tier.rivalProgress + progressDelta);

		//I don't know how a NaN got in here sometimes but I think it's important to dig said NaN out and discard it. Half is a reasonable value.
		if (CONT.Tier.rivalProgress > 1 || CONT.Tier.rivalProgress < 0 || float.IsNaN(CONT.Tier.rivalProgress))
			CONT.Tier.rivalProgress = 0.5f;

		// Appends a compact entry to a running log string: race count (R), track, gap (T), delta
		// (D) and new progress (P). Nothing here clears the log.
		TWK.RivalProgressionLog += "R:" + seasonProgress + " " + CONT.WorldEvent.trackName + " T:" + time + " D:" + progressDelta + " P:" + CONT.Tier.rivalProgress + "  ";
	}

    /// <summary>
    /// Registers with the context system under the object name and hooks career save and load.
    /// OnDisable removes the two handlers, so re-enabling does not subscribe them twice.
    /// </summary>
    void OnEnable()
    {
        RegisterProvider();
		CareerData.saveAllCareerData += SaveCareerData;
        CareerData.loadAllCareerData += LoadCareerData;
		Context.Box(UID(), this);
    }

    private void OnDisable()
    {
        CareerData.saveAllCareerData -= SaveCareerData;
        CareerData.loadAllCareerData -= LoadCareerData;
    }
	
	/// <summary>
	/// The tier comes from the last character of the object name, so a name ending in 3 gives tier
	/// 3. The name must therefore end in a digit.
	/// </summary>
	public void GenerateMechFailSeq()
	{
		int tier = name[name.Length - 1] - '0';
		
		int yesCount = 2;
		// The seed mixes the current frame count, a fixed offset and the tier, so tiers woken on
		// the same frame get different seeds. Random.InitState reseeds Unity's global generator,
		// which affects every later Random call.
		int seed = (Time.frameCount + 53452) * tier;
		
		Random.InitState(seed);
		// Tier 5 and above keep three leading N entries and fill only seasonLength minus 3
		// positions. Lower tiers fill the whole season. Either way, the final string is
		// seasonLength characters long.
		string begin = "NNN";
		int seqLength = seasonLength - begin.Length;
		
		if (tier < 5)
		{
			seqLength = seasonLength;
			begin = "";
		}
		
		// The base count is two Y entries. Tiers below 5 get a coin flip for a third, and tiers
		// below 3 a second flip for a fourth, so tiers 1 and 2 can reach four.
		if (tier < 5)
			if (Random.Range(0, 2) == 0)
				yesCount += 1;
		
		if (tier < 3)
			if (Random.Range(0, 2) == 0)
				yesCount += 1;
		
		char[] sequence = new char[seqLength];
		
		// Before shuffling, Y entries fill the front, tier 2 puts one R right after them, and the
		// rest are N. For seasonLength 8, tier 2 with both flips won gives YYYYRNNN. Tier 5 gives
		// YYNNN, shuffled and then prefixed with NNN.
		for (int i = 0; i < seqLength; ++i)
		{
			if (i < yesCount)
				sequence[i] = 'Y';
			else
				if (i == yesCount && tier == 2)
					sequence[i] = 'R';
			else
				sequence[i] = 'N';
		}
		
		// Only the generated part is shuffled. The prefix for tier 5 and above is attached
		// afterwards, so it always stays at the start.
		sequence.Shuffle(seed * tier, 300);
		
		mechFailSeq = begin + new string(sequence);
	}

    /// <summary>
    /// The GameObject name is the identity: it keys Context.Box and prefixes every save key. A
    /// renamed object therefore reads and writes different save keys.
    /// </summary>
    public override string UID() {  return name;    }
    /// <summary>
    /// Returns fields boxed as object, matched by exact, case-sensitive key. Unmatched keys fall
    /// through to the base class. The last group of keys computes values on demand.
    /// </summary>
    public override object Contextualise(string key)
    {
		switch (key)
		{
			case "TrophiesTotal":					return trophiesTotal;
			case "TrophiesToPromote": 				return trophiesToPromote;
			case "MinAccelerationModifier":			return minAccelerationModifier;
			case "MinTopSpeedModifier":				return minTopSpeedModifier;
			case "MinCorneringModifier":			return minCorneringModifier;
			case "MinBrakingModifier":				return minBrakingModifier;
			case "GpTrophiesTotal":					return gpTrophiesTotal;
			case "MinReliability":					return minReliability;
			case "ReliabilityDecay":				return reliabilityDecay;
			case "SponsorTally":					return sponsorTally;
			case "SeasonLength":					return seasonLength;
			case "EraString":						return eraString;
			case "StartSeasonProgressMod":			return startSeasonProgressMod;
			case "EndSeasonProgressMod":			return endSeasonProgressMod;

			case "TyrePingForce":					return tyrePingForce;
			case "GPWinsInRow": 					return gPWinsInRow;
			case "TrophiesComplete":  				return trophiesComplete;
			case "GpTrophiesComplete":  			return gpTrophiesComplete;
			
			case "SeasonProgress":					return seasonProgress;
			case "RivalProgress":					return rivalProgress;
			
			case "DisplayedProgress":				return displayedProgress;
			case "DisplayedSeason":					return displayedSeason;
			
			case "BonusSpeed":						return bonusSpeed;
			case "BonusAcceleration":				return bonusAcceleration;
			case "BonusBraking":					return bonusBraking;
			case "BonusTyreGrip":					return bonusTyreGrip;
			case "BonusTyreWear":					return bonusTyreWear;
			case "BonusGearChange":					return bonusGearChange;
			case "BonusAerodynamics":				return bonusAerodynamics;
			case "BonusEfficiency":					return bonusEfficiency;
			
			case "BonusInstantPit":					return bonusInstantPit;
			case "BonusRefuel":						return bonusRefuel;
			case "BonusWingRepair":					return bonusWingRepair;
			case "BonusReward":						return bonusReward;
			
			case "MechFailSeq":						return mechFailSeq;
			case "RacesSinceCash":					return racesSinceCash;
			case "Reliability":						return reliability;
			case "EngineReliabilityMod":			return engineReliabilityMod;
			case "SuspensionReliabilityMod":		return suspensionReliabilityMod;
			case "GearboxReliabilityMod":			return gearboxReliabilityMod;
			case "BrakesReliabilityMod":			return brakesReliabilityMod;
			
			case "InstalledBodyShell":				return installedBodyShell;
			case "InstalledBodyShellPattern":		return installedBodyShellPattern;
			case "CarColA":							return carColA;
			case "CarColB":							return carColB;
			case "SuitColA":						return suitColA;
			case "SuitColB":						return suitColB;
			
			case "SponsorA":						return sponsorA;
			case "SponsorB":						return sponsorB;
			case "SponsorC":						return sponsorC;
			case "SponsorD":						return sponsorD;
			case "SponsorE":						return sponsorE;
			
			case "SponsorATime":					return sponsorATime;
			case "SponsorBTime":					return sponsorBTime;
			case "SponsorCTime":					return sponsorCTime;
			case "SponsorDTime":					return sponsorDTime;
			case "SponsorETime":					return sponsorETime;
			
			case "WinningBodyShell":				return winningBodyShell;
			case "WinningBodyShellPattern":			return winningBodyShellPattern;
			case "WinningCarColA":					return winningCarColA;
			case "WinningCarColB":					return winningCarColB;
			
			case "WinningSponsorA":					return winningSponsorA;
			case "WinningSponsorB":					return winningSponsorB;
			case "WinningSponsorC":					return winningSponsorC;
			case "WinningSponsorD":					return winningSponsorD;
			case "WinningSponsorE":					return winningSponsorE;


            // Seasons count from one: with seasonLength 8, progress 0 to 7 is season 1 and
            // progress 8 is season 2.
            case "CurrentSeason":
                return (seasonProgress / seasonLength) + 1;

            case "SeasonProgressWrap":
                return (seasonProgress % seasonLength);
				
			case "TrophiesDisplay":
				return trophiesComplete + "/" + trophiesTotal;
				
			// Returned as 1 or 0 rather than a bool, like AllComplete below.
			case "CanPromoteToNextLeague":
				return (IsPromotionAvailable()) ? 1 : 0;
				
			case "CarColNameA":
				return Locale.Get("[CARCOL" + carColA + "]");
				
			case "CarColNameB":
				return Locale.Get("[CARCOL" + carColB + "]");
				
			// Indexes liveryColours directly, so an out-of-range colour index throws instead of
			// falling back.
			case "CarColAColor":
				return CarColourTable.inst.liveryColours[carColA];
				
			case "CarColBColor":
				return CarColourTable.inst.liveryColours[carColB];
				
			// Reduces the pattern index with PosMod against the rig count of the installed shell,
			// then adds one so the shown number counts from one. installedBodyShell must be a
			// valid index into UpgradeTree bodyshells.
			case "ShellPatternBaseOne":
				return (MyExtensions.PosMod(installedBodyShellPattern, UpgradeTree.inst.bodyshells[installedBodyShell].rigs.Length)) + 1;
				
			case "AllComplete":
				return (trophiesComplete == trophiesTotal) ? 1 : 0;
				
			// Sums trophiesComplete across the five tier contexts on CONT, so every tier returns
			// the same total.
			case "AllTiersTrophiesComplete":
				return (CONT.TierF1.trophiesComplete + CONT.TierF2.trophiesComplete + CONT.TierF3.trophiesComplete + CONT.TierF4.trophiesComplete + CONT.TierF5.trophiesComplete);
        }

        return base.Contextualise(key);
    }

    /// <summary>
    /// Mirrors Contextualise for stored fields: each key converts value with ToInt, ToFloat or
    /// ToString and returns at once. Computed keys such as CurrentSeason have no case here and go
    /// to base.ContextSet, as any unknown key does.
    /// </summary>
    public override void ContextSet(string key, object value)
    {
        switch (key)
        {
			case "TrophiesTotal":					trophiesTotal = value.ToInt();					return;
            case "TrophiesToPromote":				trophiesToPromote = value.ToInt();				return;
			case "MinAccelerationModifier":			minAccelerationModifier = value.ToFloat();		return;
			case "MinTopSpeedModifier":				minTopSpeedModifier = value.ToFloat();			return;
			case "MinCorneringModifier":			minCorneringModifier = value.ToFloat();			return;
			case "MinBrakingModifier":				minBrakingModifier = value.ToFloat();			return;
			case "GpTrophiesTotal":					gpTrophiesTotal = value.ToInt();				return;
			case "MinReliability":					minReliability = value.ToFloat();				return;
			case "ReliabilityDecay":				reliabilityDecay = value.ToFloat();				return;
			case "SponsorTally":					sponsorTally = value.ToInt();					return;
			case "SeasonLength":					seasonLength = value.ToInt();					return;
			case "EraString":						eraString = value.ToString();					return;
			case "StartSeasonProgressMod":			startSeasonProgressMod = value.ToFloat();		return;
			case "EndSeasonProgressMod":			endSeasonProgressMod = value.ToFloat();			return;

			case "TyrePingForce":					tyrePingForce = value.ToFloat();				return;
			case "GPWinsInRow":						gPWinsInRow = value.ToInt();					return;
			case "TrophiesComplete":				trophiesComplete = value.ToInt();				return;
			case "GpTrophiesComplete":  			gpTrophiesComplete = value.ToInt();				return;
			
			case "SeasonProgress":					seasonProgress = value.ToInt();					return;
			case "RivalProgress":					rivalProgress = value.ToFloat();				return;
			
			case "DisplayedProgress":				displayedProgress = value.ToInt();				return;
			case "DisplayedSeason":					displayedSeason = value.ToInt();				return;
			
			case "BonusSpeed":						bonusSpeed = value.ToInt();						return;
			case "BonusAcceleration":				bonusAcceleration = value.ToInt();				return;
			case "BonusBraking":					bonusBraking = value.ToInt();					return;
			case "BonusTyreGrip":					bonusTyreGrip = value.ToInt();					return;
			case "BonusTyreWear":					bonusTyreWear = value.ToInt();					return;
			case "BonusGearChange":					bonusGearChange = value.ToInt();				return;
			case "BonusAerodynamics":				bonusAerodynamics = value.ToInt();				return;
			case "BonusEfficiency":					bonusEfficiency = value.ToInt();				return;
			
			case "BonusInstantPit":					bonusInstantPit = value.ToInt();				return;
			case "BonusRefuel":						bonusRefuel = value.ToInt();					return;
			case "BonusWingRepair":					bonusWingRepair = value.ToInt();				return;
			case "BonusReward":						bonusReward = value.ToInt();					return;
			
			case "MechFailSeq":						mechFailSeq = value.ToString();					return;
			case "RacesSinceCash":					racesSinceCash = value.ToInt();					return;
			case "Reliability":						reliability = value.ToFloat();					return;
			case "EngineReliabilityMod":			engineReliabilityMod = value.ToFloat();			return;
			case "SuspensionReliabilityMod":		suspensionReliabilityMod = value.ToFloat();		return;
			case "GearboxReliabilityMod":			gearboxReliabilityMod = value.ToFloat();		return;
			case "BrakesReliabilityMod":			brakesReliabilityMod = value.ToFloat();			return;
			
			case "InstalledBodyShell":				installedBodyShell = value.ToInt();				return;
			case "InstalledBodyShellPattern":		installedBodyShellPattern = value.ToInt();		return;
			case "CarColA":							carColA = value.ToInt();						return;
			case "CarColB":							carColB = value.ToInt();						return;
			case "SuitColA":						suitColA = value.ToInt();						return;
			case "SuitColB":						suitColB = value.ToInt();						return;
			
			case "SponsorA":						sponsorA = value.ToInt();						return;
			case "SponsorB":						sponsorB = value.ToInt();						return;
			case "SponsorC":						sponsorC = value.ToInt();						return;
			case "SponsorD":						sponsorD = value.ToInt();						return;
			case "SponsorE":						sponsorE = value.ToInt();						return;
			
			case "SponsorATime":					sponsorATime = value.ToFloat();					return;
			case "SponsorBTime":					sponsorBTime = value.ToFloat();					return;
			case "SponsorCTime":					sponsorCTime = value.ToFloat();					return;
			case "SponsorDTime":					sponsorDTime = value.ToFloat();					return;
			case "SponsorETime":					sponsorETime = value.ToFloat();					return;
			
			case "WinningBodyShell":				winningBodyShell = value.ToInt();				return;
			case "WinningBodyShellPattern":			winningBodyShellPattern = value.ToInt();		return;
			case "WinningCarColA":					winningCarColA = value.ToInt();					return;
			case "WinningCarColB":					winningCarColB = value.ToInt();					return;
			
			case "WinningSponsorA":					winningSponsorA = value.ToInt();				return;
			case "WinningSponsorB":					winningSponsorB = value.ToInt();				return;
			case "WinningSponsorC":					winningSponsorC = value.ToInt();				return;
			case "WinningSponsorD":					winningSponsorD = value.ToInt();				return;
			case "WinningSponsorE":					winningSponsorE = value.ToInt();				return;
        }

        base.ContextSet(key, value);
    }

    /// <summary>
    /// Writes each career field under the UID, an underscore and the key name, so an object named
    /// Tier3 writes Tier3_SeasonProgress. A new field needs a line here, one in LoadCareerData and
    /// a case in both switch statements.
    /// </summary>
    public override void SaveCareerData()
    {
        //BE SURE TO UPDATE THESE EVERYWHERE

        string u = UID();
		CareerData.SaveObject(u + "_GPWinsInRow", gPWinsInRow);
        CareerData.SaveObject(u + "_TrophiesComplete", trophiesComplete);
        CareerData.SaveObject(u + "_GpTrophiesComplete", gpTrophiesComplete);

        CareerData.SaveObject(u + "_SeasonProgress", seasonProgress);
        CareerData.SaveObject(u + "_RivalProgress", rivalProgress);

        CareerData.SaveObject(u + "_DisplayedProgress", displayedProgress);
        CareerData.SaveObject(u + "_DisplayedSeason", displayedSeason);

        CareerData.SaveObject(u + "_BonusSpeed", bonusSpeed);
        CareerData.SaveObject(u + "_BonusAcceleration", bonusAcceleration);
        CareerData.SaveObject(u + "_BonusBraking", bonusBraking);
        CareerData.SaveObject(u + "_BonusTyreGrip", bonusTyreGrip);
        CareerData.SaveObject(u + "_BonusTyreWear", bonusTyreWear);
        CareerData.SaveObject(u + "_BonusGearChange", bonusGearChange);
        CareerData.SaveObject(u + "_BonusAerodynamics", bonusAerodynamics);
        CareerData.SaveObject(u + "_BonusEfficiency", bonusEfficiency);

        CareerData.SaveObject(u + "_BonusInstantPit", bonusInstantPit);
        CareerData.SaveObject(u + "_BonusRefuel", bonusRefuel);
        CareerData.SaveObject(u + "_BonusWingRepair", bonusWingRepair);
        CareerData.SaveObject(u + "_BonusReward", bonusReward);

        CareerData.SaveObject(u + "_MechFailSeq", mechFailSeq);
        CareerData.SaveObject(u + "_RacesSinceCash", racesSinceCash);
        CareerData.SaveObject(u + "_Reliability", reliability);
        CareerData.SaveObject(u + "_EngineReliabilityMod", engineReliabilityMod);
        CareerData.SaveObject(u + "_SuspensionReliabilityMod", suspensionReliabilityMod);
        CareerData.SaveObject(u + "_GearboxReliabilityMod", gearboxReliabilityMod);
        CareerData.SaveObject(u + "_BrakesReliabilityMod", brakesReliabilityMod);

        CareerData.SaveObject(u + "_InstalledBodyShell", installedBodyShell);
        CareerData.SaveObject(u + "_InstalledBodyShellPattern", installedBodyShellPattern);
        CareerData.SaveObject(u + "_CarColA", carColA);
        CareerData.SaveObject(u + "_CarColB", carColB);
        CareerData.SaveObject(u + "_SuitColA", suitColA);
        CareerData.SaveObject(u + "_SuitColB", suitColB);

        CareerData.SaveObject(u + "_SponsorA", sponsorA);
        CareerData.SaveObject(u + "_SponsorB", sponsorB);
        CareerData.SaveObject(u + "_SponsorC", sponsorC);
        CareerData.SaveObject(u + "_SponsorD", sponsorD);
        CareerData.SaveObject(u + "_SponsorE", sponsorE);
		
		CareerData.SaveObject(u + "_SponsorATime", sponsorATime);
        CareerData.SaveObject(u + "_SponsorBTime", sponsorBTime);
        CareerData.SaveObject(u + "_SponsorCTime", sponsorCTime);
        CareerData.SaveObject(u + "_SponsorDTime", sponsorDTime);
        CareerData.SaveObject(u + "_SponsorETime", sponsorETime);
		
		CareerData.SaveObject(u + "_WinningBodyShell", winningBodyShell);
        CareerData.SaveObject(u + "_WinningBodyShellPattern", winningBodyShellPattern);
        CareerData.SaveObject(u + "_WinningCarColA", winningCarColA);
        CareerData.SaveObject(u + "_WinningCarColB", winningCarColB);
		
		CareerData.SaveObject(u + "_WinningSponsorA", winningSponsorA);
        CareerData.SaveObject(u + "_WinningSponsorB", winningSponsorB);
        CareerData.SaveObject(u + "_WinningSponsorC", winningSponsorC);
        CareerData.SaveObject(u + "_WinningSponsorD", winningSponsorD);
        CareerData.SaveObject(u + "_WinningSponsorE", winningSponsorE);
        
    }

    /// <summary>
    /// Each key string must match its SaveCareerData counterpart exactly, or the field is read from
    /// a different key than it was written to. Fields are passed by ref so the loader can assign
    /// them in place.
    /// </summary>
    public override void LoadCareerData()
    {
        //BE SURE TO UPDATE THESE EVERYWHERE

        string u = UID();
        CareerData.LoadObjects(u + "_GPWinsInRow", ref gPWinsInRow);
        CareerData.LoadObjects(u + "_TrophiesComplete", ref trophiesComplete);
        CareerData.LoadObjects(u + "_GpTrophiesComplete", ref gpTrophiesComplete);

        CareerData.LoadObjects(u + "_SeasonProgress", ref seasonProgress);
        CareerData.LoadObjects(u + "_RivalProgress", ref rivalProgress);

        CareerData.LoadObjects(u + "_DisplayedProgress", ref displayedProgress);
        CareerData.LoadObjects(u + "_DisplayedSeason", ref displayedSeason);

        CareerData.LoadObjects(u + "_BonusSpeed", ref bonusSpeed);
        CareerData.LoadObjects(u + "_BonusAcceleration", ref bonusAcceleration);
        CareerData.LoadObjects(u + "_BonusBraking", ref bonusBraking);
        CareerData.LoadObjects(u + "_BonusTyreGrip", ref bonusTyreGrip);
        CareerData.LoadObjects(u + "_BonusTyreWear", ref bonusTyreWear);
        CareerData.LoadObjects(u + "_BonusGearChange", ref bonusGearChange);
        CareerData.LoadObjects(u + "_BonusAerodynamics", ref bonusAerodynamics);
        CareerData.LoadObjects(u + "_BonusEfficiency", ref bonusEfficiency);

        CareerData.LoadObjects(u + "_BonusInstantPit", ref bonusInstantPit);
        CareerData.LoadObjects(u + "_BonusRefuel", ref bonusRefuel);
        CareerData.LoadObjects(u + "_BonusWingRepair", ref bonusWingRepair);
        CareerData.LoadObjects(u + "_BonusReward", ref bonusReward);

        CareerData.LoadObjects(u + "_MechFailSeq", ref mechFailSeq);
        CareerData.LoadObjects(u + "_RacesSinceCash", ref racesSinceCash);
        CareerData.LoadObjects(u + "_Reliability", ref reliability);
        CareerData.LoadObjects(u + "_EngineReliabilityMod", ref engineReliabilityMod);
        CareerData.LoadObjects(u + "_SuspensionReliabilityMod", ref suspensionReliabilityMod);
        CareerData.LoadObjects(u + "_GearboxReliabilityMod", ref gearboxReliabilityMod);
        CareerData.LoadObjects(u + "_BrakesReliabilityMod", ref brakesReliabilityMod);

        CareerData.LoadObjects(u + "_InstalledBodyShell", ref installedBodyShell);
        CareerData.LoadObjects(u + "_InstalledBodyShellPattern", ref installedBodyShellPattern);
        CareerData.LoadObjects(u + "_CarColA", ref carColA);
        CareerData.LoadObjects(u + "_CarColB", ref carColB);
        CareerData.LoadObjects(u + "_SuitColA", ref suitColA);
        CareerData.LoadObjects(u + "_SuitColB", ref suitColB);

        CareerData.LoadObjects(u + "_SponsorA", ref sponsorA);
        CareerData.LoadObjects(u + "_SponsorB", ref sponsorB);
        CareerData.LoadObjects(u + "_SponsorC", ref sponsorC);
        CareerData.LoadObjects(u + "_SponsorD", ref sponsorD);
        CareerData.LoadObjects(u + "_SponsorE", ref sponsorE);
		
		CareerData.LoadObjects(u + "_SponsorATime", ref sponsorATime);
        CareerData.LoadObjects(u + "_SponsorBTime", ref sponsorBTime);
        CareerData.LoadObjects(u + "_SponsorCTime", ref sponsorCTime);
        CareerData.LoadObjects(u + "_SponsorDTime", ref sponsorDTime);
        CareerData.LoadObjects(u + "_SponsorETime", ref sponsorETime);
		
		CareerData.LoadObjects(u + "_WinningBodyShell", ref winningBodyShell);
        CareerData.LoadObjects(u + "_WinningBodyShellPattern", ref winningBodyShellPattern);
        CareerData.LoadObjects(u + "_WinningCarColA", ref winningCarColA);
        CareerData.LoadObjects(u + "_WinningCarColB", ref winningCarColB);
		
		CareerData.LoadObjects(u + "_WinningSponsorA", ref winningSponsorA);
        CareerData.LoadObjects(u + "_WinningSponsorB", ref winningSponsorB);
        CareerData.LoadObjects(u + "_WinningSponsorC", ref winningSponsorC);
        CareerData.LoadObjects(u + "_WinningSponsorD", ref winningSponsorD);
        CareerData.LoadObjects(u + "_WinningSponsorE", ref winningSponsorE);
    }

    /// <summary>
    /// These properties repeat the computed keys of Contextualise for direct C# callers. A formula
    /// change must be made in both places.
    /// </summary>
    public int CurrentSeason { get { return (seasonProgress / seasonLength) + 1; } }

    public int SeasonProgressWrap { get { return seasonProgress % seasonLength; } }

    public string TrophiesDisplay { get { return trophiesComplete + "/" + trophiesTotal; } }

    public int CanPromoteToNextLeague { get { return IsPromotionAvailable() ? 1 : 0; } }

    public string CarColNameA { get { return Locale.Get("[CARCOL" + carColA + "]"); } }

    public string CarColNameB { get { return Locale.Get("[CARCOL" + carColB + "]"); } }

    public Color CarColAColor { get { return CarColourTable.inst.liveryColours[carColA]; } }

    public Color CarColBColor { get { return CarColourTable.inst.liveryColours[carColB]; } }

    public int ShellPatternBaseOne
    {
        get { return MyExtensions.PosMod(installedBodyShellPattern, UpgradeTree.inst.bodyshells[installedBodyShell].rigs.Length) + 1; }
    }

    /// <summary>
    /// Returns 1 only when trophiesComplete equals trophiesTotal exactly, so a count above the
    /// total gives 0.
    /// </summary>
    public int AllComplete { get { return (trophiesComplete == trophiesTotal) ? 1 : 0; } }

    /// <summary>
    /// Reading this needs all five CONT tier contexts to be present.
    /// </summary>
    public int AllTiersTrophiesComplete
    {
        get { return CONT.TierF1.trophiesComplete + CONT.TierF2.trophiesComplete + CONT.TierF3.trophiesComplete + CONT.TierF4.trophiesComplete + CONT.TierF5.trophiesComplete; }
    }
}
