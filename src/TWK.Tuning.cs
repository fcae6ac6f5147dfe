/*
 * Exposes a large set of shared tuning, race, menu, multiplayer and progress values as static
 * properties of TWK, so any script can read or change them through one name. Each property is a
 * thin pass-through. Its getter returns the value member of a matching underscore-prefixed object,
 * and its setter assigns to that same member, with no validation, clamping, caching or change
 * notification in between. Because the properties are static, every caller goes through the same
 * single member for a given name, so a write from one script is what the next reader of that
 * property reaches. Values are plain float, int or string, and int serves both for counts and for
 * on/off or menu-state codes.
 */
using System.Linq;

//TEAM WORK KARTING
//THIS SCRIPT CONTAINS ALL VARIABLES OR "SHARED DATA" SCRIPTS FOR ACCESS FOR VARIOUS TEAM MEMBERS
public partial class TWK {

    //AI VARIABLES
    public static float OverlapBehindLimit {
        // Every property in this class has this shape. The getter reads the value member of the
        // object named with a leading underscore, and the setter on the next line writes that same
        // member, so the stored value lives in that object, not in the property.
        get { return _OverlapBehindLimit.value; }
        // Nothing here checks the incoming float. A negative, zero or NaN value is handed straight
        // to the backing member, so any limit must be enforced by the code that sets or reads it.
        set { _OverlapBehindLimit.value = value; }
    }
    public static float OverlapIgnoreLimit {
        // Stored independently of OverlapBehindLimit above. Neither accessor compares one against
        // the other, so any expected ordering between the two limits is kept only by whoever
        // assigns them.
        get { return _OverlapIgnoreLimit.value; }
        set { _OverlapIgnoreLimit.value = value; }
    }
    public static float AvoidanceWidth {
        // AvoidanceWidth, CollisionWidth and BlockWidth are three separate floats with no shared
        // state. Changing one leaves the other two exactly as they were.
        get { return _AvoidanceWidth.value; }
        set { _AvoidanceWidth.value = value; }
    }
    public static float CollisionWidth {
        get { return _CollisionWidth.value; }
        set { _CollisionWidth.value = value; }
    }
    public static float BlockWidth {
        get { return _BlockWidth.value; }
        set { _BlockWidth.value = value; }
    }
    public static float BlockingMaxSeparation {
        // BlockingMaxSeparation and BlockingMinSeparation below form a pair that is stored
        // separately. No ordering is checked here, so code that treats them as a range relies on
        // callers keeping the minimum no greater than the maximum.
        get { return _BlockingMaxSeparation.value; }
        set { _BlockingMaxSeparation.value = value; }
    }
    public static float BlockingMinSeparation {
        // Written without reference to BlockingMaxSeparation. Setting the minimum to, say, 10
        // while the maximum is 5 is accepted as-is.
        get { return _BlockingMinSeparation.value; }
        set { _BlockingMinSeparation.value = value; }
    }
    public static float BlockingRelSpeedThreshold {
        get { return _BlockingRelSpeedThreshold.value; }
        set { _BlockingRelSpeedThreshold.value = value; }
    }
    public static float BlockingSpeedOffset {
        get { return _BlockingSpeedOffset.value; }
        set { _BlockingSpeedOffset.value = value; }
    }
    public static float BlockingThreatScale {
        get { return _BlockingThreatScale.value; }
        set { _BlockingThreatScale.value = value; }
    }
    public static float BaseBlockingDuration {
        // BaseBlockingDuration, RelationshipBlockingMod and BlockingResetTime are plain floats.
        // Any combining of them, such as scaling a base duration by a modifier, is not done in
        // this class.
        get { return _BaseBlockingDuration.value; }
        set { _BaseBlockingDuration.value = value; }
    }
    public static float RelationshipBlockingMod {
        get { return _RelationshipBlockingMod.value; }
        set { _RelationshipBlockingMod.value = value; }
    }
    public static float BlockingResetTime {
        get { return _BlockingResetTime.value; }
        set { _BlockingResetTime.value = value; }
    }

    //SIMULATION VARIABLES
    public static int ShowIndicators {
        // Held as int rather than bool, so values other than 0 and 1 are accepted and stored
        // unchanged.
        get { return _ShowIndicators.value; }
        set { _ShowIndicators.value = value; }
    }

    //PARTNERSHIP VARIABLES
    public static string AeroSummary {
        // String properties return whatever reference is stored. Nothing here substitutes an empty
        // string for null, so readers that build text from AeroSummary or PitStrategyDesc must
        // cope with either.
        get { return _AeroSummary.value; }
        set { _AeroSummary.value = value; }
    }
    public static string PitStrategyDesc {
        get { return _PitStrategyDesc.value; }
        set { _PitStrategyDesc.value = value; }
    }

    //MEDIA DAY VARIABLES
    public static int ChallengeEventOver {
        // ChallengeEventOver and AllowPreRacingDrive are int flags with no link between them.
        // Setting one never changes the other.
        get { return _ChallengeEventOver.value; }
        set { _ChallengeEventOver.value = value; }
    }
    public static int AllowPreRacingDrive {
        get { return _AllowPreRacingDrive.value; }
        set { _AllowPreRacingDrive.value = value; }
    }
    public static int TTReward1 {
        // TTReward1 to TTReward3 are three separate ints, one per slot. There is no array behind
        // them here, so adding a fourth slot means adding another property and backing object.
        get { return _TTReward1.value; }
        set { _TTReward1.value = value; }
    }
    public static int TTReward2 {
        get { return _TTReward2.value; }
        set { _TTReward2.value = value; }
    }
    public static int TTReward3 {
        get { return _TTReward3.value; }
        set { _TTReward3.value = value; }
    }
    public static string TTTime1 {
        // The trial times are kept as text, not as a number. Any ordering or comparison of TTTime1
        // against TTTime2 depends on how that text is formatted and read elsewhere.
        get { return _TTTime1.value; }
        set { _TTTime1.value = value; }
    }
    public static string TTTime2 {
        get { return _TTTime2.value; }
        set { _TTTime2.value = value; }
    }


    //QUICK RACE VARIABLES
    public static float StaffBrowseCostMod {
        // A float multiplier slot. No default or lower bound is applied here, so a value of 0 is
        // stored as given.
        get { return _StaffBrowseCostMod.value; }
        set { _StaffBrowseCostMod.value = value; }
    }

    //INBOX VARIABLES
    public static string PitMessImage {
        // PitMessImage, NewsTitleString and NewsString are independent strings. Writing a new
        // title does not clear or replace the body text, so each one keeps its last assigned value
        // until it is written again.
        get { return _PitMessImage.value; }
        set { _PitMessImage.value = value; }
    }
    public static string NewsTitleString {
        get { return _NewsTitleString.value; }
        set { _NewsTitleString.value = value; }
    }
    public static string NewsString {
        get { return _NewsString.value; }
        set { _NewsString.value = value; }
    }
    public static int PlayerHelmetMax {
        // An int limit stored without a check. A negative number is accepted just like any other
        // value.
        get { return _PlayerHelmetMax.value; }
        set { _PlayerHelmetMax.value = value; }
    }
    public static int ShowGoalsIcon {
        get { return _ShowGoalsIcon.value; }
        set { _ShowGoalsIcon.value = value; }
    }
    public static string OtherLeague {
        // A free-form string with no allowed-values check at this level.
        get { return _OtherLeague.value; }
        set { _OtherLeague.value = value; }
    }
    
    //WORK OFFERS
    public static float EngineerUltChargeMin {
        // Each staff role has a Min and Max float pair stored independently. Neither setter looks
        // at its partner, so a range drawn between them is only valid while callers keep Min at or
        // below Max.
        get { return _EngineerUltChargeMin.value; }
        set { _EngineerUltChargeMin.value = value; }
    }
    public static float EngineerUltChargeMax {
        get { return _EngineerUltChargeMax.value; }
        set { _EngineerUltChargeMax.value = value; }
    }
    public static float CommercialUltChargeMin {
        // Same independent Min and Max arrangement as the engineer pair, for the commercial role.
        get { return _CommercialUltChargeMin.value; }
        set { _CommercialUltChargeMin.value = value; }
    }
    public static float CommercialUltChargeMax {
        get { return _CommercialUltChargeMax.value; }
        set { _CommercialUltChargeMax.value = value; }
    }
    public static float PitCrewUltChargeMin {
        // Same independent Min and Max arrangement as the engineer pair, for the pit crew role.
        get { return _PitCrewUltChargeMin.value; }
        set { _PitCrewUltChargeMin.value = value; }
    }
    public static float PitCrewUltChargeMax {
        get { return _PitCrewUltChargeMax.value; }
        set { _PitCrewUltChargeMax.value = value; }
    }

    public static int InstantPit {
        // An int used as a switch value. The setter accepts any integer.
        get { return _InstantPit.value; }
        set { _InstantPit.value = value; }
    }
    
    //REPLAYS
    public static float LapEstimateConsumptionFactor {
        // A float factor stored with no clamping. If readers multiply by it, a value of 1 leaves
        // the product unchanged and 0 zeroes it.
        get { return _LapEstimateConsumptionFactor.value; }
        set { _LapEstimateConsumptionFactor.value = value; }
    }

    //RACE DAMAGE
    public static float LowRaceDamage {
        // Each damage level pairs a float threshold with an int bonus or penalty. LowRaceDamage,
        // HighRaceDamage and ExtremeRaceDamage are not ordered or checked against one another
        // here, so keeping low below high below extreme is up to whoever sets them.
        get { return _LowRaceDamage.value; }
        set { _LowRaceDamage.value = value; }
    }
    public static int LowRaceDamageBonus {
        // The int amount tied to LowRaceDamage. It is stored separately from the threshold and can
        // change without it.
        get { return _LowRaceDamageBonus.value; }
        set { _LowRaceDamageBonus.value = value; }
    }
    public static float HighRaceDamage {
        get { return _HighRaceDamage.value; }
        set { _HighRaceDamage.value = value; }
    }
    public static int HighRaceDamagePenalty {
        // The int amount tied to HighRaceDamage. It is stored separately, in the same way as the
        // low-damage bonus.
        get { return _HighRaceDamagePenalty.value; }
        set { _HighRaceDamagePenalty.value = value; }
    }
    public static float ExtremeRaceDamage {
        get { return _ExtremeRaceDamage.value; }
        set { _ExtremeRaceDamage.value = value; }
    }
    public static int ExtremeRaceDamagePenalty {
        // The int amount tied to ExtremeRaceDamage. It is stored separately, in the same way as
        // the other levels.
        get { return _ExtremeRaceDamagePenalty.value; }
        set { _ExtremeRaceDamagePenalty.value = value; }
    }
    public static float CommercialQuitRel {
        // A float, even though it sits next to int relationship amounts. Fractional values survive
        // being stored here.
        get { return _CommercialQuitRel.value; }
        set { _CommercialQuitRel.value = value; }
    }

    //BUSINESS PLAN
    public static int GoalSuccess3RelChange {
        // Four int relationship changes, one for each goal-success count from 3 down to 0. They
        // are separate properties, so a caller that picks one by count must map the count to the
        // right name itself.
        get { return _GoalSuccess3RelChange.value; }
        set { _GoalSuccess3RelChange.value = value; }
    }
    public static int GoalSuccess2RelChange {
        get { return _GoalSuccess2RelChange.value; }
        set { _GoalSuccess2RelChange.value = value; }
    }
    public static int GoalSuccess1RelChange {
        get { return _GoalSuccess1RelChange.value; }
        set { _GoalSuccess1RelChange.value = value; }
    }
    public static int GoalSuccess0RelChange {
        get { return _GoalSuccess0RelChange.value; }
        set { _GoalSuccess0RelChange.value = value; }
    }
    public static int Cost {
        // Cost and Award are single shared static slots. Any screen that writes them overwrites
        // the value every other reader sees, so a caller that needs both an old and a new figure
        // must keep its own copy.
        get { return _Cost.value; }
        set { _Cost.value = value; }
    }
    public static int Award {
        get { return _Award.value; }
        set { _Award.value = value; }
    }
    public static string NewsExpression {
        // A string slot with no format check. Any text, including an empty string, is stored as
        // given.
        get { return _NewsExpression.value; }
        set { _NewsExpression.value = value; }
    }

    //STAFF ACCEPT
    public static int StaffDeduction {
        // An int amount stored unchanged. Whether it is applied as a positive or negative change
        // is decided by its readers.
        get { return _StaffDeduction.value; }
        set { _StaffDeduction.value = value; }
    }

    //PIT STOP
    public static int PreRacePit {
        get { return _PreRacePit.value; }
        set { _PreRacePit.value = value; }
    }

    //TIME TRIAL
    public static int Retries {
        // Retries and StartRetries are held apart. Nothing here copies StartRetries into Retries,
        // so resetting the count for a new attempt needs an explicit assignment.
        get { return _Retries.value; }
        set { _Retries.value = value; }
    }
    public static int StartRetries {
        get { return _StartRetries.value; }
        set { _StartRetries.value = value; }
    }

    //PAUSE MENU
    //1 if rewinding is active
    public static int RewindActive {
        // RewindActive, PauseActive and FastForwardActive are independent ints. Nothing in this
        // class stops more than one of them being non-zero at the same time.
        get { return _RewindActive.value; }
        set { _RewindActive.value = value; }
    }
    public static int PauseActive {
        get { return _PauseActive.value; }
        set { _PauseActive.value = value; }
    }
    //1 if fast forwarding is active
    public static int FastForwardActive {
        // Written and read separately from RewindActive and PauseActive, with no mutual exclusion
        // enforced here.
        get { return _FastForwardActive.value; }
        set { _FastForwardActive.value = value; }
    }
    //both get and set
    public static int ControllerHintsMode {
        get { return _ControllerHintsMode.value; }
        set { _ControllerHintsMode.value = value; }
    }

    //PHYSICS VARIABLES
    public static float MaxProgression {
        // MaxProgression and MinProgression below are an unvalidated float pair. The accessors do
        // not compare them, so the minimum can end up above the maximum if callers allow it.
        get { return _MaxProgression.value; }
        set { _MaxProgression.value = value; }
    }
    public static float MinProgression {
        get { return _MinProgression.value; }
        set { _MinProgression.value = value; }
    }
    public static float EventTime {
        // EventTime and CheckpointAdd are floats. Any adding of CheckpointAdd onto a running time
        // happens outside these accessors, which only store and return values.
        get { return _EventTime.value; }
        set { _EventTime.value = value; }
    }
    public static float CheckpointAdd {
        get { return _CheckpointAdd.value; }
        set { _CheckpointAdd.value = value; }
    }
    public static int JaimeCrutches {
        get { return _JaimeCrutches.value; }
        set { _JaimeCrutches.value = value; }
    }

    //GLOBE ICONS
    public static int GlobeHighlighted {
        // The globe values are ints with no range check. Any index or code that does not match a
        // real icon is still stored.
        get { return _GlobeHighlighted.value; }
        set { _GlobeHighlighted.value = value; }
    }
    public static int GlobeLocationEvents {
        get { return _GlobeLocationEvents.value; }
        set { _GlobeLocationEvents.value = value; }
    }
    public static int ShowCareerElements {
        get { return _ShowCareerElements.value; }
        set { _ShowCareerElements.value = value; }
    }
    public static int GlobeShowTag {
        get { return _GlobeShowTag.value; }
        set { _GlobeShowTag.value = value; }
    }

    //DEBUG
    public static int UseSkipRaceDebug {
        // A debug switch held as an int. Any non-zero meaning is decided by its readers, not here.
        get { return _UseSkipRaceDebug.value; }
        set { _UseSkipRaceDebug.value = value; }
    }

    //IMPACT
    public static float ImpactRelChangeScale {
        // A float scale with no bounds. A value of 0 or a negative value is stored as given.
        get { return _ImpactRelChangeScale.value; }
        set { _ImpactRelChangeScale.value = value; }
    }

    //STAFF DEMANDS
    public static int StaffDemandsMin {
        // StaffDemandsMin and StaffDemandsMax are an int pair stored separately. No check keeps
        // Min at or below Max.
        get { return _StaffDemandsMin.value; }
        set { _StaffDemandsMin.value = value; }
    }
    public static int StaffDemandsMax {
        get { return _StaffDemandsMax.value; }
        set { _StaffDemandsMax.value = value; }
    }

    //UPGRADE MODIFIERS
    public static float UpgradeModSpeed {
        // Each upgrade area has its own float modifier. The eight values are not normalised or
        // summed here, so changing one leaves the rest untouched.
        get { return _UpgradeModSpeed.value; }
        set { _UpgradeModSpeed.value = value; }
    }
    public static float UpgradeModAerodynamics {
        get { return _UpgradeModAerodynamics.value; }
        set { _UpgradeModAerodynamics.value = value; }
    }
    public static float UpgradeModAccel {
        get { return _UpgradeModAccel.value; }
        set { _UpgradeModAccel.value = value; }
    }
    public static float UpgradeModTyreGrip {
        get { return _UpgradeModTyreGrip.value; }
        set { _UpgradeModTyreGrip.value = value; }
    }
    public static float UpgradeModEfficiency {
        get { return _UpgradeModEfficiency.value; }
        set { _UpgradeModEfficiency.value = value; }
    }
    public static float UpgradeModBraking {
        get { return _UpgradeModBraking.value; }
        set { _UpgradeModBraking.value = value; }
    }
    public static float UpgradeModGearChange {
        get { return _UpgradeModGearChange.value; }
        set { _UpgradeModGearChange.value = value; }
    }
    public static float UpgradeModTyreWear {
        get { return _UpgradeModTyreWear.value; }
        set { _UpgradeModTyreWear.value = value; }
    }

    //WEATHER VARIABLES
    public static float CurrentRainRate {
        // CurrentRainRate is not capped against MaxRainRate by these accessors. A current rate
        // above the maximum is accepted.
        get { return _CurrentRainRate.value; }
        set { _CurrentRainRate.value = value; }
    }
    public static float MaxRainRate {
        get { return _MaxRainRate.value; }
        set { _MaxRainRate.value = value; }
    }

    //STREAM VARIABLES
    public static int UsedBoost {
        // The values in this group are raw ints and one float, written during play and read by
        // whatever consumes them. The accessors add no history, so only the latest written value
        // is available.
        get { return _UsedBoost.value; }
        set { _UsedBoost.value = value; }
    }
    public static int RaceWet {
        get { return _RaceWet.value; }
        set { _RaceWet.value = value; }
    }
    public static int OvertakeLap {
        get { return _OvertakeLap.value; }
        set { _OvertakeLap.value = value; }
    }
    public static float CountsAsCrash {
        // Declared as float, so fractional values assigned here are kept rather than truncated.
        get { return _CountsAsCrash.value; }
        set { _CountsAsCrash.value = value; }
    }
    public static int RacePaused {
        // RacePaused is separate from PauseActive in the pause menu group. Writing one does not
        // update the other.
        get { return _RacePaused.value; }
        set { _RacePaused.value = value; }
    }
    public static int RewindBackingUp {
        get { return _RewindBackingUp.value; }
        set { _RewindBackingUp.value = value; }
    }
    public static int HintsActive {
        get { return _HintsActive.value; }
        set { _HintsActive.value = value; }
    }

    //WEAR
    public static float StartingEngineWear {
        // Four starting-wear floats, one per component, each stored separately with no range
        // check.
        get { return _StartingEngineWear.value; }
        set { _StartingEngineWear.value = value; }
    }
    public static float StartingGearboxWear {
        get { return _StartingGearboxWear.value; }
        set { _StartingGearboxWear.value = value; }
    }
    public static float StartingSuspensionWear {
        get { return _StartingSuspensionWear.value; }
        set { _StartingSuspensionWear.value = value; }
    }
    public static float StartingBrakesWear {
        get { return _StartingBrakesWear.value; }
        set { _StartingBrakesWear.value = value; }
    }

    //SCENES AND MODES
    public static string ActiveSceneName {
        // Holds whatever scene name string was last assigned. It is not read back from the
        // engine's scene state here, so it can differ from the scene actually loaded if nobody
        // updates it.
        get { return _ActiveSceneName.value; }
        set { _ActiveSceneName.value = value; }
    }
    public static int GameMode {
        // An int mode code stored without checking it against any list of known codes.
        get { return _GameMode.value; }
        set { _GameMode.value = value; }
    }
    /*
     * 0 -> Quick Race
     * 2 -> Season
     * 4 -> Multiplayer Season
     * 5 -> Time Trial
     * 8 -> Championship
     * 9 -> Multiplayer
     */
    public static int TrackInfo {
        // An int code stored without a check, so any integer is accepted.
        get { return _TrackInfo.value; }
        set { _TrackInfo.value = value; }
    }
    /* 
     * 1 -> nothing
     * 2 -> pause selected (disables quick race)
     * 3 -> restart track selected
     * 4 -> retire selected
     * 5 -> in pits (disables quick race)
     * 6 -> restart in race
     * 7 -> tab from multiplayer lobby
     */

    //PAUSE SETTINGS
    public static int PauseSettings {
        // An int index stored without range checking. An index outside the listed pages is still
        // stored.
        get { return _PauseSettings.value; }
        set { _PauseSettings.value = value; }
    }
    /*
     * 0 -> Settings Info
     * 1 -> General
     * 2 -> Terms of Service
     * 3 -> Privacy Policy
     * 4 -> Controls
     * 5 -> Credits
     */
    public static int PauseRetire {
        // PauseRetire and PauseRestart are separate ints. Setting one does not reset the other.
        get { return _PauseRetire.value; }
        set { _PauseRetire.value = value; }
    }
    public static int PauseRestart {
        get { return _PauseRestart.value; }
        set { _PauseRestart.value = value; }
    }

    //SETTINGS MENUS
    public static int SettingsInfo_General {
        // Each settings page has its own int slot. The five SettingsInfo_ values are independent,
        // so showing one page does not clear the others.
        get { return _SettingsInfo_General.value; }
        set { _SettingsInfo_General.value = value; }
    }
    public static int SettingsInfo_Terms {
        get { return _SettingsInfo_Terms.value; }
        set { _SettingsInfo_Terms.value = value; }
    }
    public static int SettingsInfo_Privacy {
        get { return _SettingsInfo_Privacy.value; }
        set { _SettingsInfo_Privacy.value = value; }
    }
    public static int SettingsInfo_Controls {
        get { return _SettingsInfo_Controls.value; }
        set { _SettingsInfo_Controls.value = value; }
    }
    public static int SettingsInfo_Credits {
        get { return _SettingsInfo_Credits.value; }
        set { _SettingsInfo_Credits.value = value; }
    }
    public static int SettingsReflections {
        // SettingsReflections and SettingsWindowed are stored as ints, and applying them to
        // rendering or the window is not done here.
        get { return _SettingsReflections.value; }
        set { _SettingsReflections.value = value; }
    }
    public static int SettingsWindowed {
        get { return _SettingsWindowed.value; }
        set { _SettingsWindowed.value = value; }
    }
    public static int SettingsTab {
        // A plain int tab index with no bounds check.
        get { return _SettingsTab.value; }
        set { _SettingsTab.value = value; }
    }

    // 3 is the INFO PAGE ALIAS // 1 is the Partnership Selection
    public static int InfoPage {
        get { return _InfoPage.value; }
        set { _InfoPage.value = value; }
    }
    public static int ManualPage {
        // Stored separately from InfoPage, with no link between the two.
        get { return _ManualPage.value; }
        set { _ManualPage.value = value; }
    }

    //HEADER BUTTON OVERHAUL
    public static int ShowHeaderButtons {
        // The header overhaul values are ints that drive on-screen state. They carry no
        // validation, so an unexpected number is stored and passed to any reader.
        get { return _ShowHeaderButtons.value; }
        set { _ShowHeaderButtons.value = value; }
    }
    public static int RunningOnMobile {
        // RunningOnMobile and ForceRunningOnMobile are two separate ints. Neither accessor
        // combines them, so choosing which one wins is left to their readers.
        get { return _RunningOnMobile.value; }
        set { _RunningOnMobile.value = value; }
    }
    public static int ForceRunningOnMobile {
        get { return _ForceRunningOnMobile.value; }
        set { _ForceRunningOnMobile.value = value; }
    }
    public static int FinanceScreenTrophies {
        get { return _FinanceScreenTrophies.value; }
        set { _FinanceScreenTrophies.value = value; }
    }
    public static int TrophiesToPerk {
        // An int count stored on its own. It is not derived from FinanceScreenTrophies or kept in
        // step with it here.
        get { return _TrophiesToPerk.value; }
        set { _TrophiesToPerk.value = value; }
    }
    public static int PostRaceUpgradeTab {
        // The upgrade, staff and perk tab values below are separate int indices, each changed only
        // by its own setter.
        get { return _PostRaceUpgradeTab.value; }
        set { _PostRaceUpgradeTab.value = value; }
    }
    public static int PostRaceStaffTab {
        get { return _PostRaceStaffTab.value; }
        set { _PostRaceStaffTab.value = value; }
    }
    public static int UpgradeTab {
        get { return _UpgradeTab.value; }
        set { _UpgradeTab.value = value; }
    }
    public static int ShowUpgradeTabs {
        get { return _ShowUpgradeTabs.value; }
        set { _ShowUpgradeTabs.value = value; }
    }
    public static int StaffPerkTab {
        get { return _StaffPerkTab.value; }
        set { _StaffPerkTab.value = value; }
    }
    public static int StaffPerkSelection {
        get { return _StaffPerkSelection.value; }
        set { _StaffPerkSelection.value = value; }
    }
    public static int PitAutodrive {
        // An int switch with no range check.
        get { return _PitAutodrive.value; }
        set { _PitAutodrive.value = value; }
    }

    //The Header vars
    //0 = nothing
    //1 = back button selected
    //2 = tiers button selected
    public static int HeaderBack {
        // Each header button has its own int slot. Because they are independent, more than one can
        // hold a non-zero value at once unless callers clear the others.
        get { return _HeaderBack.value; }
        set { _HeaderBack.value = value; }
    }
    public static int HeaderTiers {
        get { return _HeaderTiers.value; }
        set { _HeaderTiers.value = value; }
    }
    public static int HeaderTrophies {
        get { return _HeaderTrophies.value; }
        set { _HeaderTrophies.value = value; }
    }
    public static int HeaderTrophiesAlt {
        // The Alt properties are separate from their base versions. Setting HeaderTrophies, for
        // example, leaves HeaderTrophiesAlt unchanged.
        get { return _HeaderTrophiesAlt.value; }
        set { _HeaderTrophiesAlt.value = value; }
    }
    public static int HeaderBux {
        get { return _HeaderBux.value; }
        set { _HeaderBux.value = value; }
    }
    public static int HeaderUpgrade {
        get { return _HeaderUpgrade.value; }
        set { _HeaderUpgrade.value = value; }
    }
    public static int HeaderUpgradeAlt {
        get { return _HeaderUpgradeAlt.value; }
        set { _HeaderUpgradeAlt.value = value; }
    }
    public static int HeaderMPLeaderboard {
        get { return _HeaderMPLeaderboard.value; }
        set { _HeaderMPLeaderboard.value = value; }
    }
    public static int HeaderMPLeaderboardAlt {
        get { return _HeaderMPLeaderboardAlt.value; }
        set { _HeaderMPLeaderboardAlt.value = value; }
    }
    public static int HeaderOptions {
        get { return _HeaderOptions.value; }
        set { _HeaderOptions.value = value; }
    }
    public static int HeaderOptionsAlt {
        get { return _HeaderOptionsAlt.value; }
        set { _HeaderOptionsAlt.value = value; }
    }

    // MULTIPLAYER VARIABLE
    public static int MPInitialsP1 {
        // Four int slots, one per player from P1 to P4. Each is stored separately, with no shared
        // array.
        get { return _MPInitialsP1.value; }
        set { _MPInitialsP1.value = value; }
    }
    public static int MPInitialsP2 {
        get { return _MPInitialsP2.value; }
        set { _MPInitialsP2.value = value; }
    }
    public static int MPInitialsP3 {
        get { return _MPInitialsP3.value; }
        set { _MPInitialsP3.value = value; }
    }
    public static int MPInitialsP4 {
        get { return _MPInitialsP4.value; }
        set { _MPInitialsP4.value = value; }
    }
    public static int MPMode {
        // The multiplayer rule settings below are independent ints, each stored without a range
        // check.
        get { return _MPMode.value; }
        set { _MPMode.value = value; }
    }
    public static int MPOpponents {
        get { return _MPOpponents.value; }
        set { _MPOpponents.value = value; }
    }
    public static int MPPitting {
        get { return _MPPitting.value; }
        set { _MPPitting.value = value; }
    }
    public static int MPWeather {
        get { return _MPWeather.value; }
        set { _MPWeather.value = value; }
    }
    public static int MPReverse {
        get { return _MPReverse.value; }
        set { _MPReverse.value = value; }
    }
    public static int MPPersistentDamage {
        get { return _MPPersistentDamage.value; }
        set { _MPPersistentDamage.value = value; }
    }
    public static int MPPhysics {
        get { return _MPPhysics.value; }
        set { _MPPhysics.value = value; }
    }
    public static int MPEditDamage {
        // The MPEdit values are separate from MPPersistentDamage and MPPhysics. Writing an edit
        // value does not change the live setting.
        get { return _MPEditDamage.value; }
        set { _MPEditDamage.value = value; }
    }
    public static int MPEditPersistentDamage {
        get { return _MPEditPersistentDamage.value; }
        set { _MPEditPersistentDamage.value = value; }
    }
    public static int MPEditPhysics {
        get { return _MPEditPhysics.value; }
        set { _MPEditPhysics.value = value; }
    }
    public static int MPTrackType {
        get { return _MPTrackType.value; }
        set { _MPTrackType.value = value; }
    }
    public static int MPLaps {
        // MPLaps and MPRaceCount are ints with no lower bound here, so 0 or a negative number is
        // accepted.
        get { return _MPLaps.value; }
        set { _MPLaps.value = value; }
    }
    public static int MPRaceCount {
        get { return _MPRaceCount.value; }
        set { _MPRaceCount.value = value; }
    }
    public static int MPShowStandings {
        get { return _MPShowStandings.value; }
        set { _MPShowStandings.value = value; }
    }
    public static int MPShowSettings {
        get { return _MPShowSettings.value; }
        set { _MPShowSettings.value = value; }
    }
    public static int MPShowEvents {
        get { return _MPShowEvents.value; }
        set { _MPShowEvents.value = value; }
    }
    public static string MPOpponentString {
        // Each of these strings has a display, edit and confirm variant. All three are stored
        // separately, so confirming an edit means copying the text across explicitly.
        get { return _MPOpponentString.value; }
        set { _MPOpponentString.value = value; }
    }
    public static string MPOpponentEditString {
        get { return _MPOpponentEditString.value; }
        set { _MPOpponentEditString.value = value; }
    }
    public static string MPOpponentConfirmString {
        get { return _MPOpponentConfirmString.value; }
        set { _MPOpponentConfirmString.value = value; }
    }
    public static string MPRaceCountString {
        // The race count strings are held apart from the int MPRaceCount. Nothing here keeps the
        // text and the number in step.
        get { return _MPRaceCountString.value; }
        set { _MPRaceCountString.value = value; }
    }
    public static string MPRaceCountEditString {
        get { return _MPRaceCountEditString.value; }
        set { _MPRaceCountEditString.value = value; }
    }
    public static string MPRaceCountConfirmString {
        get { return _MPRaceCountConfirmString.value; }
        set { _MPRaceCountConfirmString.value = value; }
    }
    public static int MPRandomSelected {
        // MPRandomSelected, MPConcludeChamp and MPShowContinue are independent int switches.
        get { return _MPRandomSelected.value; }
        set { _MPRandomSelected.value = value; }
    }
    public static int MPConcludeChamp {
        get { return _MPConcludeChamp.value; }
        set { _MPConcludeChamp.value = value; }
    }
    public static int MPShowContinue {
        get { return _MPShowContinue.value; }
        set { _MPShowContinue.value = value; }
    }
    public static string WinnerTrophy {
        // A string slot that is overwritten whole on each assignment.
        get { return _WinnerTrophy.value; }
        set { _WinnerTrophy.value = value; }
    }

    //NEW VARIABLES, MOSTLY RACE DATA AND SETTINGS DATA
    public static int NoSponsorReward {
        // The values in this group are ints and strings, each stored as given with no defaults
        // applied in these accessors.
        get { return _NoSponsorReward.value; }
        set { _NoSponsorReward.value = value; }
    }
    public static int TrophyTable {
        get { return _TrophyTable.value; }
        set { _TrophyTable.value = value; }
    }
    public static int NewSeasonCard {
        get { return _NewSeasonCard.value; }
        set { _NewSeasonCard.value = value; }
    }
    public static string HOFLocation {
        // HOFLocation is text and HOFShelf is an int. They are stored separately, with no check
        // that the two refer to the same place.
        get { return _HOFLocation.value; }
        set { _HOFLocation.value = value; }
    }
    public static int HOFShelf {
        get { return _HOFShelf.value; }
        set { _HOFShelf.value = value; }
    }
    public static int PersonalBestTable {
        get { return _PersonalBestTable.value; }
        set { _PersonalBestTable.value = value; }
    }
    public static int SponsorDecalsList {
        get { return _SponsorDecalsList.value; }
        set { _SponsorDecalsList.value = value; }
    }
    public static int CanRemoveFuel {
        // An int switch. Any non-zero meaning is decided by its readers.
        get { return _CanRemoveFuel.value; }
        set { _CanRemoveFuel.value = value; }
    }
    public static int P1KeyboardInput {
        get { return _P1KeyboardInput.value; }
        set { _P1KeyboardInput.value = value; }
    }
    public static int ControllerConfigType {
        get { return _ControllerConfigType.value; }
        set { _ControllerConfigType.value = value; }
    }
    public static int IndicatedPlayer {
        // An int index with no bounds check against a player count.
        get { return _IndicatedPlayer.value; }
        set { _IndicatedPlayer.value = value; }
    }
    public static int InMultiplayerMode {
        // Stored separately from MPMode and GameMode, with nothing here keeping them consistent.
        get { return _InMultiplayerMode.value; }
        set { _InMultiplayerMode.value = value; }
    }
    public static int IsRepeatSeason {
        get { return _IsRepeatSeason.value; }
        set { _IsRepeatSeason.value = value; }
    }
    public static int Controls {
        get { return _Controls.value; }
        set { _Controls.value = value; }
    }
    public static int EACarHint {
        // The hint values are independent ints, one per hint.
        get { return _EACarHint.value; }
        set { _EACarHint.value = value; }
    }
    public static int NoEngineerHint {
        get { return _NoEngineerHint.value; }
        set { _NoEngineerHint.value = value; }
    }
    public static int NoCommercialHint {
        get { return _NoCommercialHint.value; }
        set { _NoCommercialHint.value = value; }
    }
    public static int NoPitCrewHint {
        get { return _NoPitCrewHint.value; }
        set { _NoPitCrewHint.value = value; }
    }
    public static int MPBetaLocked {
        get { return _MPBetaLocked.value; }
        set { _MPBetaLocked.value = value; }
    }
    public static int RandomSeed {
        // An int seed stored without processing. Any code that reseeds from it gets back exactly
        // the number last written.
        get { return _RandomSeed.value; }
        set { _RandomSeed.value = value; }
    }
    public static string FalloutBuffer {
        // A string buffer that is replaced whole on each write. Nothing here appends to it.
        get { return _FalloutBuffer.value; }
        set { _FalloutBuffer.value = value; }
    }

    public static int NextPrank {
        // An int value with no range check.
        get { return _NextPrank.value; }
        set { _NextPrank.value = value; }
    }
    public static int WonF1 {
        get { return _WonF1.value; }
        set { _WonF1.value = value; }
    }
    public static string LastTrophyAwarded {
        // A string that is overwritten by each new assignment, so only the most recent value is
        // kept.
        get { return _LastTrophyAwarded.value; }
        set { _LastTrophyAwarded.value = value; }
    }
    public static int GPSWon {
        // GPSWon is an int count and MilesDriven a float. Neither setter adds to the old value, so
        // incrementing them means reading, adding and writing back.
        get { return _GPSWon.value; }
        set { _GPSWon.value = value; }
    }
    public static float MilesDriven {
        get { return _MilesDriven.value; }
        set { _MilesDriven.value = value; }
    }
    public static int ComponentFailChance {
        // ComponentFailChance is an int and ComponentToFail a string. They are stored separately,
        // so one can change without the other.
        get { return _ComponentFailChance.value; }
        set { _ComponentFailChance.value = value; }
    }
    public static string ComponentToFail {
        get { return _ComponentToFail.value; }
        set { _ComponentToFail.value = value; }
    }
    public static int HasCustomisedCar {
        get { return _HasCustomisedCar.value; }
        set { _HasCustomisedCar.value = value; }
    }
    public static int EngineerQuit {
        // One int per staff role. Each is independent of the others.
        get { return _EngineerQuit.value; }
        set { _EngineerQuit.value = value; }
    }
    public static int CommercialQuit {
        get { return _CommercialQuit.value; }
        set { _CommercialQuit.value = value; }
    }
    public static int PitcrewQuit {
        get { return _PitcrewQuit.value; }
        set { _PitcrewQuit.value = value; }
    }
    public static int UnlockedPerkSlots {
        // An int count stored without a bound.
        get { return _UnlockedPerkSlots.value; }
        set { _UnlockedPerkSlots.value = value; }
    }
    public static int CheckForPromotion {
        get { return _CheckForPromotion.value; }
        set { _CheckForPromotion.value = value; }
    }
    public static int UEngineReliability {
        // Four int reliability values, one per component, each stored separately.
        get { return _UEngineReliability.value; }
        set { _UEngineReliability.value = value; }
    }
    public static int UBrakesReliability {
        get { return _UBrakesReliability.value; }
        set { _UBrakesReliability.value = value; }
    }
    public static int USuspensionReliability {
        get { return _USuspensionReliability.value; }
        set { _USuspensionReliability.value = value; }
    }
    public static int UGearboxReliability {
        get { return _UGearboxReliability.value; }
        set { _UGearboxReliability.value = value; }
    }
    public static int PredictiveCamera {
        // The camera choices have an unsuffixed property plus MP2, MP3 and MP4 variants. They are
        // four separate values, so changing one leaves the others unchanged.
        get { return _PredictiveCamera.value; }
        set { _PredictiveCamera.value = value; }
    }
    public static int PredictiveCameraMP2 {
        get { return _PredictiveCameraMP2.value; }
        set { _PredictiveCameraMP2.value = value; }
    }
    public static int PredictiveCameraMP3 {
        get { return _PredictiveCameraMP3.value; }
        set { _PredictiveCameraMP3.value = value; }
    }
    public static int PredictiveCameraMP4 {
        get { return _PredictiveCameraMP4.value; }
        set { _PredictiveCameraMP4.value = value; }
    }
    public static int ChosenCamera {
        // ChosenCamera and its MP variants are held apart from the PredictiveCamera values above.
        // Writing one group does not update the other.
        get { return _ChosenCamera.value; }
        set { _ChosenCamera.value = value; }
    }
    public static int ChosenCameraMP2 {
        get { return _ChosenCameraMP2.value; }
        set { _ChosenCameraMP2.value = value; }
    }
    public static int ChosenCameraMP3 {
        get { return _ChosenCameraMP3.value; }
        set { _ChosenCameraMP3.value = value; }
    }
    public static int ChosenCameraMP4 {
        get { return _ChosenCameraMP4.value; }
        set { _ChosenCameraMP4.value = value; }
    }
    public static float RepairedWear {
        // A float stored without clamping. A negative value is accepted as given.
        get { return _RepairedWear.value; }
        set { _RepairedWear.value = value; }
    }
    public static string QR_Tier {
        // A string slot. The tier is held as text, not as an index.
        get { return _QR_Tier.value; }
        set { _QR_Tier.value = value; }
    }
}
