/*
 * Exposes a large set of static, typed get/set properties on the partial class TWK, each of which
 * reads and writes the value member of a static field with the same name plus a leading
 * underscore, declared elsewhere in the class. The accessors add no checks, conversion or caching
 * of their own, so a read returns whatever that field's value yields and a write hands the given
 * value straight on. Because every property is static, one copy of each value is shared by all
 * callers. Nothing here imposes an order of calls or keeps related values in step, and the
 * UnityEngine import supplies the Color type used by one property.
 */
using UnityEngine;

public partial class TWK {
	/// <summary>
	/// QR_Diff and QR_Weather are strings passed through as given, null included; these accessors
	/// do not limit them to any set of known values.
	/// </summary>
	public static string QR_Diff {
		get {return _QR_Diff.value;}
		set {_QR_Diff.value = value ;}
	} 
	public static string QR_Weather {
		get {return _QR_Weather.value;}
		set {_QR_Weather.value = value ;}
	} 
	/// <summary>
	/// No range check happens here, so a zero or negative lap count is stored exactly as assigned
	/// and any lower bound must be kept by the assigning code.
	/// </summary>
	public static int QR_Laps {
		get {return _QR_Laps.value;}
		set {_QR_Laps.value = value ;}
	} 
	/// <summary>
	/// FrontWing and RearWing forward to separate fields, so setting one never changes the other
	/// through these accessors; code that treats them as a pair must assign both.
	/// </summary>
	public static int FrontWing {
		get {return _FrontWing.value;}
		set {_FrontWing.value = value ;}
	} 
	public static int RearWing {
		get {return _RearWing.value;}
		set {_RearWing.value = value ;}
	} 
	
    /// <summary>
    /// Accumulating with += is a get followed by a set: with 12.5 stored, TotalRaceImpactDamage +=
    /// 3 reads 12.5 and writes 15.5. Nothing in these accessors resets it, so clearing it is up to
    /// callers.
    /// </summary>
    public static float TotalRaceImpactDamage {
        get { return _TotalRaceImpactDamage.value; }
        set { _TotalRaceImpactDamage.value = value; }
    }


    /// <summary>
    /// EarlyWeather, MidWeather and LateWeather are three independent ints, and the change points
    /// below are not checked to be in order, so a SecondWeatherChange lower than FirstWeatherChange
    /// is stored unchanged.
    /// </summary>
    public static int EarlyWeather {
        get { return _EarlyWeather.value; }
        set { _EarlyWeather.value = value; }
    }

    public static int MidWeather {
        get { return _MidWeather.value; }
        set { _MidWeather.value = value; }
    }

    public static int LateWeather {
        get { return _LateWeather.value; }
        set { _LateWeather.value = value; }
    }

    public static float FirstWeatherChange {
        get { return _FirstWeatherChange.value; }
        set { _FirstWeatherChange.value = value; }
    }

    public static float SecondWeatherChange {
        get { return _SecondWeatherChange.value; }
        set { _SecondWeatherChange.value = value; }
    }

    /// <summary>
    /// These are four numbered properties rather than an array. Code that walks them must name each
    /// one, and a fifth option would need both a new property and a matching underscore field.
    /// </summary>
    public static int RacingLineOpt1 {
        get { return _RacingLineOpt1.value; }
        set { _RacingLineOpt1.value = value; }
    }

    public static int RacingLineOpt2 {
        get { return _RacingLineOpt2.value; }
        set { _RacingLineOpt2.value = value; }
    }

    public static int RacingLineOpt3 {
        get { return _RacingLineOpt3.value; }
        set { _RacingLineOpt3.value = value; }
    }

    public static int RacingLineOpt4 {
        get { return _RacingLineOpt4.value; }
        set { _RacingLineOpt4.value = value; }
    }

    /// <summary>
    /// RaceTyres and PitStrategy are plain text with no parsing on the way in or out, so their
    /// format is whatever the assigning code chose.
    /// </summary>
    public static string RaceTyres {
        get { return _RaceTyres.value; }
        set { _RaceTyres.value = value; }
    }

    public static string PitStrategy {
        get { return _PitStrategy.value; }
        set { _PitStrategy.value = value; }
    }

    public static string LapsHint {
        get { return _LapsHint.value; }
        set { _LapsHint.value = value; }
    }

    /// <summary>
    /// The tab strings here and below are shared static state: a value set by one screen is still
    /// returned to any later reader until something overwrites it.
    /// </summary>
    public static string ResultsTab {
        get { return _ResultsTab.value; }
        set { _ResultsTab.value = value; }
    }



  
	/// <summary>
	/// League and PrevLeague are separate fields, and assigning League does not copy its old value
	/// into PrevLeague. To keep the old value, a caller must write PrevLeague = League before
	/// assigning the new League; in the other order both end up holding the new value.
	/// </summary>
	public static string League {
		get {return _League.value;}
		set {_League.value = value ;}
	} 

	public static string PrevLeague {
		get {return _PrevLeague.value;}
		set {_PrevLeague.value = value ;}
	} 
	/// <summary>
	/// Season++ is a get then a set, so with 3 stored it writes 4; nothing here bounds the result.
	/// </summary>
	public static int Season {
		get {return _Season.value;}
		set {_Season.value = value ;}
	} 
	
	public static string EngineerName {
		get {return _EngineerName.value;}
		set {_EngineerName.value = value ;}
	} 
	
	public static string AchTab {
		get {return _AchTab.value;}
		set {_AchTab.value = value ;}
	} 
	
	public static string PlayerEmotion {
		get {return _PlayerEmotion.value;}
		set {_PlayerEmotion.value = value ;}
	} 

	public static string CompareTab {
		get {return _CompareTab.value;}
		set {_CompareTab.value = value ;}
	} 

	public static string StaffTab {
		get {return _StaffTab.value;}
		set {_StaffTab.value = value ;}
	} 



	public static string TeamName {
		get {return _TeamName.value;}
		set {_TeamName.value = value ;}
	} 
	


	/// <summary>
	/// TeamChampPos is held as a string rather than a number, so comparing or adding to it requires
	/// parsing by the caller.
	/// </summary>
	public static string TeamChampPos {
		get {return _TeamChampPos.value;}
		set {_TeamChampPos.value = value ;}
	} 


	
	/// <summary>
	/// Helmet, CustomHelmet, ProfileHelmet and ProfileHelmetString each forward to their own field;
	/// none of these accessors derives one from another.
	/// </summary>
	public static string Helmet {
		get {return _Helmet.value;}
		set {_Helmet.value = value ;}
	} 
	
	public static string UpgradePage {
		get {return _UpgradePage.value;}
		set {_UpgradePage.value = value ;}
	} 
	
	public static string DebugFace {
		get {return _DebugFace.value;}
		set {_DebugFace.value = value ;}
	} 
	
	public static string BGFlag {
		get {return _BGFlag.value;}
		set {_BGFlag.value = value ;}
	} 

	/// <summary>
	/// Each profile ...Name string here has an int with the matching base name further down, such
	/// as ProfileHair, ProfileFacialHair, ProfileAccessory and ProfileAccessory2. The accessors
	/// keep no link between index and name, so changing one leaves the other as it was.
	/// </summary>
	public static string ProfileHairName {
		get {return _ProfileHairName.value;}
		set {_ProfileHairName.value = value ;}
	} 

	/// <summary>
	/// ProfileHairColour and ProfileHairColourName are likewise independent, so an index of 2 does
	/// not update the name text unless a caller assigns it too.
	/// </summary>
	public static int ProfileHairColour {
		get {return _ProfileHairColour.value;}
		set {_ProfileHairColour.value = value ;}
	} 

	public static string ProfileHairColourName {
		get {return _ProfileHairColourName.value;}
		set {_ProfileHairColourName.value = value ;}
	} 

	public static string ProfileFacialHairName {
		get {return _ProfileFacialHairName.value;}
		set {_ProfileFacialHairName.value = value ;}
	} 

	public static string ProfileAccessoryName {
		get {return _ProfileAccessoryName.value;}
		set {_ProfileAccessoryName.value = value ;}
	} 

	public static string ProfileAccessory2Name {
		get {return _ProfileAccessory2Name.value;}
		set {_ProfileAccessory2Name.value = value ;}
	} 

	public static string ProfileHelmetString {
		get {return _ProfileHelmetString.value;}
		set {_ProfileHelmetString.value = value ;}
	} 


	public static string ActiveTrack {
		get {return _ActiveTrack.value;}
		set {_ActiveTrack.value = value ;}
	} 


	
	/// <summary>
	/// BestDryTyreChoice and WorstDryTyreChoice are not compared here, so both may hold the same
	/// string.
	/// </summary>
	public static string BestDryTyreChoice {
		get {return _BestDryTyreChoice.value;}
		set {_BestDryTyreChoice.value = value ;}
	} 
	
	public static string WorstDryTyreChoice {
		get {return _WorstDryTyreChoice.value;}
		set {_WorstDryTyreChoice.value = value ;}
	} 

	/// <summary>
	/// The modifier is stored unclamped, so a zero, negative or NaN value passes through as given.
	/// </summary>
	public static float DryTrackWearModifier {
		get {return _DryTrackWearModifier.value;}
		set {_DryTrackWearModifier.value = value ;}
	} 

	/// <summary>
	/// The three rain chances are separate floats with no range check in these setters; a value
	/// outside 0 to 1 is stored unchanged.
	/// </summary>
	public static float RainChanceEarly {
		get {return _RainChanceEarly.value;}
		set {_RainChanceEarly.value = value ;}
	} 

	public static float RainChanceMid {
		get {return _RainChanceMid.value;}
		set {_RainChanceMid.value = value ;}
	} 

	public static float RainChanceLate {
		get {return _RainChanceLate.value;}
		set {_RainChanceLate.value = value ;}
	} 
	
	public static int UpgradeCost {
		get {return _UpgradeCost.value;}
		set {_UpgradeCost.value = value ;}
	} 
	
	/// <summary>
	/// Bux is a plain int. With Bux at 500 and UpgradeCost at 350, Bux -= UpgradeCost reads both
	/// and stores 150, and nothing here rejects a result below zero.
	/// </summary>
	public static int Bux {
		get {return _Bux.value;}
		set {_Bux.value = value ;}
	} 

	public static int NextTip {
		get {return _NextTip.value;}
		set {_NextTip.value = value ;}
	} 

	public static int UpgradesBought {
		get {return _UpgradesBought.value;}
		set {_UpgradesBought.value = value ;}
	} 

	/// <summary>
	/// GPEventsInSeason and GPEventsInSeasonComplete are independent counts. Nothing here keeps the
	/// completed count at or below the total, so with both at 10 a further increment stores 11.
	/// </summary>
	public static int GPEventsInSeason {
		get {return _GPEventsInSeason.value;}
		set {_GPEventsInSeason.value = value ;}
	} 

	public static int GPEventsInSeasonComplete {
		get {return _GPEventsInSeasonComplete.value;}
		set {_GPEventsInSeasonComplete.value = value ;}
	} 

	/// <summary>
	/// The per-part Tier ints here and the per-part Level ints further down are separate fields;
	/// these accessors never convert one into the other.
	/// </summary>
	public static int InstalledSuspensionTier {
		get {return _InstalledSuspensionTier.value;}
		set {_InstalledSuspensionTier.value = value ;}
	} 

	public static int InstalledBrakesTier {
		get {return _InstalledBrakesTier.value;}
		set {_InstalledBrakesTier.value = value ;}
	} 

	public static int InstalledEngineTier {
		get {return _InstalledEngineTier.value;}
		set {_InstalledEngineTier.value = value ;}
	} 

	public static int InstalledGearboxTier {
		get {return _InstalledGearboxTier.value;}
		set {_InstalledGearboxTier.value = value ;}
	} 

	/// <summary>
	/// CarLevel and CarUpgradeLevel are not computed from the installed part tiers or levels by
	/// these accessors; each holds only what was last assigned.
	/// </summary>
	public static int CarLevel {
		get {return _CarLevel.value;}
		set {_CarLevel.value = value ;}
	} 
	
	/// <summary>
	/// UpgradePercent is text, so it is not refreshed when the numeric upgrade fields change and
	/// must be reassigned by whatever code formats it.
	/// </summary>
	public static string UpgradePercent {
		get {return _UpgradePercent.value;}
		set {_UpgradePercent.value = value ;}
	} 
	
	/// <summary>
	/// UpgradesInProgress, UpgradeRemaining and UpgradeFinished are unrelated here: decrementing
	/// UpgradeRemaining does not move anything into UpgradeFinished.
	/// </summary>
	public static int UpgradesInProgress {
		get {return _UpgradesInProgress.value;}
		set {_UpgradesInProgress.value = value ;}
	} 
	
	public static int UpgradeRemaining {
		get {return _UpgradeRemaining.value;}
		set {_UpgradeRemaining.value = value ;}
	} 
	
	public static int UpgradeFinished {
		get {return _UpgradeFinished.value;}
		set {_UpgradeFinished.value = value ;}
	} 
	
	/// <summary>
	/// ParTier and its four bound fields are all independent ints. No check keeps each Lower at or
	/// below its Upper, and ParTier is not clamped into either range.
	/// </summary>
	public static int ParTier {
		get {return _ParTier.value;}
		set {_ParTier.value = value ;}
	} 

	public static int ParTierLowUpper {
		get {return _ParTierLowUpper.value;}
		set {_ParTierLowUpper.value = value ;}
	} 
					  
	public static int ParTierLowLower {
		get {return _ParTierLowLower.value;}
		set {_ParTierLowLower.value = value ;}
	} 

	public static int ParTierHighUpper {
		get {return _ParTierHighUpper.value;}
		set {_ParTierHighUpper.value = value ;}
	} 

	public static int ParTierHighLower {
		get {return _ParTierHighLower.value;}
		set {_ParTierHighLower.value = value ;}
	} 

	public static int CarUpgradeLevel {
		get {return _CarUpgradeLevel.value;}
		set {_CarUpgradeLevel.value = value ;}
	} 

	public static int InstalledSuspensionLevel {
		get {return _InstalledSuspensionLevel.value;}
		set {_InstalledSuspensionLevel.value = value ;}
	} 

	public static int InstalledBrakesLevel {
		get {return _InstalledBrakesLevel.value;}
		set {_InstalledBrakesLevel.value = value ;}
	} 

	public static int InstalledEngineLevel {
		get {return _InstalledEngineLevel.value;}
		set {_InstalledEngineLevel.value = value ;}
	} 

	public static int InstalledGearboxLevel {
		get {return _InstalledGearboxLevel.value;}
		set {_InstalledGearboxLevel.value = value ;}
	} 

	public static int Workforce {
		get {return _Workforce.value;}
		set {_Workforce.value = value ;}
	} 
	
	/// <summary>
	/// MinionsAvail, MinionsBusy and MinionsTotal are not tied together: after setting MinionsAvail
	/// to 3 and MinionsBusy to 2, MinionsTotal still returns its previous value unless a caller
	/// assigns 5.
	/// </summary>
	public static int MinionsAvail {
		get {return _MinionsAvail.value;}
		set {_MinionsAvail.value = value ;}
	} 

	public static int MinionsBusy {
		get {return _MinionsBusy.value;}
		set {_MinionsBusy.value = value ;}
	} 
	
	/// <summary>
	/// MinionsAvailBusy is a text field of its own and is not rebuilt when either count changes.
	/// </summary>
	public static string MinionsAvailBusy {
		get {return _MinionsAvailBusy.value;}
		set {_MinionsAvailBusy.value = value ;}
	} 

	public static int MinionsTotal {
		get {return _MinionsTotal.value;}
		set {_MinionsTotal.value = value ;}
	} 
	
	public static int CustomHelmet {
		get {return _CustomHelmet.value;}
		set {_CustomHelmet.value = value ;}
	} 

	public static int GarageCameraPos {
		get {return _GarageCameraPos.value;}
		set {_GarageCameraPos.value = value ;}
	} 

	/// <summary>
	/// The Garage... values are ints rather than bools, so any integer is accepted and stored as
	/// given.
	/// </summary>
	public static int GarageActive {
		get {return _GarageActive.value;}
		set {_GarageActive.value = value ;}
	} 

	public static int GarageStaff {
		get {return _GarageStaff.value;}
		set {_GarageStaff.value = value ;}
	} 

	public static int GarageCars {
		get {return _GarageCars.value;}
		set {_GarageCars.value = value ;}
	} 

	public static int MultiplayerCars {
		get {return _MultiplayerCars.value;}
		set {_MultiplayerCars.value = value ;}
	} 
	

	
	public static int ProfileHair {
		get {return _ProfileHair.value;}
		set {_ProfileHair.value = value ;}
	} 

	public static int ProfileFacialHair {
		get {return _ProfileFacialHair.value;}
		set {_ProfileFacialHair.value = value ;}
	} 

	public static int ProfileAccessory {
		get {return _ProfileAccessory.value;}
		set {_ProfileAccessory.value = value ;}
	} 

	public static int ProfileAccessory2 {
		get {return _ProfileAccessory2.value;}
		set {_ProfileAccessory2.value = value ;}
	} 

	public static int ProfileHelmet {
		get {return _ProfileHelmet.value;}
		set {_ProfileHelmet.value = value ;}
	} 

	/// <summary>
	/// The colour indices are stored without a bounds check, so a value past the end of any list
	/// the reader indexes is accepted here.
	/// </summary>
	public static int ProfileCarColIndexA {
		get {return _ProfileCarColIndexA.value;}
		set {_ProfileCarColIndexA.value = value ;}
	} 

	public static int ProfileCarColIndexB {
		get {return _ProfileCarColIndexB.value;}
		set {_ProfileCarColIndexB.value = value ;}
	} 

	public static int ProfileSkin {
		get {return _ProfileSkin.value;}
		set {_ProfileSkin.value = value ;}
	} 

	/// <summary>
	/// ProfileAttire and ProfileAttireString are separate fields; changing the index leaves the
	/// string untouched.
	/// </summary>
	public static int ProfileAttire {
		get {return _ProfileAttire.value;}
		set {_ProfileAttire.value = value ;}
	} 
	
	public static string ProfileAttireString {
		get {return _ProfileAttireString.value;}
		set {_ProfileAttireString.value = value ;}
	} 
	
	public static int NewBundle {
		get {return _NewBundle.value;}
		set {_NewBundle.value = value ;}
	} 
	
	/// <summary>
	/// BodyTab and CompareStaffTab are ints while the other ...Tab properties are strings, so they
	/// cannot be assigned from one another without conversion.
	/// </summary>
	public static int BodyTab {
		get {return _BodyTab.value;}
		set {_BodyTab.value = value ;}
	} 
	
	public static int CompareStaffTab {
		get {return _CompareStaffTab.value;}
		set {_CompareStaffTab.value = value ;}
	} 
	
	public static int ShadyTarget {
		get {return _ShadyTarget.value;}
		set {_ShadyTarget.value = value ;}
	} 
	
	public static string ShadyOutcome {
		get {return _ShadyOutcome.value;}
		set {_ShadyOutcome.value = value ;}
	} 
	
	/// <summary>
	/// Capacity, starting contents, FuelFraction and the text FuelTankPercentage are four separate
	/// fields, none computed from the others here. With capacity 100 and contents 40, FuelFraction
	/// still returns whatever was last assigned rather than 0.4, until a caller sets it.
	/// </summary>
	public static float FuelTankCapacity {
		get {return _FuelTankCapacity.value;}
		set {_FuelTankCapacity.value = value ;}
	} 

	public static float FuelTankStartingContents {
		get {return _FuelTankStartingContents.value;}
		set {_FuelTankStartingContents.value = value ;}
	} 
	
	public static string FuelTankPercentage {
		get {return _FuelTankPercentage.value;}
		set {_FuelTankPercentage.value = value ;}
	} 

	/// <summary>
	/// Color is a struct, so the getter returns a copy. Setting one channel through the property,
	/// such as LapsHintCol.a, is rejected by the compiler, so a whole Color must be assigned.
	/// LapsHintCol is also independent of the LapsHint text.
	/// </summary>
	public static Color LapsHintCol {
		get {return _LapsHintCol.value;}
		set {_LapsHintCol.value = value ;}
	} 

	public static int ButtonPressed {
		get {return _ButtonPressed.value;}
		set {_ButtonPressed.value = value ;}
	} 
	
	public static float FuelFraction {
		get {return _FuelFraction.value;}
		set {_FuelFraction.value = value ;}
	} 
	
	/// <summary>
	/// Each vehicle stat has separate Min, Max and Actual fields. These setters do not clamp Actual
	/// into the range, so with Min at 100 and Max at 200 an Actual of 250 is stored as 250.
	/// </summary>
	public static float VehicleTopSpeedMin {
		get {return _VehicleTopSpeedMin.value;}
		set {_VehicleTopSpeedMin.value = value ;}
	} 

	public static float VehicleTopSpeedMax {
		get {return _VehicleTopSpeedMax.value;}
		set {_VehicleTopSpeedMax.value = value ;}
	} 

	public static float VehicleTopSpeedActual {
		get {return _VehicleTopSpeedActual.value;}
		set {_VehicleTopSpeedActual.value = value ;}
	} 

	public static float VehicleAccelerationMin {
		get {return _VehicleAccelerationMin.value;}
		set {_VehicleAccelerationMin.value = value ;}
	} 

	public static float VehicleAccelerationMax {
		get {return _VehicleAccelerationMax.value;}
		set {_VehicleAccelerationMax.value = value ;}
	} 

	public static float VehicleAccelerationActual {
		get {return _VehicleAccelerationActual.value;}
		set {_VehicleAccelerationActual.value = value ;}
	} 

	public static float VehicleHandlingMin {
		get {return _VehicleHandlingMin.value;}
		set {_VehicleHandlingMin.value = value ;}
	} 

	public static float VehicleHandlingMax {
		get {return _VehicleHandlingMax.value;}
		set {_VehicleHandlingMax.value = value ;}
	} 

	public static float VehicleHandlingActual {
		get {return _VehicleHandlingActual.value;}
		set {_VehicleHandlingActual.value = value ;}
	} 

	public static float VehicleBrakingMin {
		get {return _VehicleBrakingMin.value;}
		set {_VehicleBrakingMin.value = value ;}
	} 

	public static float VehicleBrakingMax {
		get {return _VehicleBrakingMax.value;}
		set {_VehicleBrakingMax.value = value ;}
	} 

	public static float VehicleBrakingActual {
		get {return _VehicleBrakingActual.value;}
		set {_VehicleBrakingActual.value = value ;}
	} 

	public static float VehicleReliabilityMax {
		get {return _VehicleReliabilityMax.value;}
		set {_VehicleReliabilityMax.value = value ;}
	} 

	public static float VehicleReliabilityActual {
		get {return _VehicleReliabilityActual.value;}
		set {_VehicleReliabilityActual.value = value ;}
	} 

	/// <summary>
	/// The vehicle-wide Worn value is not derived here from the four per-part Worn fields below;
	/// each holds only what was last assigned.
	/// </summary>
	public static float VehicleReliabilityWorn {
		get {return _VehicleReliabilityWorn.value;}
		set {_VehicleReliabilityWorn.value = value ;}
	} 

	public static float VehicleEfficiencyMin {
		get {return _VehicleEfficiencyMin.value;}
		set {_VehicleEfficiencyMin.value = value ;}
	} 

	public static float VehicleEfficiencyMax {
		get {return _VehicleEfficiencyMax.value;}
		set {_VehicleEfficiencyMax.value = value ;}
	} 

	public static float VehicleEfficiencyActual {
		get {return _VehicleEfficiencyActual.value;}
		set {_VehicleEfficiencyActual.value = value ;}
	} 

	public static float VehicleOverallMin {
		get {return _VehicleOverallMin.value;}
		set {_VehicleOverallMin.value = value ;}
	} 

	public static float VehicleOverallMax {
		get {return _VehicleOverallMax.value;}
		set {_VehicleOverallMax.value = value ;}
	} 

	public static float VehicleOverallActual {
		get {return _VehicleOverallActual.value;}
		set {_VehicleOverallActual.value = value ;}
	} 

	public static float FuelRelatedLapSpeedHint {
		get {return _FuelRelatedLapSpeedHint.value;}
		set {_FuelRelatedLapSpeedHint.value = value ;}
	} 

	/// <summary>
	/// CurrentFuelLevel is not compared with FuelTankCapacity, so a level above capacity is
	/// accepted.
	/// </summary>
	public static float CurrentFuelLevel {
		get {return _CurrentFuelLevel.value;}
		set {_CurrentFuelLevel.value = value ;}
	} 


	public static float InRaceContactControversy {
		get {return _InRaceContactControversy.value;}
		set {_InRaceContactControversy.value = value ;}
	} 

	/// <summary>
	/// There are twelve floats here, four parts times Worn, Potential and Full. No ordering among
	/// the three kinds is enforced by these accessors.
	/// </summary>
	public static float EngineReliabilityWorn {
		get {return _EngineReliabilityWorn.value;}
		set {_EngineReliabilityWorn.value = value ;}
	} 

	public static float SuspensionReliabilityWorn {
		get {return _SuspensionReliabilityWorn.value;}
		set {_SuspensionReliabilityWorn.value = value ;}
	} 

	public static float BrakesReliabilityWorn {
		get {return _BrakesReliabilityWorn.value;}
		set {_BrakesReliabilityWorn.value = value ;}
	} 

	public static float GearboxReliabilityWorn {
		get {return _GearboxReliabilityWorn.value;}
		set {_GearboxReliabilityWorn.value = value ;}
	} 

	public static float EngineReliabilityPotential {
		get {return _EngineReliabilityPotential.value;}
		set {_EngineReliabilityPotential.value = value ;}
	} 

	public static float SuspensionReliabilityPotential {
		get {return _SuspensionReliabilityPotential.value;}
		set {_SuspensionReliabilityPotential.value = value ;}
	} 

	public static float BrakesReliabilityPotential {
		get {return _BrakesReliabilityPotential.value;}
		set {_BrakesReliabilityPotential.value = value ;}
	} 

	public static float GearboxReliabilityPotential {
		get {return _GearboxReliabilityPotential.value;}
		set {_GearboxReliabilityPotential.value = value ;}
	} 

	public static float EngineReliabilityFull {
		get {return _EngineReliabilityFull.value;}
		set {_EngineReliabilityFull.value = value ;}
	} 

	public static float SuspensionReliabilityFull {
		get {return _SuspensionReliabilityFull.value;}
		set {_SuspensionReliabilityFull.value = value ;}
	} 

	public static float BrakesReliabilityFull {
		get {return _BrakesReliabilityFull.value;}
		set {_BrakesReliabilityFull.value = value ;}
	} 

	public static float GearboxReliabilityFull {
		get {return _GearboxReliabilityFull.value;}
		set {_GearboxReliabilityFull.value = value ;}
	} 

	public static int SeasonRaces {
		get {return _SeasonRaces.value;}
		set {_SeasonRaces.value = value ;}
	} 

	
	/// <summary>
	/// SeasonProgress and SeasonProgressFrac are not derived from SeasonRaces or the completed
	/// event count here. After 3 of 10 events, a caller must itself store 0.3 in SeasonProgressFrac
	/// and format the text.
	/// </summary>
	public static string SeasonProgress {
		get {return _SeasonProgress.value;}
		set {_SeasonProgress.value = value ;}
	} 

	
	public static float SeasonProgressFrac {
		get {return _SeasonProgressFrac.value;}
		set {_SeasonProgressFrac.value = value ;}
	} 

	/// <summary>
	/// Season and career counters are separate fields: incrementing SeasonWins does not touch
	/// CareerWins, so code recording a result must update each counter it wants changed.
	/// </summary>
	public static int CareerRaces {
		get {return _CareerRaces.value;}
		set {_CareerRaces.value = value ;}
	} 

	public static int SeasonWins {
		get {return _SeasonWins.value;}
		set {_SeasonWins.value = value ;}
	} 

	public static int CareerWins {
		get {return _CareerWins.value;}
		set {_CareerWins.value = value ;}
	} 

	public static int CareerGold {
		get {return _CareerGold.value;}
		set {_CareerGold.value = value ;}
	} 

	public static int CareerSilver {
		get {return _CareerSilver.value;}
		set {_CareerSilver.value = value ;}
	} 

	public static int CareerBronze {
		get {return _CareerBronze.value;}
		set {_CareerBronze.value = value ;}
	} 

	public static int SeasonPodiums {
		get {return _SeasonPodiums.value;}
		set {_SeasonPodiums.value = value ;}
	} 

	public static int CareerPodiums {
		get {return _CareerPodiums.value;}
		set {_CareerPodiums.value = value ;}
	} 

	public static int SeasonWinnings {
		get {return _SeasonWinnings.value;}
		set {_SeasonWinnings.value = value ;}
	} 

	public static int CareerWinnings {
		get {return _CareerWinnings.value;}
		set {_CareerWinnings.value = value ;}
	} 

	/// <summary>
	/// The averages are held as text and are not recomputed here from the placement totals, so they
	/// keep their last assigned value until reassigned.
	/// </summary>
	public static string SeasonAverage {
		get {return _SeasonAverage.value;}
		set {_SeasonAverage.value = value ;}
	} 
	
	public static string CareerAverage {
		get {return _CareerAverage.value;}
		set {_CareerAverage.value = value ;}
	} 

	public static string RecentForm {
		get {return _RecentForm.value;}
		set {_RecentForm.value = value ;}
	} 

	/// <summary>
	/// These are running int sums. In an unchecked context, an addition past int.MaxValue wraps to
	/// a negative number before it reaches this setter, which does not detect it.
	/// </summary>
	public static int SeasonTotalPlacement {
		get {return _SeasonTotalPlacement.value;}
		set {_SeasonTotalPlacement.value = value ;}
	} 

	public static int CareerTotalPlacement {
		get {return _CareerTotalPlacement.value;}
		set {_CareerTotalPlacement.value = value ;}
	} 


	public static int CursorVisible {
		get {return _CursorVisible.value;}
		set {_CursorVisible.value = value ;}
	} 

	public static int PressToContinue {
		get {return _PressToContinue.value;}
		set {_PressToContinue.value = value ;}
	} 

	/// <summary>
	/// Each reward has its own ...Display field, and the accessors do not copy one into the other.
	/// With RaceReward set to 800, RaceRewardDisplay keeps its old value until it is assigned.
	/// </summary>
	public static int RaceReward {
		get {return _RaceReward.value;}
		set {_RaceReward.value = value ;}
	} 
	
	public static int RaceRewardDisplay {
		get {return _RaceRewardDisplay.value;}
		set {_RaceRewardDisplay.value = value ;}
	} 

	public static int SponsorReward {
		get {return _SponsorReward.value;}
		set {_SponsorReward.value = value ;}
	} 
	
	public static int SponsorRewardDisplay {
		get {return _SponsorRewardDisplay.value;}
		set {_SponsorRewardDisplay.value = value ;}
	} 
	
	public static int PodiumBonus {
		get {return _PodiumBonus.value;}
		set {_PodiumBonus.value = value ;}
	} 

	public static int PromotionBonus {
		get {return _PromotionBonus.value;}
		set {_PromotionBonus.value = value ;}
	} 

	public static string RacePlacementOrdinal {
		get {return _RacePlacementOrdinal.value;}
		set {_RacePlacementOrdinal.value = value ;}
	} 
	
    /// <summary>
    /// IncomeTotal and Dividends are their own fields; these accessors do not add the rewards or
    /// bonuses into them.
    /// </summary>
    public static int IncomeTotal {
        get { return _IncomeTotal.value; }
        set { _IncomeTotal.value = value; }
    }

    public static int Dividends {
        get { return _Dividends.value; }
        set { _Dividends.value = value; }
    }


    public static string RaceGoal {
		get {return _RaceGoal.value;}
		set {_RaceGoal.value = value ;}
	} 


	/// <summary>
	/// SponsorID, Option1ID and Option2ID are stored as given; nothing here checks that they differ
	/// from one another.
	/// </summary>
	public static int SponsorID {
		get {return _SponsorID.value;}
		set {_SponsorID.value = value ;}
	} 
	
	public static int Option1ID {
		get {return _Option1ID.value;}
		set {_Option1ID.value = value ;}
	} 
	
	public static int Option2ID {
		get {return _Option2ID.value;}
		set {_Option2ID.value = value ;}
	} 
	
	/// <summary>
	/// These are four fixed slots rather than a list. If a caller shifts values along them, it must
	/// copy from the far end first (History4 = History3, then History3 = History2, and so on); in
	/// the other order a value is overwritten before it is copied.
	/// </summary>
	public static int History1 {
		get {return _History1.value;}
		set {_History1.value = value ;}
	} 
	
	public static int History2 {
		get {return _History2.value;}
		set {_History2.value = value ;}
	} 
	
	public static int History3 {
		get {return _History3.value;}
		set {_History3.value = value ;}
	} 
	
	public static int History4 {
		get {return _History4.value;}
		set {_History4.value = value ;}
	} 
	
	public static int LastPlayerResult {
		get {return _LastPlayerResult.value;}
		set {_LastPlayerResult.value = value ;}
	} 
		
	/// <summary>
	/// The preview fields and the selection fields below are independent, so setting
	/// PreviewBodyShell does not change BodyshellSelection.
	/// </summary>
	public static int PreviewBodyShell {
		get {return _PreviewBodyShell.value;}
		set {_PreviewBodyShell.value = value ;}
	} 

	public static int PreviewBodyShellPattern {
		get {return _PreviewBodyShellPattern.value;}
		set {_PreviewBodyShellPattern.value = value ;}
	} 

	public static int BodyshellSelection {
		get {return _BodyshellSelection.value;}
		set {_BodyshellSelection.value = value ;}
	} 

	public static int PatternSelection {
		get {return _PatternSelection.value;}
		set {_PatternSelection.value = value ;}
	} 


	/// <summary>
	/// RepairAllCost, RepairDeduction and RepairReductionDisplay are unrelated here; none is
	/// computed from another, and a cost above Bux is not checked.
	/// </summary>
	public static int RepairAllCost {
		get {return _RepairAllCost.value;}
		set {_RepairAllCost.value = value ;}
	} 


	public static int RepairDeduction {
		get {return _RepairDeduction.value;}
		set {_RepairDeduction.value = value ;}
	} 

	public static int RepairReductionDisplay {
		get {return _RepairReductionDisplay.value;}
		set {_RepairReductionDisplay.value = value ;}
	} 
	
	public static string InterviewSource {
		get {return _InterviewSource.value;}
		set {_InterviewSource.value = value ;}
	} 

	/// <summary>
	/// NewsSource follows the same get/set forwarding as its neighbours despite its different brace
	/// layout.
	/// </summary>
	public static string NewsSource
	{
		get { return _NewsSource.value; }
		set { _NewsSource.value = value; }
	}

	public static int InterviewNewsButton {
		get {return _InterviewNewsButton.value;}
		set {_InterviewNewsButton.value = value ;}
	} 

	public static string InterviewFallout {
		get {return _InterviewFallout.value;}
		set {_InterviewFallout.value = value ;}
	} 

	/// <summary>
	/// The two rival ints are stored independently, so both may hold the same value.
	/// </summary>
	public static int InterviewFalloutRival1 {
		get {return _InterviewFalloutRival1.value;}
		set {_InterviewFalloutRival1.value = value ;}
	} 

	public static int InterviewFalloutRival2 {
		get {return _InterviewFalloutRival2.value;}
		set {_InterviewFalloutRival2.value = value ;}
	} 

	public static string PhoneCallFallout {
		get {return _PhoneCallFallout.value;}
		set {_PhoneCallFallout.value = value ;}
	} 

	public static string PhoneFalloutCaller {
		get {return _PhoneFalloutCaller.value;}
		set {_PhoneFalloutCaller.value = value ;}
	} 

	public static string RequestFalloutPerk {
		get {return _RequestFalloutPerk.value;}
		set {_RequestFalloutPerk.value = value ;}
	} 

	public static int PhoneButtonSet {
		get {return _PhoneButtonSet.value;}
		set {_PhoneButtonSet.value = value ;}
	} 

	public static int PhoneShowRel {
		get {return _PhoneShowRel.value;}
		set {_PhoneShowRel.value = value ;}
	} 

	/// <summary>
	/// PhoneOpt1 to PhoneOpt4 are four separate strings, so code that fills or clears them must
	/// address each slot by name.
	/// </summary>
	public static string PhoneOpt1 {
		get {return _PhoneOpt1.value;}
		set {_PhoneOpt1.value = value ;}
	} 

	public static string PhoneOpt2 {
		get {return _PhoneOpt2.value;}
		set {_PhoneOpt2.value = value ;}
	} 

	public static string PhoneOpt3 {
		get {return _PhoneOpt3.value;}
		set {_PhoneOpt3.value = value ;}
	} 

	public static string PhoneOpt4 {
		get {return _PhoneOpt4.value;}
		set {_PhoneOpt4.value = value ;}
	} 

	/// <summary>
	/// The property shares its name with its type. Inside TWK, C# resolves the simple name RaceData
	/// to the type or to this property depending on how it is used.
	/// </summary>
	public static RaceData RaceData {
		get {return _RaceData.value;}
		set {_RaceData.value = value ;}
	} 

	/// <summary>
	/// PlayerTeamData and AngriestRival are two fields of the same type. Assigning one to the other
	/// stores whatever the getter returns, so whether they then share one object depends on whether
	/// TeamData is a class or a struct.
	/// </summary>
	public static TeamData PlayerTeamData {
		get {return _PlayerTeamData.value;}
		set {_PlayerTeamData.value = value ;}
	} 
	
	public static TeamData AngriestRival {
		get {return _AngriestRival.value;}
		set {_AngriestRival.value = value ;}
	} 

	/// <summary>
	/// The offer duration and value are independent ints with no range check in these setters.
	/// </summary>
	public static int ContractOfferDuration {
		get {return _ContractOfferDuration.value;}
		set {_ContractOfferDuration.value = value ;}
	} 

	public static int ContractOfferValue {
		get {return _ContractOfferValue.value;}
		set {_ContractOfferValue.value = value ;}
	} 

	/// <summary>
	/// SponsorGoalsComplete and GoalsComplete are separate counts; incrementing one leaves the
	/// other unchanged.
	/// </summary>
	public static int SponsorGoalsComplete {
		get {return _SponsorGoalsComplete.value;}
		set {_SponsorGoalsComplete.value = value ;}
	} 

	public static int GoalsComplete {
		get {return _GoalsComplete.value;}
		set {_GoalsComplete.value = value ;}
	} 

	public static int LeagueLadderFooter {
		get {return _LeagueLadderFooter.value;}
		set {_LeagueLadderFooter.value = value ;}
	} 

	public static int SponsorDetails {
		get {return _SponsorDetails.value;}
		set {_SponsorDetails.value = value ;}
	} 

	public static string SponsorTargetComponent {
		get {return _SponsorTargetComponent.value;}
		set {_SponsorTargetComponent.value = value ;}
	} 

	/// <summary>
	/// These are three fixed string slots rather than a collection, so each position must be
	/// assigned and read by its own name.
	/// </summary>
	public static string RacePosition1 {
		get {return _RacePosition1.value;}
		set {_RacePosition1.value = value ;}
	} 

	public static string RacePosition2 {
		get {return _RacePosition2.value;}
		set {_RacePosition2.value = value ;}
	} 

	public static string RacePosition3 {
		get {return _RacePosition3.value;}
		set {_RacePosition3.value = value ;}
	} 
}
