#pragma warning disable IDE1006

using System.Collections.Generic;

public partial class TWK {
    /// <summary>
    /// Table of Tweak objects keyed by string. C# runs one part's static initializers in textual
    /// order, so this table exists before any Predefine call below runs. If code reached from those
    /// calls reads it, moving this line beneath them would give that code null. The table is
    /// created without a comparer, so keys match ordinally and case-sensitively: "Bux" and "bux"
    /// are different keys. The field is public, static and not readonly, so assigning it swaps the
    /// whole table for every reader at once.
    /// </summary>
    public static Dictionary<string, Tweak> registry = new Dictionary<string, Tweak>();

    /// <summary>
    /// The SaveType.None block starts here and runs through MPBetaLocked. The key is the string
    /// argument, not the field name. Renaming _EngineerQuitChance leaves the key
    /// "EngineerQuitChance" unchanged, while editing the string changes the key Predefine receives
    /// even though every reference to the field still compiles.
    /// </summary>
    public static IntTweak _EngineerQuitChance = Tweaks.Predefine<IntTweak>("EngineerQuitChance", Tweak.SaveType.None);
    public static IntTweak _CommercialQuitChance = Tweaks.Predefine<IntTweak>("CommercialQuitChance", Tweak.SaveType.None);
    public static IntTweak _PitCrewQuitChance = Tweaks.Predefine<IntTweak>("PitCrewQuitChance", Tweak.SaveType.None);

    /// <summary>
    /// The generic argument decides the field type, so this multiplier holds a float while the two
    /// entries after it hold ints. Changing the type means changing both the declared field type
    /// and the Predefine argument, because Predefine&lt;T&gt; returns T and is assigned with no
    /// cast.
    /// </summary>
    public static FloatTweak _CameraShakeMod = Tweaks.Predefine<FloatTweak>("CameraShakeMod", Tweak.SaveType.None);
    public static IntTweak _EndRivalRaceEarly = Tweaks.Predefine<IntTweak>("EndRivalRaceEarly", Tweak.SaveType.None);
    public static IntTweak _OneShotGPs = Tweaks.Predefine<IntTweak>("OneShotGPs", Tweak.SaveType.None);

    /// <summary>
    /// These result entries are StringTweak, so whatever they hold is text. Any comparison or
    /// arithmetic on a time kept here needs parsing first, unlike the numeric IntTweak and
    /// FloatTweak fields.
    /// </summary>
    public static StringTweak _ResultPersonalBest = Tweaks.Predefine<StringTweak>("ResultPersonalBest", Tweak.SaveType.None);
    public static StringTweak _ResultWinningMargin = Tweaks.Predefine<StringTweak>("ResultWinningMargin", Tweak.SaveType.None);
    public static StringTweak _ResultTotalTime = Tweaks.Predefine<StringTweak>("ResultTotalTime", Tweak.SaveType.None);
    public static StringTweak _ResultCheckpointsCompleted = Tweaks.Predefine<StringTweak>("ResultCheckpointsCompleted", Tweak.SaveType.None);
    public static StringTweak _ResultTargetTime = Tweaks.Predefine<StringTweak>("ResultTargetTime", Tweak.SaveType.None);

    /// <summary>
    /// "NewPersonalBest" is a separate key from "ResultPersonalBest" above, and it has a different
    /// value type: IntTweak here, StringTweak there. The two are not tied together by these
    /// declarations.
    /// </summary>
    public static IntTweak _NewPersonalBest = Tweaks.Predefine<IntTweak>("NewPersonalBest", Tweak.SaveType.None);
    public static IntTweak _ResultPersonalBestAward = Tweaks.Predefine<IntTweak>("ResultPersonalBestAward", Tweak.SaveType.None);

    /// <summary>
    /// Five independent float weights. Nothing in these declarations sets their range or makes them
    /// sum to any total, so each can be tuned alone.
    /// </summary>
    public static FloatTweak _Score_PerPoint = Tweaks.Predefine<FloatTweak>("Score_PerPoint", Tweak.SaveType.None);
    public static FloatTweak _Score_ByImpact = Tweaks.Predefine<FloatTweak>("Score_ByImpact", Tweak.SaveType.None);
    public static FloatTweak _Score_OffTrack = Tweaks.Predefine<FloatTweak>("Score_OffTrack", Tweak.SaveType.None);
    public static FloatTweak _Score_WasteFuel = Tweaks.Predefine<FloatTweak>("Score_WasteFuel", Tweak.SaveType.None);
    public static FloatTweak _Score_RacingLine = Tweaks.Predefine<FloatTweak>("Score_RacingLine", Tweak.SaveType.None);

    public static IntTweak _CarryOverCarCols = Tweaks.Predefine<IntTweak>("CarryOverCarCols", Tweak.SaveType.None);

    /// <summary>
    /// This mouse scale carries SaveType.None, while MouseSensitivity and EnableMouseSteer near the
    /// end carry SaveType.Global. The three mouse-related keys therefore fall into different save
    /// categories.
    /// </summary>
    public static FloatTweak _MouseSteerScale = Tweaks.Predefine<FloatTweak>("MouseSteerScale", Tweak.SaveType.None);
    public static IntTweak _AchievementPercentage = Tweaks.Predefine<IntTweak>("AchievementPercentage", Tweak.SaveType.None);

    /// <summary>
    /// Key bindings are held as StringTweak text, one key per action, next to the DefaultKeybinds
    /// string. Keys keep their underscores, so a lookup of "BindSteerLeft" would not match
    /// "Bind_Steer_Left" in an ordinal, case-sensitive table.
    /// </summary>
    public static StringTweak _DefaultKeybinds = Tweaks.Predefine<StringTweak>("DefaultKeybinds", Tweak.SaveType.None);
    public static StringTweak _Bind_Accelerate = Tweaks.Predefine<StringTweak>("Bind_Accelerate", Tweak.SaveType.None);
    public static StringTweak _Bind_Brake = Tweaks.Predefine<StringTweak>("Bind_Brake", Tweak.SaveType.None);
    public static StringTweak _Bind_Steer_Left = Tweaks.Predefine<StringTweak>("Bind_Steer_Left", Tweak.SaveType.None);
    public static StringTweak _Bind_Steer_Right = Tweaks.Predefine<StringTweak>("Bind_Steer_Right", Tweak.SaveType.None);
    public static StringTweak _Bind_Boost = Tweaks.Predefine<StringTweak>("Bind_Boost", Tweak.SaveType.None);
    public static StringTweak _Bind_Less_Fuel = Tweaks.Predefine<StringTweak>("Bind_Less_Fuel", Tweak.SaveType.None);
    public static StringTweak _Bind_More_Fuel = Tweaks.Predefine<StringTweak>("Bind_More_Fuel", Tweak.SaveType.None);
    public static StringTweak _Bind_Respawn = Tweaks.Predefine<StringTweak>("Bind_Respawn", Tweak.SaveType.None);
    public static StringTweak _Bind_LeavePit = Tweaks.Predefine<StringTweak>("Bind_LeavePit", Tweak.SaveType.None);
    public static StringTweak _Bind_Rewind = Tweaks.Predefine<StringTweak>("Bind_Rewind", Tweak.SaveType.None);
    public static StringTweak _Bind_RewindBack = Tweaks.Predefine<StringTweak>("Bind_RewindBack", Tweak.SaveType.None);
    public static StringTweak _Bind_RewindForward = Tweaks.Predefine<StringTweak>("Bind_RewindForward", Tweak.SaveType.None);
    public static StringTweak _Bind_LineToggle = Tweaks.Predefine<StringTweak>("Bind_LineToggle", Tweak.SaveType.None);
    public static StringTweak _Bind_RightStickX_Plus = Tweaks.Predefine<StringTweak>("Bind_RightStickX_Plus", Tweak.SaveType.None);
    public static StringTweak _Bind_RightStickX_Minus = Tweaks.Predefine<StringTweak>("Bind_RightStickX_Minus", Tweak.SaveType.None);
    public static StringTweak _Bind_RightStickY_Minus = Tweaks.Predefine<StringTweak>("Bind_RightStickY_Minus", Tweak.SaveType.None);
    public static StringTweak _Bind_ToggleTimes = Tweaks.Predefine<StringTweak>("Bind_ToggleTimes", Tweak.SaveType.None);
    public static StringTweak _Bind_CameraForward = Tweaks.Predefine<StringTweak>("Bind_CameraForward", Tweak.SaveType.None);
    public static StringTweak _Bind_CameraBack = Tweaks.Predefine<StringTweak>("Bind_CameraBack", Tweak.SaveType.None);
    public static StringTweak _Bind_DriverNames = Tweaks.Predefine<StringTweak>("Bind_DriverNames", Tweak.SaveType.None);
    /// <summary>
    /// "ControllerType" is a separate key from the per-player "P1ControllerType" to
    /// "P4ControllerType" entries in the Global block. It also has a different save category (None
    /// here, Global there).
    /// </summary>
    public static IntTweak _ControllerType = Tweaks.Predefine<IntTweak>("ControllerType", Tweak.SaveType.None);

    /// <summary>
    /// The role trio Engineer, Commercial and PitCrew recurs across many groups in this file: quit
    /// chances, perk flags, ult-charge bounds, staff levels, RacesWithout...Perk counters and hint
    /// flags. Adding or renaming a role touches each of those groups separately.
    /// </summary>
    public static IntTweak _EngineerPerksActive = Tweaks.Predefine<IntTweak>("EngineerPerksActive", Tweak.SaveType.None);
    public static IntTweak _CommercialPerksActive = Tweaks.Predefine<IntTweak>("CommercialPerksActive", Tweak.SaveType.None);
    public static IntTweak _PitCrewPerksActive = Tweaks.Predefine<IntTweak>("PitCrewPerksActive", Tweak.SaveType.None);

    /// <summary>
    /// Four separate fields stand in for perk counts zero to three, instead of one indexed value. A
    /// count has no index into them here. For example, picking the value for two perks means naming
    /// _TwoPerkHappinessBoost directly.
    /// </summary>
    public static FloatTweak _NoPerkHappinessBoost = Tweaks.Predefine<FloatTweak>("NoPerkHappinessBoost", Tweak.SaveType.None);
    public static FloatTweak _OnePerkHappinessBoost = Tweaks.Predefine<FloatTweak>("OnePerkHappinessBoost", Tweak.SaveType.None);
    public static FloatTweak _TwoPerkHappinessBoost = Tweaks.Predefine<FloatTweak>("TwoPerkHappinessBoost", Tweak.SaveType.None);
    public static FloatTweak _ThreePerkHappinessBoost = Tweaks.Predefine<FloatTweak>("ThreePerkHappinessBoost", Tweak.SaveType.None);

    /// <summary>
    /// Up and down are stored as two independent floats. Nothing here makes one the negative of the
    /// other, and the same holds for the accept/reject and picked/not-picked pairs that follow.
    /// </summary>
    public static FloatTweak _DilemmaUp = Tweaks.Predefine<FloatTweak>("DilemmaUp", Tweak.SaveType.None);
    public static FloatTweak _DilemmaDown = Tweaks.Predefine<FloatTweak>("DilemmaDown", Tweak.SaveType.None);

    /// <summary>
    /// Accept and reject boosts are separate keys. Changing one leaves the other at whatever
    /// Predefine gave it.
    /// </summary>
    public static FloatTweak _RepairAcceptBoost = Tweaks.Predefine<FloatTweak>("RepairAcceptBoost", Tweak.SaveType.None);
    public static FloatTweak _RepairRejectBoost = Tweaks.Predefine<FloatTweak>("RepairRejectBoost", Tweak.SaveType.None);

    public static FloatTweak _StaffRequestAcceptBoost = Tweaks.Predefine<FloatTweak>("StaffRequestAcceptBoost", Tweak.SaveType.None);
    public static FloatTweak _StaffRequestRejectBoost = Tweaks.Predefine<FloatTweak>("StaffRequestRejectBoost", Tweak.SaveType.None);

    /// <summary>
    /// The relationship modifiers for picked and not-picked perks are two independent floats, not
    /// one value with a sign.
    /// </summary>
    public static FloatTweak _PickedPerkRelMod = Tweaks.Predefine<FloatTweak>("PickedPerkRelMod", Tweak.SaveType.None);
    public static FloatTweak _NotPickedPerkRelMod = Tweaks.Predefine<FloatTweak>("NotPickedPerkRelMod", Tweak.SaveType.None);

    public static IntTweak _IsRestart = Tweaks.Predefine<IntTweak>("IsRestart", Tweak.SaveType.None);

    /// <summary>
    /// First and last name are separate StringTweak keys, so an edit to one never touches the other
    /// through these fields.
    /// </summary>
    public static StringTweak _EditFirstName = Tweaks.Predefine<StringTweak>("EditFirstName", Tweak.SaveType.None);
    public static StringTweak _EditLastName = Tweaks.Predefine<StringTweak>("EditLastName", Tweak.SaveType.None);

    public static IntTweak _TrophyRoomZoom = Tweaks.Predefine<IntTweak>("TrophyRoomZoom", Tweak.SaveType.None);

    /// <summary>
    /// These None-category ints sit side by side but are unrelated keys. Field order matters only
    /// for the order in which their Predefine calls run during type initialization.
    /// </summary>
    public static IntTweak _FtueHintsEnabled = Tweaks.Predefine<IntTweak>("FtueHintsEnabled", Tweak.SaveType.None);
    public static IntTweak _PitBoardDisplayDuration = Tweaks.Predefine<IntTweak>("PitBoardDisplayDuration", Tweak.SaveType.None);
    public static IntTweak _FtueWantsMouse = Tweaks.Predefine<IntTweak>("FtueWantsMouse", Tweak.SaveType.None);
    public static IntTweak _ForceFailure = Tweaks.Predefine<IntTweak>("ForceFailure", Tweak.SaveType.None);
    public static IntTweak _SwapLeader = Tweaks.Predefine<IntTweak>("SwapLeader", Tweak.SaveType.None);

    /// <summary>
    /// DefaultPerks is one string key. The slotted defaults below are five more, declared from T5
    /// down to T1, so their Predefine calls run in that descending order.
    /// </summary>
    public static StringTweak _DefaultPerks = Tweaks.Predefine<StringTweak>("DefaultPerks", Tweak.SaveType.None);

    public static StringTweak _DefaultSlottedPerksT5 = Tweaks.Predefine<StringTweak>("DefaultSlottedPerksT5", Tweak.SaveType.None);
    public static StringTweak _DefaultSlottedPerksT4 = Tweaks.Predefine<StringTweak>("DefaultSlottedPerksT4", Tweak.SaveType.None);
    public static StringTweak _DefaultSlottedPerksT3 = Tweaks.Predefine<StringTweak>("DefaultSlottedPerksT3", Tweak.SaveType.None);
    public static StringTweak _DefaultSlottedPerksT2 = Tweaks.Predefine<StringTweak>("DefaultSlottedPerksT2", Tweak.SaveType.None);
    public static StringTweak _DefaultSlottedPerksT1 = Tweaks.Predefine<StringTweak>("DefaultSlottedPerksT1", Tweak.SaveType.None);

    /// <summary>
    /// The news title and body are separate string keys, one pair among several title/body or
    /// title/text pairs in this file.
    /// </summary>
    public static StringTweak _RaceEventNewsTitle = Tweaks.Predefine<StringTweak>("RaceEventNewsTitle", Tweak.SaveType.None);
    public static StringTweak _RaceEventNewsBody = Tweaks.Predefine<StringTweak>("RaceEventNewsBody", Tweak.SaveType.None);

    public static IntTweak _QuitRace = Tweaks.Predefine<IntTweak>("QuitRace", Tweak.SaveType.None);

    /// <summary>
    /// Progression-related ints. Each is its own key, and none is derived from another in these
    /// declarations.
    /// </summary>
    public static IntTweak _ProduceProgressionTimes = Tweaks.Predefine<IntTweak>("ProduceProgressionTimes", Tweak.SaveType.None);
    public static IntTweak _PretendPlayerAhead = Tweaks.Predefine<IntTweak>("PretendPlayerAhead", Tweak.SaveType.None);

    public static IntTweak _ForceFullProgress = Tweaks.Predefine<IntTweak>("ForceFullProgress", Tweak.SaveType.None);
    public static IntTweak _UnlockAllGPS = Tweaks.Predefine<IntTweak>("UnlockAllGPS", Tweak.SaveType.None);

    /// <summary>
    /// ForceFirstStop and ForceStopInterval are independent ints. Any relation between a first stop
    /// and the interval after it is not expressed here.
    /// </summary>
    public static IntTweak _ForceFirstStop = Tweaks.Predefine<IntTweak>("ForceFirstStop", Tweak.SaveType.None);
    public static IntTweak _ForceStopInterval = Tweaks.Predefine<IntTweak>("ForceStopInterval", Tweak.SaveType.None);
    public static IntTweak _ForceSunny = Tweaks.Predefine<IntTweak>("ForceSunny", Tweak.SaveType.None);

    /// <summary>
    /// A text entry among ints. Its value type is fixed by StringTweak regardless of what
    /// neighbouring keys hold.
    /// </summary>
    public static StringTweak _NewSeasonMessage = Tweaks.Predefine<StringTweak>("NewSeasonMessage", Tweak.SaveType.None);

    public static IntTweak _InterviewAnswer = Tweaks.Predefine<IntTweak>("InterviewAnswer", Tweak.SaveType.None);

    public static IntTweak _EventWon = Tweaks.Predefine<IntTweak>("EventWon", Tweak.SaveType.None);

    /// <summary>
    /// A separate key from "StaffPerkSelection" and "StaffPerkTab" later in this block, although
    /// all three sit in the None category.
    /// </summary>
    public static IntTweak _SelectedPerkSlot = Tweaks.Predefine<IntTweak>("SelectedPerkSlot", Tweak.SaveType.None);

    public static IntTweak _CallOutcome = Tweaks.Predefine<IntTweak>("CallOutcome", Tweak.SaveType.None);

    public static IntTweak _BlockInput = Tweaks.Predefine<IntTweak>("BlockInput", Tweak.SaveType.None);
    public static IntTweak _DisableKeyboardMap = Tweaks.Predefine<IntTweak>("DisableKeyboardMap", Tweak.SaveType.None);

    /// <summary>
    /// Int-valued entry. No boolean tweak type is used anywhere in this file, so any on/off setting
    /// here is also stored as an IntTweak.
    /// </summary>
    public static IntTweak _TutorialCamChosen = Tweaks.Predefine<IntTweak>("TutorialCamChosen", Tweak.SaveType.None);

    public static IntTweak _DefaultChamp = Tweaks.Predefine<IntTweak>("DefaultChamp", Tweak.SaveType.None);

    /// <summary>
    /// Float-valued, so fractional intervals can be stored. The champ-related ints around it hold
    /// whole numbers only.
    /// </summary>
    public static FloatTweak _ChampVideoLoopInterval = Tweaks.Predefine<FloatTweak>("ChampVideoLoopInterval", Tweak.SaveType.None);

    public static IntTweak _WonChamp = Tweaks.Predefine<IntTweak>("WonChamp", Tweak.SaveType.None);
    public static IntTweak _SelectedLocRaceNumber = Tweaks.Predefine<IntTweak>("SelectedLocRaceNumber", Tweak.SaveType.None);

    /// <summary>
    /// The installed bodyshell is stored here by name as a None-category string. The
    /// Career-category BodyshellSelection and PreviewBodyShell entries are ints, so the name and
    /// the selection are different keys of different types.
    /// </summary>
    public static StringTweak _InstalledBodyshellName = Tweaks.Predefine<StringTweak>("InstalledBodyshellName", Tweak.SaveType.None);

    /// <summary>
    /// Three counters kept as separate keys. Nothing here derives "ChampsWon" from
    /// "ChampsCompleted" or bounds one by the other.
    /// </summary>
    public static IntTweak _GPUnlockTrophies = Tweaks.Predefine<IntTweak>("GPUnlockTrophies", Tweak.SaveType.None);
    public static IntTweak _ChampsWon = Tweaks.Predefine<IntTweak>("ChampsWon", Tweak.SaveType.None);
    public static IntTweak _ChampsCompleted = Tweaks.Predefine<IntTweak>("ChampsCompleted", Tweak.SaveType.None);

    /// <summary>
    /// Two colourise flags with independent keys, so the HUD and the minimap can be set apart from
    /// each other.
    /// </summary>
    public static IntTweak _ColouriseHUD = Tweaks.Predefine<IntTweak>("ColouriseHUD", Tweak.SaveType.None);
    public static IntTweak _ColouriseMinimap = Tweaks.Predefine<IntTweak>("ColouriseMinimap", Tweak.SaveType.None);
    public static IntTweak _AprilDemo = Tweaks.Predefine<IntTweak>("AprilDemo", Tweak.SaveType.None);

    public static IntTweak _SortColumn = Tweaks.Predefine<IntTweak>("SortColumn", Tweak.SaveType.None);

    /// <summary>
    /// A lone float among ints. Its fractional value survives only because the generic argument is
    /// FloatTweak.
    /// </summary>
    public static FloatTweak _BackMarkerBoost = Tweaks.Predefine<FloatTweak>("BackMarkerBoost", Tweak.SaveType.None);

    /// <summary>
    /// "LocationComplete" is an int while "CurrentTrackRecord" is a string, so the record is held
    /// as text.
    /// </summary>
    public static IntTweak _LocationComplete = Tweaks.Predefine<IntTweak>("LocationComplete", Tweak.SaveType.None);
    public static StringTweak _CurrentTrackRecord = Tweaks.Predefine<StringTweak>("CurrentTrackRecord", Tweak.SaveType.None);

    public static IntTweak _CompFullUpgrades = Tweaks.Predefine<IntTweak>("CompFullUpgrades", Tweak.SaveType.None);
    public static IntTweak _CurrentUpgradeLevel = Tweaks.Predefine<IntTweak>("CurrentUpgradeLevel", Tweak.SaveType.None);

    /// <summary>
    /// Showing rewinds and allowing infinite rewinds are two keys, and neither implies the other in
    /// these declarations.
    /// </summary>
    public static IntTweak _ShowRewinds = Tweaks.Predefine<IntTweak>("ShowRewinds", Tweak.SaveType.None);
    public static IntTweak _InfiniteRewinds = Tweaks.Predefine<IntTweak>("InfiniteRewinds", Tweak.SaveType.None);

    public static IntTweak _ChampOrCustom = Tweaks.Predefine<IntTweak>("ChampOrCustom", Tweak.SaveType.None);
    public static IntTweak _NewGPSequence = Tweaks.Predefine<IntTweak>("NewGPSequence", Tweak.SaveType.None);

    /// <summary>
    /// The MP dialog and footer strings are spread over this group and the results group below, as
    /// separate StringTweak keys with no shared prefix beyond "MP_".
    /// </summary>
    public static StringTweak _MP_Options_Dialog = Tweaks.Predefine<StringTweak>("MP_Options_Dialog", Tweak.SaveType.None);
    /// <summary>
    /// Slot 1, 2 and 3 each declare the same nine suffixes: League, Bux, String, NextRace, Hair,
    /// FacialHair, Accessory, Skin and Attire. Any code that walks the slots in parallel relies on
    /// that parity. None of these Slot Bux ints goes through MakeDelimited, unlike the
    /// Career-category Bux.
    /// </summary>
    public static StringTweak _Slot1League = Tweaks.Predefine<StringTweak>("Slot1League", Tweak.SaveType.None);
    public static IntTweak _Slot1Bux = Tweaks.Predefine<IntTweak>("Slot1Bux", Tweak.SaveType.None);
    public static StringTweak _Slot1String = Tweaks.Predefine<StringTweak>("Slot1String", Tweak.SaveType.None);
    public static StringTweak _Slot1NextRace = Tweaks.Predefine<StringTweak>("Slot1NextRace", Tweak.SaveType.None);

    /// <summary>
    /// These appearance entries are ints per slot. The Career block stores the current profile's
    /// appearance as both ints (ProfileHair and others) and separate name strings.
    /// </summary>
    public static IntTweak _Slot1Hair = Tweaks.Predefine<IntTweak>("Slot1Hair", Tweak.SaveType.None);
    public static IntTweak _Slot1FacialHair = Tweaks.Predefine<IntTweak>("Slot1FacialHair", Tweak.SaveType.None);
    public static IntTweak _Slot1Accessory = Tweaks.Predefine<IntTweak>("Slot1Accessory", Tweak.SaveType.None);
    public static IntTweak _Slot1Skin = Tweaks.Predefine<IntTweak>("Slot1Skin", Tweak.SaveType.None);
    public static IntTweak _Slot1Attire = Tweaks.Predefine<IntTweak>("Slot1Attire", Tweak.SaveType.None);

    /// <summary>
    /// Slot 2 mirrors slot 1 key for key, with the digit changed.
    /// </summary>
    public static StringTweak _Slot2League = Tweaks.Predefine<StringTweak>("Slot2League", Tweak.SaveType.None);
    public static IntTweak _Slot2Bux = Tweaks.Predefine<IntTweak>("Slot2Bux", Tweak.SaveType.None);
    public static StringTweak _Slot2String = Tweaks.Predefine<StringTweak>("Slot2String", Tweak.SaveType.None);
    public static StringTweak _Slot2NextRace = Tweaks.Predefine<StringTweak>("Slot2NextRace", Tweak.SaveType.None);

    /// <summary>
    /// These are the slot 2 appearance ints, in the same order as slot 1.
    /// </summary>
    public static IntTweak _Slot2Hair = Tweaks.Predefine<IntTweak>("Slot2Hair", Tweak.SaveType.None);
    public static IntTweak _Slot2FacialHair = Tweaks.Predefine<IntTweak>("Slot2FacialHair", Tweak.SaveType.None);
    public static IntTweak _Slot2Accessory = Tweaks.Predefine<IntTweak>("Slot2Accessory", Tweak.SaveType.None);
    public static IntTweak _Slot2Skin = Tweaks.Predefine<IntTweak>("Slot2Skin", Tweak.SaveType.None);
    public static IntTweak _Slot2Attire = Tweaks.Predefine<IntTweak>("Slot2Attire", Tweak.SaveType.None);

    /// <summary>
    /// Slot 3 mirrors slots 1 and 2.
    /// </summary>
    public static StringTweak _Slot3League = Tweaks.Predefine<StringTweak>("Slot3League", Tweak.SaveType.None);
    public static IntTweak _Slot3Bux = Tweaks.Predefine<IntTweak>("Slot3Bux", Tweak.SaveType.None);
    public static StringTweak _Slot3String = Tweaks.Predefine<StringTweak>("Slot3String", Tweak.SaveType.None);
    public static StringTweak _Slot3NextRace = Tweaks.Predefine<StringTweak>("Slot3NextRace", Tweak.SaveType.None);

    public static IntTweak _Slot3Hair = Tweaks.Predefine<IntTweak>("Slot3Hair", Tweak.SaveType.None);
    public static IntTweak _Slot3FacialHair = Tweaks.Predefine<IntTweak>("Slot3FacialHair", Tweak.SaveType.None);
    public static IntTweak _Slot3Accessory = Tweaks.Predefine<IntTweak>("Slot3Accessory", Tweak.SaveType.None);
    public static IntTweak _Slot3Skin = Tweaks.Predefine<IntTweak>("Slot3Skin", Tweak.SaveType.None);
    public static IntTweak _Slot3Attire = Tweaks.Predefine<IntTweak>("Slot3Attire", Tweak.SaveType.None);
    /// <summary>
    /// Four place flags follow the slot 3 block. These keys spell ordinals as words ("FirstPlace"),
    /// while RacePosition keys later use digits, so the two naming schemes cannot be swapped when
    /// building key strings.
    /// </summary>
    public static IntTweak _FirstPlaceIsPlayer = Tweaks.Predefine<IntTweak>("FirstPlaceIsPlayer", Tweak.SaveType.None);
    public static IntTweak _SecondPlaceIsPlayer = Tweaks.Predefine<IntTweak>("SecondPlaceIsPlayer", Tweak.SaveType.None);
    public static IntTweak _ThirdPlaceIsPlayer = Tweaks.Predefine<IntTweak>("ThirdPlaceIsPlayer", Tweak.SaveType.None);
    public static IntTweak _FourthPlaceIsPlayer = Tweaks.Predefine<IntTweak>("FourthPlaceIsPlayer", Tweak.SaveType.None);

    /// <summary>
    /// Results and dialog texts held as separate string keys, each filled independently.
    /// </summary>
    public static StringTweak _ResultsHeader = Tweaks.Predefine<StringTweak>("ResultsHeader", Tweak.SaveType.None);
    public static StringTweak _ResultsType = Tweaks.Predefine<StringTweak>("ResultsType", Tweak.SaveType.None);
    public static StringTweak _PRC_Dialog = Tweaks.Predefine<StringTweak>("PRC_Dialog", Tweak.SaveType.None);
    public static StringTweak _MP_Champ_Dialog = Tweaks.Predefine<StringTweak>("MP_Champ_Dialog", Tweak.SaveType.None);
    public static StringTweak _MP_Footer = Tweaks.Predefine<StringTweak>("MP_Footer", Tweak.SaveType.None);

    /// <summary>
    /// These behaviour switches are each an IntTweak key in the None category. Turning one off does
    /// not affect the others through these declarations.
    /// </summary>
    public static IntTweak _BlockDurationEnabled = Tweaks.Predefine<IntTweak>("BlockDurationEnabled", Tweak.SaveType.None);
    public static IntTweak _PermanentMaxAggression = Tweaks.Predefine<IntTweak>("PermanentMaxAggression", Tweak.SaveType.None);
    public static IntTweak _FuelConsumptionEnabled = Tweaks.Predefine<IntTweak>("FuelConsumptionEnabled", Tweak.SaveType.None);
    public static IntTweak _TyreWearEnabled = Tweaks.Predefine<IntTweak>("TyreWearEnabled", Tweak.SaveType.None);
    public static IntTweak _PittingEnabled = Tweaks.Predefine<IntTweak>("PittingEnabled", Tweak.SaveType.None);
    public static IntTweak _VisualiseG = Tweaks.Predefine<IntTweak>("VisualiseG", Tweak.SaveType.None);
    public static IntTweak _VisualiseSteering = Tweaks.Predefine<IntTweak>("VisualiseSteering", Tweak.SaveType.None);

    /// <summary>
    /// The interview logo flags for "Opp", "Opp1" and "Opp2" are three distinct keys.
    /// "ShowInterviewOppLogo" is not an alias for either numbered one.
    /// </summary>
    public static IntTweak _RaceTierSelection = Tweaks.Predefine<IntTweak>("RaceTierSelection", Tweak.SaveType.None);
    public static IntTweak _ShowInterviewFX = Tweaks.Predefine<IntTweak>("ShowInterviewFX", Tweak.SaveType.None);
    public static IntTweak _ShowInterviewOppLogo = Tweaks.Predefine<IntTweak>("ShowInterviewOppLogo", Tweak.SaveType.None);
    public static IntTweak _ShowInterviewOpp1Logo = Tweaks.Predefine<IntTweak>("ShowInterviewOpp1Logo", Tweak.SaveType.None);
    public static IntTweak _ShowInterviewOpp2Logo = Tweaks.Predefine<IntTweak>("ShowInterviewOpp2Logo", Tweak.SaveType.None);

    /// <summary>
    /// Race, control and camera states are kept as strings, so they compare as text with ordinal
    /// rules. "Racing" and "racing" would differ.
    /// </summary>
    public static StringTweak _RaceState = Tweaks.Predefine<StringTweak>("RaceState", Tweak.SaveType.None);
    public static StringTweak _ControlState = Tweaks.Predefine<StringTweak>("ControlState", Tweak.SaveType.None);
    public static StringTweak _CameraState = Tweaks.Predefine<StringTweak>("CameraState", Tweak.SaveType.None);

    /// <summary>
    /// A visibility flag stored as an int, as are the other visibility switches here.
    /// </summary>
    public static IntTweak _RaceHudVisible = Tweaks.Predefine<IntTweak>("RaceHudVisible", Tweak.SaveType.None);

    /// <summary>
    /// Contract fractions and the min/max commercial effect are four independent floats. Nothing
    /// here enforces that MinCommercialEffect is at most MaxCommercialEffect.
    /// </summary>
    public static FloatTweak _FirstContractFrac = Tweaks.Predefine<FloatTweak>("FirstContractFrac", Tweak.SaveType.None);
    public static FloatTweak _ContractImprovementFrac = Tweaks.Predefine<FloatTweak>("ContractImprovementFrac", Tweak.SaveType.None);
    public static FloatTweak _MinCommercialEffect = Tweaks.Predefine<FloatTweak>("MinCommercialEffect", Tweak.SaveType.None);
    public static FloatTweak _MaxCommercialEffect = Tweaks.Predefine<FloatTweak>("MaxCommercialEffect", Tweak.SaveType.None);

    /// <summary>
    /// The header flag is plain, but BuxDisplay and TrophyDisplay are passed through MakeDelimited.
    /// Its result is cast back to IntTweak. If that result were ever not an IntTweak, the cast
    /// would throw InvalidCastException inside the type initializer, and every later use of TWK
    /// would throw TypeInitializationException.
    /// </summary>
    public static IntTweak _HeaderActive = Tweaks.Predefine<IntTweak>("HeaderActive", Tweak.SaveType.None);
    public static IntTweak _BuxDisplay = (IntTweak)Tweaks.Predefine<IntTweak>("BuxDisplay", Tweak.SaveType.None).MakeDelimited();
    /// <summary>
    /// UpdateBux and UpdateTrophy are plain IntTweak keys without MakeDelimited, unlike the display
    /// entries next to them.
    /// </summary>
    public static IntTweak _UpdateBux = Tweaks.Predefine<IntTweak>("UpdateBux", Tweak.SaveType.None);
    public static IntTweak _TrophyDisplay = (IntTweak)Tweaks.Predefine<IntTweak>("TrophyDisplay", Tweak.SaveType.None).MakeDelimited();
    public static IntTweak _UpdateTrophy = Tweaks.Predefine<IntTweak>("UpdateTrophy", Tweak.SaveType.None);

    /// <summary>
    /// The pit and lap timers are strings, so they hold formatted text. The lap fraction beside
    /// them is a float.
    /// </summary>
    public static StringTweak _PitTimer = Tweaks.Predefine<StringTweak>("PitTimer", Tweak.SaveType.None);
    public static StringTweak _PitSubTimer = Tweaks.Predefine<StringTweak>("PitSubTimer", Tweak.SaveType.None);
    public static StringTweak _ActiveLapTimer = Tweaks.Predefine<StringTweak>("ActiveLapTimer", Tweak.SaveType.None);
    public static FloatTweak _LapFraction = Tweaks.Predefine<FloatTweak>("LapFraction", Tweak.SaveType.None);

    /// <summary>
    /// Rain information comes in several forms with separate keys. StartingRainRate,
    /// CurrentRainRate and MaxRainRate are None-category floats. RainChanceMidString and
    /// RainChanceLateString here are None-category strings. RainChanceEarly, Mid and Late are
    /// Career-category floats. Writing one form does not update another through these declarations.
    /// </summary>
    public static FloatTweak _StartingRainRate = Tweaks.Predefine<FloatTweak>("StartingRainRate", Tweak.SaveType.None);
    public static StringTweak _TrackCondition = Tweaks.Predefine<StringTweak>("TrackCondition", Tweak.SaveType.None);
    public static StringTweak _ChanceOfRain = Tweaks.Predefine<StringTweak>("ChanceOfRain", Tweak.SaveType.None);
    public static StringTweak _SuggestedTyre = Tweaks.Predefine<StringTweak>("SuggestedTyre", Tweak.SaveType.None);
    public static StringTweak _RainChanceMidString = Tweaks.Predefine<StringTweak>("RainChanceMidString", Tweak.SaveType.None);
    public static StringTweak _RainChanceLateString = Tweaks.Predefine<StringTweak>("RainChanceLateString", Tweak.SaveType.None);
    /// <summary>
    /// The weather camera entries for early, mid and late are strings. They follow the same
    /// early/mid/late split used by the Career weather ints.
    /// </summary>
    public static StringTweak _WeatherCamEarly = Tweaks.Predefine<StringTweak>("WeatherCamEarly", Tweak.SaveType.None);
    public static StringTweak _WeatherCamMid = Tweaks.Predefine<StringTweak>("WeatherCamMid", Tweak.SaveType.None);
    public static StringTweak _WeatherCamLate = Tweaks.Predefine<StringTweak>("WeatherCamLate", Tweak.SaveType.None);

    /// <summary>
    /// SlipstreamType is an int selector, and the base rate after it is a float. Changing the type
    /// key does not touch the rate.
    /// </summary>
    public static IntTweak _SlipstreamType = Tweaks.Predefine<IntTweak>("SlipstreamType", Tweak.SaveType.None);
    public static FloatTweak _SlipstreamBaseRate = Tweaks.Predefine<FloatTweak>("SlipstreamBaseRate", Tweak.SaveType.None);
    public static FloatTweak _RoadNoiseVolume = Tweaks.Predefine<FloatTweak>("RoadNoiseVolume", Tweak.SaveType.None);
    public static IntTweak _ShowUpgradeContinue = Tweaks.Predefine<IntTweak>("ShowUpgradeContinue", Tweak.SaveType.None);
    public static IntTweak _ShowFPS = Tweaks.Predefine<IntTweak>("ShowFPS", Tweak.SaveType.None);
    public static FloatTweak _CheeringFactor = Tweaks.Predefine<FloatTweak>("CheeringFactor", Tweak.SaveType.None);
    /// <summary>
    /// Visibility entries for component, body type, upgrade, staff and sponsor are five separate
    /// int keys.
    /// </summary>
    public static IntTweak _VisibleComponent = Tweaks.Predefine<IntTweak>("VisibleComponent", Tweak.SaveType.None);
    public static IntTweak _VisibleBodyType = Tweaks.Predefine<IntTweak>("VisibleBodyType", Tweak.SaveType.None);
    public static IntTweak _VisibleUpgrade = Tweaks.Predefine<IntTweak>("VisibleUpgrade", Tweak.SaveType.None);
    public static IntTweak _VisibleStaff = Tweaks.Predefine<IntTweak>("VisibleStaff", Tweak.SaveType.None);
    public static IntTweak _VisibleSponsor = Tweaks.Predefine<IntTweak>("VisibleSponsor", Tweak.SaveType.None);
    /// <summary>
    /// Start of a run of float tuning values. Each is an independent key, and no ordering between
    /// paired Min/Max names is enforced by these declarations.
    /// </summary>
    public static FloatTweak _OvertakeMaxSeparation = Tweaks.Predefine<FloatTweak>("OvertakeMaxSeparation", Tweak.SaveType.None);
    public static FloatTweak _OvertakeSpeedOffset = Tweaks.Predefine<FloatTweak>("OvertakeSpeedOffset", Tweak.SaveType.None);
    public static FloatTweak _OvertakeWidth = Tweaks.Predefine<FloatTweak>("OvertakeWidth", Tweak.SaveType.None);
    public static FloatTweak _OvertakeChallengeScale = Tweaks.Predefine<FloatTweak>("OvertakeChallengeScale", Tweak.SaveType.None);
    /// <summary>
    /// "MaxRivalryBoostRange" and "RivalryBoostMaxRange" hold the same words in a different order,
    /// yet they are two distinct keys. A lookup by one string never returns the other's value.
    /// </summary>
    public static FloatTweak _MaxRivalryBoostRange = Tweaks.Predefine<FloatTweak>("MaxRivalryBoostRange", Tweak.SaveType.None);
    public static FloatTweak _RivalryBoostMaxRange = Tweaks.Predefine<FloatTweak>("RivalryBoostMaxRange", Tweak.SaveType.None);
    /// <summary>
    /// The overlap-ahead limits come as Psycho, Min and Max variants, plus separate behind and
    /// ignore limits. There are five floats, none derived from another.
    /// </summary>
    public static FloatTweak _OverlapAheadLimitPsycho = Tweaks.Predefine<FloatTweak>("OverlapAheadLimitPsycho", Tweak.SaveType.None);
    public static FloatTweak _OverlapAheadLimitMin = Tweaks.Predefine<FloatTweak>("OverlapAheadLimitMin", Tweak.SaveType.None);
    public static FloatTweak _OverlapAheadLimitMax = Tweaks.Predefine<FloatTweak>("OverlapAheadLimitMax", Tweak.SaveType.None);
    public static FloatTweak _OverlapBehindLimit = Tweaks.Predefine<FloatTweak>("OverlapBehindLimit", Tweak.SaveType.None);
    public static FloatTweak _OverlapIgnoreLimit = Tweaks.Predefine<FloatTweak>("OverlapIgnoreLimit", Tweak.SaveType.None);
    /// <summary>
    /// The avoidance, collision and block widths are three separate floats. Nothing here orders
    /// them relative to each other.
    /// </summary>
    public static FloatTweak _AvoidanceWidth = Tweaks.Predefine<FloatTweak>("AvoidanceWidth", Tweak.SaveType.None);
    public static FloatTweak _CollisionWidth = Tweaks.Predefine<FloatTweak>("CollisionWidth", Tweak.SaveType.None);
    public static FloatTweak _BlockWidth = Tweaks.Predefine<FloatTweak>("BlockWidth", Tweak.SaveType.None);
    /// <summary>
    /// The blocking separation Max and Min are independent floats. A Max set below Min is not
    /// rejected by these declarations.
    /// </summary>
    public static FloatTweak _BlockingMaxSeparation = Tweaks.Predefine<FloatTweak>("BlockingMaxSeparation", Tweak.SaveType.None);
    public static FloatTweak _BlockingMinSeparation = Tweaks.Predefine<FloatTweak>("BlockingMinSeparation", Tweak.SaveType.None);
    public static FloatTweak _BlockingRelSpeedThreshold = Tweaks.Predefine<FloatTweak>("BlockingRelSpeedThreshold", Tweak.SaveType.None);
    public static FloatTweak _BlockingSpeedOffset = Tweaks.Predefine<FloatTweak>("BlockingSpeedOffset", Tweak.SaveType.None);
    public static FloatTweak _BlockingThreatScale = Tweaks.Predefine<FloatTweak>("BlockingThreatScale", Tweak.SaveType.None);
    /// <summary>
    /// Duration, relationship modifier and reset time for blocking are separate floats. The enable
    /// switch for them is the None-category int "BlockDurationEnabled" higher up.
    /// </summary>
    public static FloatTweak _BaseBlockingDuration = Tweaks.Predefine<FloatTweak>("BaseBlockingDuration", Tweak.SaveType.None);
    public static FloatTweak _RelationshipBlockingMod = Tweaks.Predefine<FloatTweak>("RelationshipBlockingMod", Tweak.SaveType.None);
    public static FloatTweak _BlockingResetTime = Tweaks.Predefine<FloatTweak>("BlockingResetTime", Tweak.SaveType.None);
    public static IntTweak _ShowIndicators = Tweaks.Predefine<IntTweak>("ShowIndicators", Tweak.SaveType.None);

    /// <summary>
    /// Summary and description texts for aero and pit strategy. The chosen strategy itself is the
    /// Career-category string "PitStrategy".
    /// </summary>
    public static StringTweak _AeroSummary = Tweaks.Predefine<StringTweak>("AeroSummary", Tweak.SaveType.None);
    public static StringTweak _PitStrategyDesc = Tweaks.Predefine<StringTweak>("PitStrategyDesc", Tweak.SaveType.None);
    public static IntTweak _ChallengeEventOver = Tweaks.Predefine<IntTweak>("ChallengeEventOver", Tweak.SaveType.None);
    public static IntTweak _AllowPreRacingDrive = Tweaks.Predefine<IntTweak>("AllowPreRacingDrive", Tweak.SaveType.None);

    /// <summary>
    /// Three reward ints and two time strings with matching numeric suffixes are declared here.
    /// Rewards are numeric while times are text.
    /// </summary>
    public static IntTweak _TTReward1 = Tweaks.Predefine<IntTweak>("TTReward1", Tweak.SaveType.None);
    public static IntTweak _TTReward2 = Tweaks.Predefine<IntTweak>("TTReward2", Tweak.SaveType.None);
    public static IntTweak _TTReward3 = Tweaks.Predefine<IntTweak>("TTReward3", Tweak.SaveType.None);
    public static StringTweak _TTTime1 = Tweaks.Predefine<StringTweak>("TTTime1", Tweak.SaveType.None);
    public static StringTweak _TTTime2 = Tweaks.Predefine<StringTweak>("TTTime2", Tweak.SaveType.None);
    /// <summary>
    /// The staff browse cost modifier is a float, so it can hold fractional scaling.
    /// </summary>
    public static FloatTweak _StaffBrowseCostMod = Tweaks.Predefine<FloatTweak>("StaffBrowseCostMod", Tweak.SaveType.None);
    public static StringTweak _PitMessImage = Tweaks.Predefine<StringTweak>("PitMessImage", Tweak.SaveType.None);
    public static StringTweak _NewsTitleString = Tweaks.Predefine<StringTweak>("NewsTitleString", Tweak.SaveType.None);
    public static StringTweak _NewsString = Tweaks.Predefine<StringTweak>("NewsString", Tweak.SaveType.None);

    /// <summary>
    /// The helmet maximum is an int key. The profile's helmet choice is the Career-category
    /// ProfileHelmet int, a separate key.
    /// </summary>
    public static IntTweak _PlayerHelmetMax = Tweaks.Predefine<IntTweak>("PlayerHelmetMax", Tweak.SaveType.None);
    public static IntTweak _ShowGoalsIcon = Tweaks.Predefine<IntTweak>("ShowGoalsIcon", Tweak.SaveType.None);

    /// <summary>
    /// OtherLeague is a None-category string, distinct from the Career-category "League" and
    /// "PrevLeague".
    /// </summary>
    public static StringTweak _OtherLeague = Tweaks.Predefine<StringTweak>("OtherLeague", Tweak.SaveType.None);

    /// <summary>
    /// Min and max ult charge are declared per role, giving six floats. Nothing here keeps each Min
    /// at or below its Max.
    /// </summary>
    public static FloatTweak _EngineerUltChargeMin = Tweaks.Predefine<FloatTweak>("EngineerUltChargeMin", Tweak.SaveType.None);
    public static FloatTweak _EngineerUltChargeMax = Tweaks.Predefine<FloatTweak>("EngineerUltChargeMax", Tweak.SaveType.None);
    public static FloatTweak _CommercialUltChargeMin = Tweaks.Predefine<FloatTweak>("CommercialUltChargeMin", Tweak.SaveType.None);
    public static FloatTweak _CommercialUltChargeMax = Tweaks.Predefine<FloatTweak>("CommercialUltChargeMax", Tweak.SaveType.None);
    public static FloatTweak _PitCrewUltChargeMin = Tweaks.Predefine<FloatTweak>("PitCrewUltChargeMin", Tweak.SaveType.None);
    public static FloatTweak _PitCrewUltChargeMax = Tweaks.Predefine<FloatTweak>("PitCrewUltChargeMax", Tweak.SaveType.None);
    public static IntTweak _InstantPit = Tweaks.Predefine<IntTweak>("InstantPit", Tweak.SaveType.None);

    /// <summary>
    /// The consumption factor for lap estimates is a float, so values like fractions of a unit per
    /// lap can be stored.
    /// </summary>
    public static FloatTweak _LapEstimateConsumptionFactor = Tweaks.Predefine<FloatTweak>("LapEstimateConsumptionFactor", Tweak.SaveType.None);

    /// <summary>
    /// Three damage levels (Low, High, Extreme) each pair a float threshold with an int bonus or
    /// penalty. Threshold and amount are separate keys of different types, so changing a threshold
    /// leaves its amount alone.
    /// </summary>
    public static FloatTweak _LowRaceDamage = Tweaks.Predefine<FloatTweak>("LowRaceDamage", Tweak.SaveType.None);
    public static IntTweak _LowRaceDamageBonus = Tweaks.Predefine<IntTweak>("LowRaceDamageBonus", Tweak.SaveType.None);
    public static FloatTweak _HighRaceDamage = Tweaks.Predefine<FloatTweak>("HighRaceDamage", Tweak.SaveType.None);
    public static IntTweak _HighRaceDamagePenalty = Tweaks.Predefine<IntTweak>("HighRaceDamagePenalty", Tweak.SaveType.None);
    public static FloatTweak _ExtremeRaceDamage = Tweaks.Predefine<FloatTweak>("ExtremeRaceDamage", Tweak.SaveType.None);
    public static IntTweak _ExtremeRaceDamagePenalty = Tweaks.Predefine<IntTweak>("ExtremeRaceDamagePenalty", Tweak.SaveType.None);
    public static FloatTweak _CommercialQuitRel = Tweaks.Predefine<FloatTweak>("CommercialQuitRel", Tweak.SaveType.None);
    /// <summary>
    /// The goal-success relationship changes are declared from 3 down to 0, so their initializers
    /// run in that order. The digit is part of the key string, as in "GoalSuccess2RelChange".
    /// </summary>
    public static IntTweak _GoalSuccess3RelChange = Tweaks.Predefine<IntTweak>("GoalSuccess3RelChange", Tweak.SaveType.None);
    public static IntTweak _GoalSuccess2RelChange = Tweaks.Predefine<IntTweak>("GoalSuccess2RelChange", Tweak.SaveType.None);
    public static IntTweak _GoalSuccess1RelChange = Tweaks.Predefine<IntTweak>("GoalSuccess1RelChange", Tweak.SaveType.None);
    public static IntTweak _GoalSuccess0RelChange = Tweaks.Predefine<IntTweak>("GoalSuccess0RelChange", Tweak.SaveType.None);
    /// <summary>
    /// Cost and Award join BuxDisplay, TrophyDisplay, Bux and RepairReductionDisplay as the six
    /// entries passed through MakeDelimited. The result of each is cast back to IntTweak.
    /// </summary>
    public static IntTweak _Cost = (IntTweak)Tweaks.Predefine<IntTweak>("Cost", Tweak.SaveType.None).MakeDelimited();
    public static IntTweak _Award = (IntTweak)Tweaks.Predefine<IntTweak>("Award", Tweak.SaveType.None).MakeDelimited();
    /// <summary>
    /// NewsExpression is text. The int entries after it are each independent keys.
    /// </summary>
    public static StringTweak _NewsExpression = Tweaks.Predefine<StringTweak>("NewsExpression", Tweak.SaveType.None);
    public static IntTweak _StaffDeduction = Tweaks.Predefine<IntTweak>("StaffDeduction", Tweak.SaveType.None);
    public static IntTweak _PreRacePit = Tweaks.Predefine<IntTweak>("PreRacePit", Tweak.SaveType.None);
    /// <summary>
    /// Retries and StartRetries are two keys. Neither is reset from the other by these
    /// declarations.
    /// </summary>
    public static IntTweak _Retries = Tweaks.Predefine<IntTweak>("Retries", Tweak.SaveType.None);
    public static IntTweak _StartRetries = Tweaks.Predefine<IntTweak>("StartRetries", Tweak.SaveType.None);
    /// <summary>
    /// Rewind, pause and fast-forward activity are three int keys. Nothing here prevents more than
    /// one from holding a nonzero value.
    /// </summary>
    public static IntTweak _RewindActive = Tweaks.Predefine<IntTweak>("RewindActive", Tweak.SaveType.None);
    public static IntTweak _PauseActive = Tweaks.Predefine<IntTweak>("PauseActive", Tweak.SaveType.None);
    public static IntTweak _FastForwardActive = Tweaks.Predefine<IntTweak>("FastForwardActive", Tweak.SaveType.None);
    public static IntTweak _ControllerHintsMode = Tweaks.Predefine<IntTweak>("ControllerHintsMode", Tweak.SaveType.None);

    /// <summary>
    /// The min and max progression are two independent floats with no order enforced here. The
    /// event time and checkpoint addition are further floats.
    /// </summary>
    public static FloatTweak _MaxProgression = Tweaks.Predefine<FloatTweak>("MaxProgression", Tweak.SaveType.None);
    public static FloatTweak _MinProgression = Tweaks.Predefine<FloatTweak>("MinProgression", Tweak.SaveType.None);
    public static FloatTweak _EventTime = Tweaks.Predefine<FloatTweak>("EventTime", Tweak.SaveType.None);
    public static FloatTweak _CheckpointAdd = Tweaks.Predefine<FloatTweak>("CheckpointAdd", Tweak.SaveType.None);

    public static IntTweak _JaimeCrutches = Tweaks.Predefine<IntTweak>("JaimeCrutches", Tweak.SaveType.None);

    /// <summary>
    /// These globe and career display flags are None-category ints, separate from the
    /// Career-category GlobeSelectedLoc and GlobeZoomFraction.
    /// </summary>
    public static IntTweak _GlobeHighlighted = Tweaks.Predefine<IntTweak>("GlobeHighlighted", Tweak.SaveType.None);
    public static IntTweak _GlobeLocationEvents = Tweaks.Predefine<IntTweak>("GlobeLocationEvents", Tweak.SaveType.None);
    public static IntTweak _ShowCareerElements = Tweaks.Predefine<IntTweak>("ShowCareerElements", Tweak.SaveType.None);
    public static IntTweak _GlobeShowTag = Tweaks.Predefine<IntTweak>("GlobeShowTag", Tweak.SaveType.None);
    public static IntTweak _UseSkipRaceDebug = Tweaks.Predefine<IntTweak>("UseSkipRaceDebug", Tweak.SaveType.None);

    /// <summary>
    /// The scale for impact-driven relationship change is a float, so fractional scaling is
    /// possible.
    /// </summary>
    public static FloatTweak _ImpactRelChangeScale = Tweaks.Predefine<FloatTweak>("ImpactRelChangeScale", Tweak.SaveType.None);

    /// <summary>
    /// Staff demand bounds are ints. Nothing in these declarations keeps Min at or below Max.
    /// </summary>
    public static IntTweak _StaffDemandsMin = Tweaks.Predefine<IntTweak>("StaffDemandsMin", Tweak.SaveType.None);
    public static IntTweak _StaffDemandsMax = Tweaks.Predefine<IntTweak>("StaffDemandsMax", Tweak.SaveType.None);

    /// <summary>
    /// Eight upgrade modifiers, one float each: speed, aerodynamics, accel, tyre grip, efficiency,
    /// braking, gear change and tyre wear. Each is its own key.
    /// </summary>
    public static FloatTweak _UpgradeModSpeed = Tweaks.Predefine<FloatTweak>("UpgradeModSpeed", Tweak.SaveType.None);
    public static FloatTweak _UpgradeModAerodynamics = Tweaks.Predefine<FloatTweak>("UpgradeModAerodynamics", Tweak.SaveType.None);
    public static FloatTweak _UpgradeModAccel = Tweaks.Predefine<FloatTweak>("UpgradeModAccel", Tweak.SaveType.None);
    public static FloatTweak _UpgradeModTyreGrip = Tweaks.Predefine<FloatTweak>("UpgradeModTyreGrip", Tweak.SaveType.None);
    public static FloatTweak _UpgradeModEfficiency = Tweaks.Predefine<FloatTweak>("UpgradeModEfficiency", Tweak.SaveType.None);
    public static FloatTweak _UpgradeModBraking = Tweaks.Predefine<FloatTweak>("UpgradeModBraking", Tweak.SaveType.None);
    public static FloatTweak _UpgradeModGearChange = Tweaks.Predefine<FloatTweak>("UpgradeModGearChange", Tweak.SaveType.None);
    public static FloatTweak _UpgradeModTyreWear = Tweaks.Predefine<FloatTweak>("UpgradeModTyreWear", Tweak.SaveType.None);
    /// <summary>
    /// The current and maximum rain rates are independent floats. Nothing here clamps the current
    /// rate to the maximum.
    /// </summary>
    public static FloatTweak _CurrentRainRate = Tweaks.Predefine<FloatTweak>("CurrentRainRate", Tweak.SaveType.None);
    public static FloatTweak _MaxRainRate = Tweaks.Predefine<FloatTweak>("MaxRainRate", Tweak.SaveType.None);

    /// <summary>
    /// Race flags stored as ints: boost used, wet race and overtake lap.
    /// </summary>
    public static IntTweak _UsedBoost = Tweaks.Predefine<IntTweak>("UsedBoost", Tweak.SaveType.None);
    public static IntTweak _RaceWet = Tweaks.Predefine<IntTweak>("RaceWet", Tweak.SaveType.None);
    public static IntTweak _OvertakeLap = Tweaks.Predefine<IntTweak>("OvertakeLap", Tweak.SaveType.None);

    /// <summary>
    /// Float-typed, so anything stored is read as a float whatever the key suggests.
    /// </summary>
    public static FloatTweak _CountsAsCrash = Tweaks.Predefine<FloatTweak>("CountsAsCrash", Tweak.SaveType.None);

    /// <summary>
    /// Paused, rewind-backing-up and hints-active are three separate int keys, distinct from
    /// "PauseActive" and "RewindActive" above.
    /// </summary>
    public static IntTweak _RacePaused = Tweaks.Predefine<IntTweak>("RacePaused", Tweak.SaveType.None);
    public static IntTweak _RewindBackingUp = Tweaks.Predefine<IntTweak>("RewindBackingUp", Tweak.SaveType.None);
    public static IntTweak _HintsActive = Tweaks.Predefine<IntTweak>("HintsActive", Tweak.SaveType.None);

    /// <summary>
    /// Starting wear comes in four floats, one per component: engine, gearbox, suspension and
    /// brakes. The same four components recur in the Career block as reliability, tier, level,
    /// worn, potential and full entries.
    /// </summary>
    public static FloatTweak _StartingEngineWear = Tweaks.Predefine<FloatTweak>("StartingEngineWear", Tweak.SaveType.None);
    public static FloatTweak _StartingGearboxWear = Tweaks.Predefine<FloatTweak>("StartingGearboxWear", Tweak.SaveType.None);
    public static FloatTweak _StartingSuspensionWear = Tweaks.Predefine<FloatTweak>("StartingSuspensionWear", Tweak.SaveType.None);
    public static FloatTweak _StartingBrakesWear = Tweaks.Predefine<FloatTweak>("StartingBrakesWear", Tweak.SaveType.None);

    /// <summary>
    /// The scene name is text and the game mode is an int, two separate keys.
    /// </summary>
    public static StringTweak _ActiveSceneName = Tweaks.Predefine<StringTweak>("ActiveSceneName", Tweak.SaveType.None);
    public static IntTweak _GameMode = Tweaks.Predefine<IntTweak>("GameMode", Tweak.SaveType.None);

    public static IntTweak _TrackInfo = Tweaks.Predefine<IntTweak>("TrackInfo", Tweak.SaveType.None);

    /// <summary>
    /// The pause settings, retire and restart entries are three int keys.
    /// </summary>
    public static IntTweak _PauseSettings = Tweaks.Predefine<IntTweak>("PauseSettings", Tweak.SaveType.None);
    public static IntTweak _PauseRetire = Tweaks.Predefine<IntTweak>("PauseRetire", Tweak.SaveType.None);
    public static IntTweak _PauseRestart = Tweaks.Predefine<IntTweak>("PauseRestart", Tweak.SaveType.None);

    /// <summary>
    /// Five settings-info pages, one int key each, sharing the "SettingsInfo_" prefix.
    /// </summary>
    public static IntTweak _SettingsInfo_General = Tweaks.Predefine<IntTweak>("SettingsInfo_General", Tweak.SaveType.None);
    public static IntTweak _SettingsInfo_Terms = Tweaks.Predefine<IntTweak>("SettingsInfo_Terms", Tweak.SaveType.None);
    public static IntTweak _SettingsInfo_Privacy = Tweaks.Predefine<IntTweak>("SettingsInfo_Privacy", Tweak.SaveType.None);
    public static IntTweak _SettingsInfo_Controls = Tweaks.Predefine<IntTweak>("SettingsInfo_Controls", Tweak.SaveType.None);
    public static IntTweak _SettingsInfo_Credits = Tweaks.Predefine<IntTweak>("SettingsInfo_Credits", Tweak.SaveType.None);

    /// <summary>
    /// Settings flags and the selected settings tab, each an int.
    /// </summary>
    public static IntTweak _SettingsReflections = Tweaks.Predefine<IntTweak>("SettingsReflections", Tweak.SaveType.None);
    public static IntTweak _SettingsWindowed = Tweaks.Predefine<IntTweak>("SettingsWindowed", Tweak.SaveType.None);
    public static IntTweak _SettingsTab = Tweaks.Predefine<IntTweak>("SettingsTab", Tweak.SaveType.None);

    public static IntTweak _InfoPage = Tweaks.Predefine<IntTweak>("InfoPage", Tweak.SaveType.None);
    public static IntTweak _ManualPage = Tweaks.Predefine<IntTweak>("ManualPage", Tweak.SaveType.None);

    /// <summary>
    /// "RunningOnMobile" and "ForceRunningOnMobile" are separate keys. Setting the force flag does
    /// not change the other through these declarations.
    /// </summary>
    public static IntTweak _ShowHeaderButtons = Tweaks.Predefine<IntTweak>("ShowHeaderButtons", Tweak.SaveType.None);
    public static IntTweak _RunningOnMobile = Tweaks.Predefine<IntTweak>("RunningOnMobile", Tweak.SaveType.None);
    public static IntTweak _ForceRunningOnMobile = Tweaks.Predefine<IntTweak>("ForceRunningOnMobile", Tweak.SaveType.None);

    /// <summary>
    /// Finance screen trophies and the trophy count for a perk are independent ints.
    /// </summary>
    public static IntTweak _FinanceScreenTrophies = Tweaks.Predefine<IntTweak>("FinanceScreenTrophies", Tweak.SaveType.None);
    public static IntTweak _TrophiesToPerk = Tweaks.Predefine<IntTweak>("TrophiesToPerk", Tweak.SaveType.None);

    /// <summary>
    /// The post-race upgrade and staff tabs are distinct from the plain "UpgradeTab" and
    /// "StaffPerkTab" keys below.
    /// </summary>
    public static IntTweak _PostRaceUpgradeTab = Tweaks.Predefine<IntTweak>("PostRaceUpgradeTab", Tweak.SaveType.None);
    public static IntTweak _PostRaceStaffTab = Tweaks.Predefine<IntTweak>("PostRaceStaffTab", Tweak.SaveType.None);

    public static IntTweak _UpgradeTab = Tweaks.Predefine<IntTweak>("UpgradeTab", Tweak.SaveType.None);
    public static IntTweak _ShowUpgradeTabs = Tweaks.Predefine<IntTweak>("ShowUpgradeTabs", Tweak.SaveType.None);

    /// <summary>
    /// The staff perk tab and selection are two int keys. Each is independent of "SelectedPerkSlot"
    /// above.
    /// </summary>
    public static IntTweak _StaffPerkTab = Tweaks.Predefine<IntTweak>("StaffPerkTab", Tweak.SaveType.None);
    public static IntTweak _StaffPerkSelection = Tweaks.Predefine<IntTweak>("StaffPerkSelection", Tweak.SaveType.None);

    public static IntTweak _PitAutodrive = Tweaks.Predefine<IntTweak>("PitAutodrive", Tweak.SaveType.None);

    /// <summary>
    /// Header button entries come as base and "Alt" variants, each with its own key.
    /// "HeaderTrophies" and "HeaderTrophiesAlt" are two separate ints.
    /// </summary>
    public static IntTweak _HeaderBack = Tweaks.Predefine<IntTweak>("HeaderBack", Tweak.SaveType.None);
    public static IntTweak _HeaderTiers = Tweaks.Predefine<IntTweak>("HeaderTiers", Tweak.SaveType.None);
    public static IntTweak _HeaderTrophies = Tweaks.Predefine<IntTweak>("HeaderTrophies", Tweak.SaveType.None);
    public static IntTweak _HeaderTrophiesAlt = Tweaks.Predefine<IntTweak>("HeaderTrophiesAlt", Tweak.SaveType.None);
    public static IntTweak _HeaderBux = Tweaks.Predefine<IntTweak>("HeaderBux", Tweak.SaveType.None);
    public static IntTweak _HeaderUpgrade = Tweaks.Predefine<IntTweak>("HeaderUpgrade", Tweak.SaveType.None);
    public static IntTweak _HeaderUpgradeAlt = Tweaks.Predefine<IntTweak>("HeaderUpgradeAlt", Tweak.SaveType.None);
    public static IntTweak _HeaderMPLeaderboard = Tweaks.Predefine<IntTweak>("HeaderMPLeaderboard", Tweak.SaveType.None);
    public static IntTweak _HeaderMPLeaderboardAlt = Tweaks.Predefine<IntTweak>("HeaderMPLeaderboardAlt", Tweak.SaveType.None);
    public static IntTweak _HeaderOptions = Tweaks.Predefine<IntTweak>("HeaderOptions", Tweak.SaveType.None);
    public static IntTweak _HeaderOptionsAlt = Tweaks.Predefine<IntTweak>("HeaderOptionsAlt", Tweak.SaveType.None);

    /// <summary>
    /// Initials per player use a P1 to P4 suffix after the name, the opposite placement from the
    /// Global "P1ControllerType" style.
    /// </summary>
    public static IntTweak _MPInitialsP1 = Tweaks.Predefine<IntTweak>("MPInitialsP1", Tweak.SaveType.None);
    public static IntTweak _MPInitialsP2 = Tweaks.Predefine<IntTweak>("MPInitialsP2", Tweak.SaveType.None);
    public static IntTweak _MPInitialsP3 = Tweaks.Predefine<IntTweak>("MPInitialsP3", Tweak.SaveType.None);
    public static IntTweak _MPInitialsP4 = Tweaks.Predefine<IntTweak>("MPInitialsP4", Tweak.SaveType.None);

    /// <summary>
    /// MP race options, one int key each. The "Edit" variants for damage, persistent damage and
    /// physics are separate keys from the base ones.
    /// </summary>
    public static IntTweak _MPMode = Tweaks.Predefine<IntTweak>("MPMode", Tweak.SaveType.None);
    public static IntTweak _MPOpponents = Tweaks.Predefine<IntTweak>("MPOpponents", Tweak.SaveType.None);
    public static IntTweak _MPPitting = Tweaks.Predefine<IntTweak>("MPPitting", Tweak.SaveType.None);
    public static IntTweak _MPWeather = Tweaks.Predefine<IntTweak>("MPWeather", Tweak.SaveType.None);
    public static IntTweak _MPReverse = Tweaks.Predefine<IntTweak>("MPReverse", Tweak.SaveType.None);
    public static IntTweak _MPPersistentDamage = Tweaks.Predefine<IntTweak>("MPPersistentDamage", Tweak.SaveType.None);
    public static IntTweak _MPPhysics = Tweaks.Predefine<IntTweak>("MPPhysics", Tweak.SaveType.None);
    public static IntTweak _MPEditDamage = Tweaks.Predefine<IntTweak>("MPEditDamage", Tweak.SaveType.None);
    public static IntTweak _MPEditPersistentDamage = Tweaks.Predefine<IntTweak>("MPEditPersistentDamage", Tweak.SaveType.None);
    public static IntTweak _MPEditPhysics = Tweaks.Predefine<IntTweak>("MPEditPhysics", Tweak.SaveType.None);
    public static IntTweak _MPTrackType = Tweaks.Predefine<IntTweak>("MPTrackType", Tweak.SaveType.None);
    public static IntTweak _MPLaps = Tweaks.Predefine<IntTweak>("MPLaps", Tweak.SaveType.None);
    public static IntTweak _MPRaceCount = Tweaks.Predefine<IntTweak>("MPRaceCount", Tweak.SaveType.None);
    public static IntTweak _MPShowStandings = Tweaks.Predefine<IntTweak>("MPShowStandings", Tweak.SaveType.None);
    public static IntTweak _MPShowSettings = Tweaks.Predefine<IntTweak>("MPShowSettings", Tweak.SaveType.None);
    public static IntTweak _MPShowEvents = Tweaks.Predefine<IntTweak>("MPShowEvents", Tweak.SaveType.None);

    /// <summary>
    /// Opponent and race-count texts come in plain, Edit and Confirm forms, making three string
    /// keys for each of the two settings.
    /// </summary>
    public static StringTweak _MPOpponentString = Tweaks.Predefine<StringTweak>("MPOpponentString", Tweak.SaveType.None);
    public static StringTweak _MPOpponentEditString = Tweaks.Predefine<StringTweak>("MPOpponentEditString", Tweak.SaveType.None);
    public static StringTweak _MPOpponentConfirmString = Tweaks.Predefine<StringTweak>("MPOpponentConfirmString", Tweak.SaveType.None);
    public static StringTweak _MPRaceCountString = Tweaks.Predefine<StringTweak>("MPRaceCountString", Tweak.SaveType.None);
    public static StringTweak _MPRaceCountEditString = Tweaks.Predefine<StringTweak>("MPRaceCountEditString", Tweak.SaveType.None);
    public static StringTweak _MPRaceCountConfirmString = Tweaks.Predefine<StringTweak>("MPRaceCountConfirmString", Tweak.SaveType.None);

    /// <summary>
    /// Random selection, conclude and show-continue flags for MP, each an int.
    /// </summary>
    public static IntTweak _MPRandomSelected = Tweaks.Predefine<IntTweak>("MPRandomSelected", Tweak.SaveType.None);
    public static IntTweak _MPConcludeChamp = Tweaks.Predefine<IntTweak>("MPConcludeChamp", Tweak.SaveType.None);
    public static IntTweak _MPShowContinue = Tweaks.Predefine<IntTweak>("MPShowContinue", Tweak.SaveType.None);

    /// <summary>
    /// The winner trophy is text. The flags and table indices that follow are ints.
    /// </summary>
    public static StringTweak _WinnerTrophy = Tweaks.Predefine<StringTweak>("WinnerTrophy", Tweak.SaveType.None);
    public static IntTweak _NoSponsorReward = Tweaks.Predefine<IntTweak>("NoSponsorReward", Tweak.SaveType.None);
    public static IntTweak _TrophyTable = Tweaks.Predefine<IntTweak>("TrophyTable", Tweak.SaveType.None);
    public static IntTweak _NewSeasonCard = Tweaks.Predefine<IntTweak>("NewSeasonCard", Tweak.SaveType.None);
    /// <summary>
    /// The HOF location is a string while the HOF shelf is an int, two keys of different types.
    /// </summary>
    public static StringTweak _HOFLocation = Tweaks.Predefine<StringTweak>("HOFLocation", Tweak.SaveType.None);
    public static IntTweak _HOFShelf = Tweaks.Predefine<IntTweak>("HOFShelf", Tweak.SaveType.None);
    public static IntTweak _PersonalBestTable = Tweaks.Predefine<IntTweak>("PersonalBestTable", Tweak.SaveType.None);
    public static IntTweak _SponsorDecalsList = Tweaks.Predefine<IntTweak>("SponsorDecalsList", Tweak.SaveType.None);
    public static IntTweak _CanRemoveFuel = Tweaks.Predefine<IntTweak>("CanRemoveFuel", Tweak.SaveType.None);
    /// <summary>
    /// P1 keyboard input, controller config type and indicated player are None-category ints. The
    /// per-player controller type and config keys are in the Global block.
    /// </summary>
    public static IntTweak _P1KeyboardInput = Tweaks.Predefine<IntTweak>("P1KeyboardInput", Tweak.SaveType.None);
    public static IntTweak _ControllerConfigType = Tweaks.Predefine<IntTweak>("ControllerConfigType", Tweak.SaveType.None);
    public static IntTweak _IndicatedPlayer = Tweaks.Predefine<IntTweak>("IndicatedPlayer", Tweak.SaveType.None);
    /// <summary>
    /// Mode flags kept as ints.
    /// </summary>
    public static IntTweak _InMultiplayerMode = Tweaks.Predefine<IntTweak>("InMultiplayerMode", Tweak.SaveType.None);
    public static IntTweak _IsRepeatSeason = Tweaks.Predefine<IntTweak>("IsRepeatSeason", Tweak.SaveType.None);
    public static IntTweak _Controls = Tweaks.Predefine<IntTweak>("Controls", Tweak.SaveType.None);
    public static IntTweak _EACarHint = Tweaks.Predefine<IntTweak>("EACarHint", Tweak.SaveType.None);
    /// <summary>
    /// No-staff hint flags, one per role in the Engineer, Commercial and PitCrew trio.
    /// </summary>
    public static IntTweak _NoEngineerHint = Tweaks.Predefine<IntTweak>("NoEngineerHint", Tweak.SaveType.None);
    public static IntTweak _NoCommercialHint = Tweaks.Predefine<IntTweak>("NoCommercialHint", Tweak.SaveType.None);
    public static IntTweak _NoPitCrewHint = Tweaks.Predefine<IntTweak>("NoPitCrewHint", Tweak.SaveType.None);

    /// <summary>
    /// This is the last entry of the SaveType.None block. Everything from the next field on uses
    /// Career until the Global block.
    /// </summary>
    public static IntTweak _MPBetaLocked = Tweaks.Predefine<IntTweak>("MPBetaLocked", Tweak.SaveType.None);

    /// <summary>
    /// The Career block starts here. Every entry through LastMultiplayerP1Tier passes
    /// SaveType.Career, except the three ClassTweak lines, which pass no save type.
    /// </summary>
    public static IntTweak _RandomSeed = Tweaks.Predefine<IntTweak>("RandomSeed", Tweak.SaveType.Career);
    /// <summary>
    /// Buffer text and the next prank index are Career-category. The last trophy awarded is kept as
    /// a string.
    /// </summary>
    public static StringTweak _FalloutBuffer = Tweaks.Predefine<StringTweak>("FalloutBuffer", Tweak.SaveType.Career);
    public static IntTweak _NextPrank = Tweaks.Predefine<IntTweak>("NextPrank", Tweak.SaveType.Career);
    public static IntTweak _WonF1 = Tweaks.Predefine<IntTweak>("WonF1", Tweak.SaveType.Career);
    public static StringTweak _LastTrophyAwarded = Tweaks.Predefine<StringTweak>("LastTrophyAwarded", Tweak.SaveType.Career);

    /// <summary>
    /// MilesDriven is a FloatTweak, so fractional distance accumulates without rounding to whole
    /// numbers.
    /// </summary>
    public static IntTweak _GPSWon = Tweaks.Predefine<IntTweak>("GPSWon", Tweak.SaveType.Career);
    public static FloatTweak _MilesDriven = Tweaks.Predefine<FloatTweak>("MilesDriven", Tweak.SaveType.Career);

    /// <summary>
    /// The fail chance is an int and the component to fail is a string. These are two keys of
    /// different types that these declarations do not tie together.
    /// </summary>
    public static IntTweak _ComponentFailChance = Tweaks.Predefine<IntTweak>("ComponentFailChance", Tweak.SaveType.Career);
    public static StringTweak _ComponentToFail = Tweaks.Predefine<StringTweak>("ComponentToFail", Tweak.SaveType.Career);

    /// <summary>
    /// A Career-category int flag.
    /// </summary>
    public static IntTweak _HasCustomisedCar = Tweaks.Predefine<IntTweak>("HasCustomisedCar", Tweak.SaveType.Career);

    /// <summary>
    /// The Career quit flags use "PitcrewQuit" with a lowercase c, while other keys spell
    /// "PitCrew". Because matching is ordinal and case-sensitive, the string "PitCrewQuit" would
    /// not find this entry.
    /// </summary>
    public static IntTweak _EngineerQuit = Tweaks.Predefine<IntTweak>("EngineerQuit", Tweak.SaveType.Career);
    public static IntTweak _CommercialQuit = Tweaks.Predefine<IntTweak>("CommercialQuit", Tweak.SaveType.Career);
    public static IntTweak _PitcrewQuit = Tweaks.Predefine<IntTweak>("PitcrewQuit", Tweak.SaveType.Career);

    /// <summary>
    /// The unlocked perk slot count and the promotion check are Career ints.
    /// </summary>
    public static IntTweak _UnlockedPerkSlots = Tweaks.Predefine<IntTweak>("UnlockedPerkSlots", Tweak.SaveType.Career);
    public static IntTweak _CheckForPromotion = Tweaks.Predefine<IntTweak>("CheckForPromotion", Tweak.SaveType.Career);

    /// <summary>
    /// Reliability upgrade ints for the same four components as the starting-wear floats. The "U"
    /// prefix is part of each key.
    /// </summary>
    public static IntTweak _UEngineReliability = Tweaks.Predefine<IntTweak>("UEngineReliability", Tweak.SaveType.Career);
    public static IntTweak _UBrakesReliability = Tweaks.Predefine<IntTweak>("UBrakesReliability", Tweak.SaveType.Career);
    public static IntTweak _USuspensionReliability = Tweaks.Predefine<IntTweak>("USuspensionReliability", Tweak.SaveType.Career);
    public static IntTweak _UGearboxReliability = Tweaks.Predefine<IntTweak>("UGearboxReliability", Tweak.SaveType.Career);

    /// <summary>
    /// The predictive and chosen camera settings each have an unsuffixed key plus MP2 to MP4. That
    /// makes four keys per setting, and code that builds them from a number has to special-case the
    /// unsuffixed one.
    /// </summary>
    public static IntTweak _PredictiveCamera = Tweaks.Predefine<IntTweak>("PredictiveCamera", Tweak.SaveType.Career);
    public static IntTweak _PredictiveCameraMP2 = Tweaks.Predefine<IntTweak>("PredictiveCameraMP2", Tweak.SaveType.Career);
    public static IntTweak _PredictiveCameraMP3 = Tweaks.Predefine<IntTweak>("PredictiveCameraMP3", Tweak.SaveType.Career);
    public static IntTweak _PredictiveCameraMP4 = Tweaks.Predefine<IntTweak>("PredictiveCameraMP4", Tweak.SaveType.Career);
    public static IntTweak _ChosenCamera = Tweaks.Predefine<IntTweak>("ChosenCamera", Tweak.SaveType.Career);
    public static IntTweak _ChosenCameraMP2 = Tweaks.Predefine<IntTweak>("ChosenCameraMP2", Tweak.SaveType.Career);
    public static IntTweak _ChosenCameraMP3 = Tweaks.Predefine<IntTweak>("ChosenCameraMP3", Tweak.SaveType.Career);
    public static IntTweak _ChosenCameraMP4 = Tweaks.Predefine<IntTweak>("ChosenCameraMP4", Tweak.SaveType.Career);

    /// <summary>
    /// RepairedWear is a float, the same type as the wear values it sits among.
    /// </summary>
    public static FloatTweak _RepairedWear = Tweaks.Predefine<FloatTweak>("RepairedWear", Tweak.SaveType.Career);

    /// <summary>
    /// Three QR_ strings and one QR_ int. Laps are numeric while tier, difficulty and weather are
    /// text.
    /// </summary>
    public static StringTweak _QR_Tier = Tweaks.Predefine<StringTweak>("QR_Tier", Tweak.SaveType.Career);
    public static StringTweak _QR_Diff = Tweaks.Predefine<StringTweak>("QR_Diff", Tweak.SaveType.Career);
    public static StringTweak _QR_Weather = Tweaks.Predefine<StringTweak>("QR_Weather", Tweak.SaveType.Career);
    public static IntTweak _QR_Laps = Tweaks.Predefine<IntTweak>("QR_Laps", Tweak.SaveType.Career);

    /// <summary>
    /// Front and rear wing are ints. The total impact damage accumulates as a float.
    /// </summary>
    public static IntTweak _FrontWing = Tweaks.Predefine<IntTweak>("FrontWing", Tweak.SaveType.Career);
    public static IntTweak _RearWing = Tweaks.Predefine<IntTweak>("RearWing", Tweak.SaveType.Career);
    public static FloatTweak _TotalRaceImpactDamage = Tweaks.Predefine<FloatTweak>("TotalRaceImpactDamage", Tweak.SaveType.Career);

    /// <summary>
    /// Three weather phase ints (early, mid, late) and two float change points are independent
    /// keys.
    /// </summary>
    public static IntTweak _EarlyWeather = Tweaks.Predefine<IntTweak>("EarlyWeather", Tweak.SaveType.Career);
    public static IntTweak _MidWeather = Tweaks.Predefine<IntTweak>("MidWeather", Tweak.SaveType.Career);
    public static IntTweak _LateWeather = Tweaks.Predefine<IntTweak>("LateWeather", Tweak.SaveType.Career);
    public static FloatTweak _FirstWeatherChange = Tweaks.Predefine<FloatTweak>("FirstWeatherChange", Tweak.SaveType.Career);
    public static FloatTweak _SecondWeatherChange = Tweaks.Predefine<FloatTweak>("SecondWeatherChange", Tweak.SaveType.Career);

    /// <summary>
    /// Four racing-line option ints numbered from 1.
    /// </summary>
    public static IntTweak _RacingLineOpt1 = Tweaks.Predefine<IntTweak>("RacingLineOpt1", Tweak.SaveType.Career);
    public static IntTweak _RacingLineOpt2 = Tweaks.Predefine<IntTweak>("RacingLineOpt2", Tweak.SaveType.Career);
    public static IntTweak _RacingLineOpt3 = Tweaks.Predefine<IntTweak>("RacingLineOpt3", Tweak.SaveType.Career);
    public static IntTweak _RacingLineOpt4 = Tweaks.Predefine<IntTweak>("RacingLineOpt4", Tweak.SaveType.Career);

    /// <summary>
    /// Tyres, pit strategy and laps hint are strings. The hint's colour is the separate ColorTweak
    /// "LapsHintCol".
    /// </summary>
    public static StringTweak _RaceTyres = Tweaks.Predefine<StringTweak>("RaceTyres", Tweak.SaveType.Career);
    public static StringTweak _PitStrategy = Tweaks.Predefine<StringTweak>("PitStrategy", Tweak.SaveType.Career);
    public static StringTweak _LapsHint = Tweaks.Predefine<StringTweak>("LapsHint", Tweak.SaveType.Career);

    /// <summary>
    /// The results tab, league and previous league are strings. The season number is an int.
    /// </summary>
    public static StringTweak _ResultsTab = Tweaks.Predefine<StringTweak>("ResultsTab", Tweak.SaveType.Career);
    public static StringTweak _League = Tweaks.Predefine<StringTweak>("League", Tweak.SaveType.Career);
    public static StringTweak _PrevLeague = Tweaks.Predefine<StringTweak>("PrevLeague", Tweak.SaveType.Career);
    public static IntTweak _Season = Tweaks.Predefine<IntTweak>("Season", Tweak.SaveType.Career);

    /// <summary>
    /// Tabs and emotion are stored as text keys, like the other tab strings in this block.
    /// </summary>
    public static StringTweak _EngineerName = Tweaks.Predefine<StringTweak>("EngineerName", Tweak.SaveType.Career);
    public static StringTweak _AchTab = Tweaks.Predefine<StringTweak>("AchTab", Tweak.SaveType.Career);
    public static StringTweak _PlayerEmotion = Tweaks.Predefine<StringTweak>("PlayerEmotion", Tweak.SaveType.Career);
    public static StringTweak _CompareTab = Tweaks.Predefine<StringTweak>("CompareTab", Tweak.SaveType.Career);
    public static StringTweak _StaffTab = Tweaks.Predefine<StringTweak>("StaffTab", Tweak.SaveType.Career);

    /// <summary>
    /// Team name, championship position, helmet and upgrade page are all strings. The championship
    /// position is therefore text, not a number.
    /// </summary>
    public static StringTweak _TeamName = Tweaks.Predefine<StringTweak>("TeamName", Tweak.SaveType.Career);
    public static StringTweak _TeamChampPos = Tweaks.Predefine<StringTweak>("TeamChampPos", Tweak.SaveType.Career);
    public static StringTweak _Helmet = Tweaks.Predefine<StringTweak>("Helmet", Tweak.SaveType.Career);
    public static StringTweak _UpgradePage = Tweaks.Predefine<StringTweak>("UpgradePage", Tweak.SaveType.Career);

    public static StringTweak _DebugFace = Tweaks.Predefine<StringTweak>("DebugFace", Tweak.SaveType.Career);
    public static StringTweak _BGFlag = Tweaks.Predefine<StringTweak>("BGFlag", Tweak.SaveType.Career);

    /// <summary>
    /// Profile name strings complement the profile ints at ProfileHair onward. The name and the
    /// index for the same feature are separate keys, so writing one does not update the other here.
    /// </summary>
    public static StringTweak _ProfileHairName = Tweaks.Predefine<StringTweak>("ProfileHairName", Tweak.SaveType.Career);
    public static IntTweak _ProfileHairColour = Tweaks.Predefine<IntTweak>("ProfileHairColour", Tweak.SaveType.Career);
    public static StringTweak _ProfileHairColourName = Tweaks.Predefine<StringTweak>("ProfileHairColourName", Tweak.SaveType.Career);
    public static StringTweak _ProfileFacialHairName = Tweaks.Predefine<StringTweak>("ProfileFacialHairName", Tweak.SaveType.Career);
    public static StringTweak _ProfileAccessoryName = Tweaks.Predefine<StringTweak>("ProfileAccessoryName", Tweak.SaveType.Career);
    public static StringTweak _ProfileAccessory2Name = Tweaks.Predefine<StringTweak>("ProfileAccessory2Name", Tweak.SaveType.Career);
    public static StringTweak _ProfileHelmetString = Tweaks.Predefine<StringTweak>("ProfileHelmetString", Tweak.SaveType.Career);

    /// <summary>
    /// The active track and the best and worst dry tyre choices are strings.
    /// </summary>
    public static StringTweak _ActiveTrack = Tweaks.Predefine<StringTweak>("ActiveTrack", Tweak.SaveType.Career);
    public static StringTweak _BestDryTyreChoice = Tweaks.Predefine<StringTweak>("BestDryTyreChoice", Tweak.SaveType.Career);
    public static StringTweak _WorstDryTyreChoice = Tweaks.Predefine<StringTweak>("WorstDryTyreChoice", Tweak.SaveType.Career);

    /// <summary>
    /// The dry-track wear modifier and the early, mid and late rain chances are Career-category
    /// floats. The None-category mid and late rain strings are separate keys.
    /// </summary>
    public static FloatTweak _DryTrackWearModifier = Tweaks.Predefine<FloatTweak>("DryTrackWearModifier", Tweak.SaveType.Career);
    public static FloatTweak _RainChanceEarly = Tweaks.Predefine<FloatTweak>("RainChanceEarly", Tweak.SaveType.Career);
    public static FloatTweak _RainChanceMid = Tweaks.Predefine<FloatTweak>("RainChanceMid", Tweak.SaveType.Career);
    public static FloatTweak _RainChanceLate = Tweaks.Predefine<FloatTweak>("RainChanceLate", Tweak.SaveType.Career);

    /// <summary>
    /// Bux is the only Career-category money entry passed through MakeDelimited. UpgradeCost beside
    /// it is a plain IntTweak.
    /// </summary>
    public static IntTweak _UpgradeCost = Tweaks.Predefine<IntTweak>("UpgradeCost", Tweak.SaveType.Career);
    public static IntTweak _Bux = (IntTweak)Tweaks.Predefine<IntTweak>("Bux", Tweak.SaveType.Career).MakeDelimited();

    /// <summary>
    /// The next tip and upgrades bought are Career ints.
    /// </summary>
    public static IntTweak _NextTip = Tweaks.Predefine<IntTweak>("NextTip", Tweak.SaveType.Career);

    public static IntTweak _UpgradesBought = Tweaks.Predefine<IntTweak>("UpgradesBought", Tweak.SaveType.Career);

    /// <summary>
    /// The number of season events and the number completed are two independent ints. Nothing here
    /// bounds the completed count by the total.
    /// </summary>
    public static IntTweak _GPEventsInSeason = Tweaks.Predefine<IntTweak>("GPEventsInSeason", Tweak.SaveType.Career);
    public static IntTweak _GPEventsInSeasonComplete = Tweaks.Predefine<IntTweak>("GPEventsInSeasonComplete", Tweak.SaveType.Career);

    /// <summary>
    /// Installed tiers for the four components. The installed levels further down are separate
    /// keys.
    /// </summary>
    public static IntTweak _InstalledSuspensionTier = Tweaks.Predefine<IntTweak>("InstalledSuspensionTier", Tweak.SaveType.Career);
    public static IntTweak _InstalledBrakesTier = Tweaks.Predefine<IntTweak>("InstalledBrakesTier", Tweak.SaveType.Career);
    public static IntTweak _InstalledEngineTier = Tweaks.Predefine<IntTweak>("InstalledEngineTier", Tweak.SaveType.Career);
    public static IntTweak _InstalledGearboxTier = Tweaks.Predefine<IntTweak>("InstalledGearboxTier", Tweak.SaveType.Career);

    /// <summary>
    /// CarLevel is an int, distinct from "CarUpgradeLevel" below.
    /// </summary>
    public static IntTweak _CarLevel = Tweaks.Predefine<IntTweak>("CarLevel", Tweak.SaveType.Career);

    /// <summary>
    /// The upgrade percentage is kept as text, while the in-progress count is an int.
    /// </summary>
    public static StringTweak _UpgradePercent = Tweaks.Predefine<StringTweak>("UpgradePercent", Tweak.SaveType.Career);
    public static IntTweak _UpgradesInProgress = Tweaks.Predefine<IntTweak>("UpgradesInProgress", Tweak.SaveType.Career);

    /// <summary>
    /// The upgrade remaining and finished counters are ints. The par tier and its low and high
    /// upper and lower bounds are five ints with no ordering enforced here.
    /// </summary>
    public static IntTweak _UpgradeRemaining = Tweaks.Predefine<IntTweak>("UpgradeRemaining", Tweak.SaveType.Career);
    public static IntTweak _UpgradeFinished = Tweaks.Predefine<IntTweak>("UpgradeFinished", Tweak.SaveType.Career);
    public static IntTweak _ParTier = Tweaks.Predefine<IntTweak>("ParTier", Tweak.SaveType.Career);
    public static IntTweak _ParTierLowUpper = Tweaks.Predefine<IntTweak>("ParTierLowUpper", Tweak.SaveType.Career);
    public static IntTweak _ParTierLowLower = Tweaks.Predefine<IntTweak>("ParTierLowLower", Tweak.SaveType.Career);
    public static IntTweak _ParTierHighUpper = Tweaks.Predefine<IntTweak>("ParTierHighUpper", Tweak.SaveType.Career);
    public static IntTweak _ParTierHighLower = Tweaks.Predefine<IntTweak>("ParTierHighLower", Tweak.SaveType.Career);

    /// <summary>
    /// The car upgrade level plus per-component installed levels are five int keys.
    /// </summary>
    public static IntTweak _CarUpgradeLevel = Tweaks.Predefine<IntTweak>("CarUpgradeLevel", Tweak.SaveType.Career);
    public static IntTweak _InstalledSuspensionLevel = Tweaks.Predefine<IntTweak>("InstalledSuspensionLevel", Tweak.SaveType.Career);
    public static IntTweak _InstalledBrakesLevel = Tweaks.Predefine<IntTweak>("InstalledBrakesLevel", Tweak.SaveType.Career);
    public static IntTweak _InstalledEngineLevel = Tweaks.Predefine<IntTweak>("InstalledEngineLevel", Tweak.SaveType.Career);
    public static IntTweak _InstalledGearboxLevel = Tweaks.Predefine<IntTweak>("InstalledGearboxLevel", Tweak.SaveType.Career);

    /// <summary>
    /// Workforce and minion counts are ints, while the combined avail/busy entry is a string. These
    /// declarations do not keep the string in step with the counts.
    /// </summary>
    public static IntTweak _Workforce = Tweaks.Predefine<IntTweak>("Workforce", Tweak.SaveType.Career);
    public static IntTweak _MinionsAvail = Tweaks.Predefine<IntTweak>("MinionsAvail", Tweak.SaveType.Career);
    public static IntTweak _MinionsBusy = Tweaks.Predefine<IntTweak>("MinionsBusy", Tweak.SaveType.Career);
    public static StringTweak _MinionsAvailBusy = Tweaks.Predefine<StringTweak>("MinionsAvailBusy", Tweak.SaveType.Career);
    public static IntTweak _MinionsTotal = Tweaks.Predefine<IntTweak>("MinionsTotal", Tweak.SaveType.Career);

    /// <summary>
    /// Custom helmet and garage flags or positions are Career ints.
    /// </summary>
    public static IntTweak _CustomHelmet = Tweaks.Predefine<IntTweak>("CustomHelmet", Tweak.SaveType.Career);
    public static IntTweak _GarageCameraPos = Tweaks.Predefine<IntTweak>("GarageCameraPos", Tweak.SaveType.Career);
    public static IntTweak _GarageActive = Tweaks.Predefine<IntTweak>("GarageActive", Tweak.SaveType.Career);
    public static IntTweak _GarageStaff = Tweaks.Predefine<IntTweak>("GarageStaff", Tweak.SaveType.Career);
    public static IntTweak _GarageCars = Tweaks.Predefine<IntTweak>("GarageCars", Tweak.SaveType.Career);
    public static IntTweak _MultiplayerCars = Tweaks.Predefine<IntTweak>("MultiplayerCars", Tweak.SaveType.Career);

    /// <summary>
    /// Profile appearance indices are ints. The matching name strings are declared separately
    /// above.
    /// </summary>
    public static IntTweak _ProfileHair = Tweaks.Predefine<IntTweak>("ProfileHair", Tweak.SaveType.Career);
    public static IntTweak _ProfileFacialHair = Tweaks.Predefine<IntTweak>("ProfileFacialHair", Tweak.SaveType.Career);
    public static IntTweak _ProfileAccessory = Tweaks.Predefine<IntTweak>("ProfileAccessory", Tweak.SaveType.Career);
    public static IntTweak _ProfileAccessory2 = Tweaks.Predefine<IntTweak>("ProfileAccessory2", Tweak.SaveType.Career);
    public static IntTweak _ProfileHelmet = Tweaks.Predefine<IntTweak>("ProfileHelmet", Tweak.SaveType.Career);

    /// <summary>
    /// Two car colour indices, A and B, each its own int key.
    /// </summary>
    public static IntTweak _ProfileCarColIndexA = Tweaks.Predefine<IntTweak>("ProfileCarColIndexA", Tweak.SaveType.Career);
    public static IntTweak _ProfileCarColIndexB = Tweaks.Predefine<IntTweak>("ProfileCarColIndexB", Tweak.SaveType.Career);

    /// <summary>
    /// Skin and attire are ints, and the attire also has a string form under its own key.
    /// </summary>
    public static IntTweak _ProfileSkin = Tweaks.Predefine<IntTweak>("ProfileSkin", Tweak.SaveType.Career);
    public static IntTweak _ProfileAttire = Tweaks.Predefine<IntTweak>("ProfileAttire", Tweak.SaveType.Career);
    public static StringTweak _ProfileAttireString = Tweaks.Predefine<StringTweak>("ProfileAttireString", Tweak.SaveType.Career);

    /// <summary>
    /// The bundle flag and two tab indices are Career ints.
    /// </summary>
    public static IntTweak _NewBundle = Tweaks.Predefine<IntTweak>("NewBundle", Tweak.SaveType.Career);
    public static IntTweak _BodyTab = Tweaks.Predefine<IntTweak>("BodyTab", Tweak.SaveType.Career);
    public static IntTweak _CompareStaffTab = Tweaks.Predefine<IntTweak>("CompareStaffTab", Tweak.SaveType.Career);

    /// <summary>
    /// The target is an int and the outcome is a string.
    /// </summary>
    public static IntTweak _ShadyTarget = Tweaks.Predefine<IntTweak>("ShadyTarget", Tweak.SaveType.Career);
    public static StringTweak _ShadyOutcome = Tweaks.Predefine<StringTweak>("ShadyOutcome", Tweak.SaveType.Career);

    /// <summary>
    /// Tank capacity and starting contents are floats, while the percentage is text. Nothing in
    /// these declarations computes the percentage from the two floats.
    /// </summary>
    public static FloatTweak _FuelTankCapacity = Tweaks.Predefine<FloatTweak>("FuelTankCapacity", Tweak.SaveType.Career);
    public static FloatTweak _FuelTankStartingContents = Tweaks.Predefine<FloatTweak>("FuelTankStartingContents", Tweak.SaveType.Career);
    public static StringTweak _FuelTankPercentage = Tweaks.Predefine<StringTweak>("FuelTankPercentage", Tweak.SaveType.Career);

    /// <summary>
    /// This is the only ColorTweak in this file. It holds the colour for the "LapsHint" text.
    /// </summary>
    public static ColorTweak _LapsHintCol = Tweaks.Predefine<ColorTweak>("LapsHintCol", Tweak.SaveType.Career);

    /// <summary>
    /// The last button pressed is stored as an int.
    /// </summary>
    public static IntTweak _ButtonPressed = Tweaks.Predefine<IntTweak>("ButtonPressed", Tweak.SaveType.Career);

    /// <summary>
    /// The fuel fraction leads a run of vehicle stat floats that mostly come as Min, Max and Actual
    /// triples for top speed, acceleration, handling, braking, efficiency and overall. Reliability
    /// uses Max, Actual and Worn instead. No bounds link a triple's members here.
    /// </summary>
    public static FloatTweak _FuelFraction = Tweaks.Predefine<FloatTweak>("FuelFraction", Tweak.SaveType.Career);
    public static FloatTweak _VehicleTopSpeedMin = Tweaks.Predefine<FloatTweak>("VehicleTopSpeedMin", Tweak.SaveType.Career);
    public static FloatTweak _VehicleTopSpeedMax = Tweaks.Predefine<FloatTweak>("VehicleTopSpeedMax", Tweak.SaveType.Career);
    public static FloatTweak _VehicleTopSpeedActual = Tweaks.Predefine<FloatTweak>("VehicleTopSpeedActual", Tweak.SaveType.Career);
    public static FloatTweak _VehicleAccelerationMin = Tweaks.Predefine<FloatTweak>("VehicleAccelerationMin", Tweak.SaveType.Career);
    public static FloatTweak _VehicleAccelerationMax = Tweaks.Predefine<FloatTweak>("VehicleAccelerationMax", Tweak.SaveType.Career);
    public static FloatTweak _VehicleAccelerationActual = Tweaks.Predefine<FloatTweak>("VehicleAccelerationActual", Tweak.SaveType.Career);
    public static FloatTweak _VehicleHandlingMin = Tweaks.Predefine<FloatTweak>("VehicleHandlingMin", Tweak.SaveType.Career);
    public static FloatTweak _VehicleHandlingMax = Tweaks.Predefine<FloatTweak>("VehicleHandlingMax", Tweak.SaveType.Career);
    public static FloatTweak _VehicleHandlingActual = Tweaks.Predefine<FloatTweak>("VehicleHandlingActual", Tweak.SaveType.Career);
    public static FloatTweak _VehicleBrakingMin = Tweaks.Predefine<FloatTweak>("VehicleBrakingMin", Tweak.SaveType.Career);
    public static FloatTweak _VehicleBrakingMax = Tweaks.Predefine<FloatTweak>("VehicleBrakingMax", Tweak.SaveType.Career);
    public static FloatTweak _VehicleBrakingActual = Tweaks.Predefine<FloatTweak>("VehicleBrakingActual", Tweak.SaveType.Career);
    public static FloatTweak _VehicleReliabilityMax = Tweaks.Predefine<FloatTweak>("VehicleReliabilityMax", Tweak.SaveType.Career);
    public static FloatTweak _VehicleReliabilityActual = Tweaks.Predefine<FloatTweak>("VehicleReliabilityActual", Tweak.SaveType.Career);
    public static FloatTweak _VehicleReliabilityWorn = Tweaks.Predefine<FloatTweak>("VehicleReliabilityWorn", Tweak.SaveType.Career);
    public static FloatTweak _VehicleEfficiencyMin = Tweaks.Predefine<FloatTweak>("VehicleEfficiencyMin", Tweak.SaveType.Career);
    public static FloatTweak _VehicleEfficiencyMax = Tweaks.Predefine<FloatTweak>("VehicleEfficiencyMax", Tweak.SaveType.Career);
    public static FloatTweak _VehicleEfficiencyActual = Tweaks.Predefine<FloatTweak>("VehicleEfficiencyActual", Tweak.SaveType.Career);
    public static FloatTweak _VehicleOverallMin = Tweaks.Predefine<FloatTweak>("VehicleOverallMin", Tweak.SaveType.Career);
    public static FloatTweak _VehicleOverallMax = Tweaks.Predefine<FloatTweak>("VehicleOverallMax", Tweak.SaveType.Career);
    public static FloatTweak _VehicleOverallActual = Tweaks.Predefine<FloatTweak>("VehicleOverallActual", Tweak.SaveType.Career);
    /// <summary>
    /// The fuel-related lap speed hint and current fuel level are floats, separate from
    /// FuelFraction above.
    /// </summary>
    public static FloatTweak _FuelRelatedLapSpeedHint = Tweaks.Predefine<FloatTweak>("FuelRelatedLapSpeedHint", Tweak.SaveType.Career);
    public static FloatTweak _CurrentFuelLevel = Tweaks.Predefine<FloatTweak>("CurrentFuelLevel", Tweak.SaveType.Career);

    /// <summary>
    /// The in-race contact value is a float. After it, each of the four components gets Worn,
    /// Potential and Full reliability floats, twelve keys in all.
    /// </summary>
    public static FloatTweak _InRaceContactControversy = Tweaks.Predefine<FloatTweak>("InRaceContactControversy", Tweak.SaveType.Career);
    public static FloatTweak _EngineReliabilityWorn = Tweaks.Predefine<FloatTweak>("EngineReliabilityWorn", Tweak.SaveType.Career);
    public static FloatTweak _SuspensionReliabilityWorn = Tweaks.Predefine<FloatTweak>("SuspensionReliabilityWorn", Tweak.SaveType.Career);
    public static FloatTweak _BrakesReliabilityWorn = Tweaks.Predefine<FloatTweak>("BrakesReliabilityWorn", Tweak.SaveType.Career);
    public static FloatTweak _GearboxReliabilityWorn = Tweaks.Predefine<FloatTweak>("GearboxReliabilityWorn", Tweak.SaveType.Career);
    public static FloatTweak _EngineReliabilityPotential = Tweaks.Predefine<FloatTweak>("EngineReliabilityPotential", Tweak.SaveType.Career);
    public static FloatTweak _SuspensionReliabilityPotential = Tweaks.Predefine<FloatTweak>("SuspensionReliabilityPotential", Tweak.SaveType.Career);
    public static FloatTweak _BrakesReliabilityPotential = Tweaks.Predefine<FloatTweak>("BrakesReliabilityPotential", Tweak.SaveType.Career);
    public static FloatTweak _GearboxReliabilityPotential = Tweaks.Predefine<FloatTweak>("GearboxReliabilityPotential", Tweak.SaveType.Career);
    public static FloatTweak _EngineReliabilityFull = Tweaks.Predefine<FloatTweak>("EngineReliabilityFull", Tweak.SaveType.Career);
    public static FloatTweak _SuspensionReliabilityFull = Tweaks.Predefine<FloatTweak>("SuspensionReliabilityFull", Tweak.SaveType.Career);
    public static FloatTweak _BrakesReliabilityFull = Tweaks.Predefine<FloatTweak>("BrakesReliabilityFull", Tweak.SaveType.Career);
    public static FloatTweak _GearboxReliabilityFull = Tweaks.Predefine<FloatTweak>("GearboxReliabilityFull", Tweak.SaveType.Career);

    /// <summary>
    /// The season race count is an int, the progress is a string, and the progress fraction is a
    /// float. These are three keys and three types for related data, with no link kept by these
    /// declarations.
    /// </summary>
    public static IntTweak _SeasonRaces = Tweaks.Predefine<IntTweak>("SeasonRaces", Tweak.SaveType.Career);
    public static StringTweak _SeasonProgress = Tweaks.Predefine<StringTweak>("SeasonProgress", Tweak.SaveType.Career);
    public static FloatTweak _SeasonProgressFrac = Tweaks.Predefine<FloatTweak>("SeasonProgressFrac", Tweak.SaveType.Career);

    /// <summary>
    /// Season and career stats are paired keys. Counts and winnings are ints, averages and recent
    /// form are strings, and total placements are ints.
    /// </summary>
    public static IntTweak _CareerRaces = Tweaks.Predefine<IntTweak>("CareerRaces", Tweak.SaveType.Career);
    public static IntTweak _SeasonWins = Tweaks.Predefine<IntTweak>("SeasonWins", Tweak.SaveType.Career);
    public static IntTweak _CareerWins = Tweaks.Predefine<IntTweak>("CareerWins", Tweak.SaveType.Career);
    public static IntTweak _CareerGold = Tweaks.Predefine<IntTweak>("CareerGold", Tweak.SaveType.Career);
    public static IntTweak _CareerSilver = Tweaks.Predefine<IntTweak>("CareerSilver", Tweak.SaveType.Career);
    public static IntTweak _CareerBronze = Tweaks.Predefine<IntTweak>("CareerBronze", Tweak.SaveType.Career);
    public static IntTweak _SeasonPodiums = Tweaks.Predefine<IntTweak>("SeasonPodiums", Tweak.SaveType.Career);
    public static IntTweak _CareerPodiums = Tweaks.Predefine<IntTweak>("CareerPodiums", Tweak.SaveType.Career);
    public static IntTweak _SeasonWinnings = Tweaks.Predefine<IntTweak>("SeasonWinnings", Tweak.SaveType.Career);
    public static IntTweak _CareerWinnings = Tweaks.Predefine<IntTweak>("CareerWinnings", Tweak.SaveType.Career);
    public static StringTweak _SeasonAverage = Tweaks.Predefine<StringTweak>("SeasonAverage", Tweak.SaveType.Career);
    public static StringTweak _CareerAverage = Tweaks.Predefine<StringTweak>("CareerAverage", Tweak.SaveType.Career);
    public static StringTweak _RecentForm = Tweaks.Predefine<StringTweak>("RecentForm", Tweak.SaveType.Career);
    public static IntTweak _SeasonTotalPlacement = Tweaks.Predefine<IntTweak>("SeasonTotalPlacement", Tweak.SaveType.Career);
    public static IntTweak _CareerTotalPlacement = Tweaks.Predefine<IntTweak>("CareerTotalPlacement", Tweak.SaveType.Career);

    /// <summary>
    /// The cursor visibility flag is a Career int.
    /// </summary>
    public static IntTweak _CursorVisible = Tweaks.Predefine<IntTweak>("CursorVisible", Tweak.SaveType.Career);

    /// <summary>
    /// Race and sponsor rewards each have a raw key and a "Display" key, neither passed through
    /// MakeDelimited. The podium and promotion bonuses are ints, and the placement ordinal is text.
    /// </summary>
    public static IntTweak _PressToContinue = Tweaks.Predefine<IntTweak>("PressToContinue", Tweak.SaveType.Career);
    public static IntTweak _RaceReward = Tweaks.Predefine<IntTweak>("RaceReward", Tweak.SaveType.Career);
    public static IntTweak _RaceRewardDisplay = Tweaks.Predefine<IntTweak>("RaceRewardDisplay", Tweak.SaveType.Career);
    public static IntTweak _SponsorReward = Tweaks.Predefine<IntTweak>("SponsorReward", Tweak.SaveType.Career);
    public static IntTweak _SponsorRewardDisplay = Tweaks.Predefine<IntTweak>("SponsorRewardDisplay", Tweak.SaveType.Career);
    public static IntTweak _PodiumBonus = Tweaks.Predefine<IntTweak>("PodiumBonus", Tweak.SaveType.Career);
    public static IntTweak _PromotionBonus = Tweaks.Predefine<IntTweak>("PromotionBonus", Tweak.SaveType.Career);
    public static StringTweak _RacePlacementOrdinal = Tweaks.Predefine<StringTweak>("RacePlacementOrdinal", Tweak.SaveType.Career);

    /// <summary>
    /// The income total and dividends are independent ints. Nothing here sums one into the other.
    /// </summary>
    public static IntTweak _IncomeTotal = Tweaks.Predefine<IntTweak>("IncomeTotal", Tweak.SaveType.Career);
    public static IntTweak _Dividends = Tweaks.Predefine<IntTweak>("Dividends", Tweak.SaveType.Career);

    /// <summary>
    /// The race goal is text. The sponsor and option IDs, four history ints and the last player
    /// result are ints.
    /// </summary>
    public static StringTweak _RaceGoal = Tweaks.Predefine<StringTweak>("RaceGoal", Tweak.SaveType.Career);
    public static IntTweak _SponsorID = Tweaks.Predefine<IntTweak>("SponsorID", Tweak.SaveType.Career);
    public static IntTweak _Option1ID = Tweaks.Predefine<IntTweak>("Option1ID", Tweak.SaveType.Career);
    public static IntTweak _Option2ID = Tweaks.Predefine<IntTweak>("Option2ID", Tweak.SaveType.Career);
    public static IntTweak _History1 = Tweaks.Predefine<IntTweak>("History1", Tweak.SaveType.Career);
    public static IntTweak _History2 = Tweaks.Predefine<IntTweak>("History2", Tweak.SaveType.Career);
    public static IntTweak _History3 = Tweaks.Predefine<IntTweak>("History3", Tweak.SaveType.Career);
    public static IntTweak _History4 = Tweaks.Predefine<IntTweak>("History4", Tweak.SaveType.Career);
    public static IntTweak _LastPlayerResult = Tweaks.Predefine<IntTweak>("LastPlayerResult", Tweak.SaveType.Career);

    /// <summary>
    /// Preview and selection are separate keys for the bodyshell and the pattern.
    /// </summary>
    public static IntTweak _PreviewBodyShell = Tweaks.Predefine<IntTweak>("PreviewBodyShell", Tweak.SaveType.Career);
    public static IntTweak _PreviewBodyShellPattern = Tweaks.Predefine<IntTweak>("PreviewBodyShellPattern", Tweak.SaveType.Career);
    public static IntTweak _BodyshellSelection = Tweaks.Predefine<IntTweak>("BodyshellSelection", Tweak.SaveType.Career);
    public static IntTweak _PatternSelection = Tweaks.Predefine<IntTweak>("PatternSelection", Tweak.SaveType.Career);

    /// <summary>
    /// The repair cost and deduction are plain ints. RepairReductionDisplay goes through
    /// MakeDelimited and is cast back to IntTweak.
    /// </summary>
    public static IntTweak _RepairAllCost = Tweaks.Predefine<IntTweak>("RepairAllCost", Tweak.SaveType.Career);
    public static IntTweak _RepairDeduction = Tweaks.Predefine<IntTweak>("RepairDeduction", Tweak.SaveType.Career);
    public static IntTweak _RepairReductionDisplay = (IntTweak)Tweaks.Predefine<IntTweak>("RepairReductionDisplay", Tweak.SaveType.Career).MakeDelimited();

    /// <summary>
    /// Interview and news sources are strings. The shared button flag is an int.
    /// </summary>
    public static StringTweak _InterviewSource = Tweaks.Predefine<StringTweak>("InterviewSource", Tweak.SaveType.Career);
    public static StringTweak _NewsSource = Tweaks.Predefine<StringTweak>("NewsSource", Tweak.SaveType.Career);
    public static IntTweak _InterviewNewsButton = Tweaks.Predefine<IntTweak>("InterviewNewsButton", Tweak.SaveType.Career);

    /// <summary>
    /// The interview fallout is text, with two rival ints beside it.
    /// </summary>
    public static StringTweak _InterviewFallout = Tweaks.Predefine<StringTweak>("InterviewFallout", Tweak.SaveType.Career);
    public static IntTweak _InterviewFalloutRival1 = Tweaks.Predefine<IntTweak>("InterviewFalloutRival1", Tweak.SaveType.Career);
    public static IntTweak _InterviewFalloutRival2 = Tweaks.Predefine<IntTweak>("InterviewFalloutRival2", Tweak.SaveType.Career);

    /// <summary>
    /// The phone fallout, caller and perk are strings, and the button set and relationship flags
    /// are ints. The four option texts are numbered 1 to 4.
    /// </summary>
    public static StringTweak _PhoneCallFallout = Tweaks.Predefine<StringTweak>("PhoneCallFallout", Tweak.SaveType.Career);
    public static StringTweak _PhoneFalloutCaller = Tweaks.Predefine<StringTweak>("PhoneFalloutCaller", Tweak.SaveType.Career);
    public static StringTweak _RequestFalloutPerk = Tweaks.Predefine<StringTweak>("RequestFalloutPerk", Tweak.SaveType.Career);
    public static IntTweak _PhoneButtonSet = Tweaks.Predefine<IntTweak>("PhoneButtonSet", Tweak.SaveType.Career);
    public static IntTweak _PhoneShowRel = Tweaks.Predefine<IntTweak>("PhoneShowRel", Tweak.SaveType.Career);
    public static StringTweak _PhoneOpt1 = Tweaks.Predefine<StringTweak>("PhoneOpt1", Tweak.SaveType.Career);
    public static StringTweak _PhoneOpt2 = Tweaks.Predefine<StringTweak>("PhoneOpt2", Tweak.SaveType.Career);
    public static StringTweak _PhoneOpt3 = Tweaks.Predefine<StringTweak>("PhoneOpt3", Tweak.SaveType.Career);
    public static StringTweak _PhoneOpt4 = Tweaks.Predefine<StringTweak>("PhoneOpt4", Tweak.SaveType.Career);

    /// <summary>
    /// These three ClassTweak entries pass no SaveType argument, so their category comes from
    /// whatever overload or default Predefine uses. Two of them share the TeamData type argument
    /// but are distinct keys.
    /// </summary>
    public static ClassTweak<RaceData> _RaceData = Tweaks.Predefine<ClassTweak<RaceData>>("RaceData");
    public static ClassTweak<TeamData> _PlayerTeamData = Tweaks.Predefine<ClassTweak<TeamData>>("PlayerTeamData");
    public static ClassTweak<TeamData> _AngriestRival = Tweaks.Predefine<ClassTweak<TeamData>>("AngriestRival");

    /// <summary>
    /// The contract offer duration and value are Career ints.
    /// </summary>
    public static IntTweak _ContractOfferDuration = Tweaks.Predefine<IntTweak>("ContractOfferDuration", Tweak.SaveType.Career);
    public static IntTweak _ContractOfferValue = Tweaks.Predefine<IntTweak>("ContractOfferValue", Tweak.SaveType.Career);

    /// <summary>
    /// Sponsor goals completed and goals completed are two separate counts.
    /// </summary>
    public static IntTweak _SponsorGoalsComplete = Tweaks.Predefine<IntTweak>("SponsorGoalsComplete", Tweak.SaveType.Career);
    public static IntTweak _GoalsComplete = Tweaks.Predefine<IntTweak>("GoalsComplete", Tweak.SaveType.Career);

    /// <summary>
    /// The league ladder footer, sponsor details and target component: two ints and a string.
    /// </summary>
    public static IntTweak _LeagueLadderFooter = Tweaks.Predefine<IntTweak>("LeagueLadderFooter", Tweak.SaveType.Career);

    public static IntTweak _SponsorDetails = Tweaks.Predefine<IntTweak>("SponsorDetails", Tweak.SaveType.Career);
    public static StringTweak _SponsorTargetComponent = Tweaks.Predefine<StringTweak>("SponsorTargetComponent", Tweak.SaveType.Career);

    /// <summary>
    /// Ten race-position strings numbered 1 to 10. The digit is part of the key, so
    /// "RacePosition10" is its own entry and not a continuation of "RacePosition1".
    /// </summary>
    public static StringTweak _RacePosition1 = Tweaks.Predefine<StringTweak>("RacePosition1", Tweak.SaveType.Career);
    public static StringTweak _RacePosition2 = Tweaks.Predefine<StringTweak>("RacePosition2", Tweak.SaveType.Career);
    public static StringTweak _RacePosition3 = Tweaks.Predefine<StringTweak>("RacePosition3", Tweak.SaveType.Career);
    public static StringTweak _RacePosition4 = Tweaks.Predefine<StringTweak>("RacePosition4", Tweak.SaveType.Career);
    public static StringTweak _RacePosition5 = Tweaks.Predefine<StringTweak>("RacePosition5", Tweak.SaveType.Career);
    public static StringTweak _RacePosition6 = Tweaks.Predefine<StringTweak>("RacePosition6", Tweak.SaveType.Career);
    public static StringTweak _RacePosition7 = Tweaks.Predefine<StringTweak>("RacePosition7", Tweak.SaveType.Career);
    public static StringTweak _RacePosition8 = Tweaks.Predefine<StringTweak>("RacePosition8", Tweak.SaveType.Career);
    public static StringTweak _RacePosition9 = Tweaks.Predefine<StringTweak>("RacePosition9", Tweak.SaveType.Career);
    public static StringTweak _RacePosition10 = Tweaks.Predefine<StringTweak>("RacePosition10", Tweak.SaveType.Career);

    /// <summary>
    /// Camera and steer lean are floats.
    /// </summary>
    public static FloatTweak _CameraLean = Tweaks.Predefine<FloatTweak>("CameraLean", Tweak.SaveType.Career);
    public static FloatTweak _SteerLean = Tweaks.Predefine<FloatTweak>("SteerLean", Tweak.SaveType.Career);

    /// <summary>
    /// The selected globe location is an int, and the zoom is a float fraction.
    /// </summary>
    public static IntTweak _GlobeSelectedLoc = Tweaks.Predefine<IntTweak>("GlobeSelectedLoc", Tweak.SaveType.Career);
    public static FloatTweak _GlobeZoomFraction = Tweaks.Predefine<FloatTweak>("GlobeZoomFraction", Tweak.SaveType.Career);

    /// <summary>
    /// Promotion, trophy-tab and unlock entries. The last event key id and season outcome are
    /// strings, and the rest are ints.
    /// </summary>
    public static IntTweak _PromotionMsgOffered = Tweaks.Predefine<IntTweak>("PromotionMsgOffered", Tweak.SaveType.Career);
    public static IntTweak _PromotionSeqActive = Tweaks.Predefine<IntTweak>("PromotionSeqActive", Tweak.SaveType.Career);
    public static IntTweak _TrophyTab = Tweaks.Predefine<IntTweak>("TrophyTab", Tweak.SaveType.Career);
    public static StringTweak _LastEventKeyId = Tweaks.Predefine<StringTweak>("LastEventKeyId", Tweak.SaveType.Career);
    public static IntTweak _MaxLeagueUnlocked = Tweaks.Predefine<IntTweak>("MaxLeagueUnlocked", Tweak.SaveType.Career);
    public static IntTweak _ShownVictoryCredits = Tweaks.Predefine<IntTweak>("ShownVictoryCredits", Tweak.SaveType.Career);
    public static StringTweak _SeasonOutcome = Tweaks.Predefine<StringTweak>("SeasonOutcome", Tweak.SaveType.Career);

    /// <summary>
    /// Post-race lap times and per-role staff levels are ints. "Staff_Levelled_Up" keeps its
    /// underscores in the key.
    /// </summary>
    public static IntTweak _PostRaceLapTimes = Tweaks.Predefine<IntTweak>("PostRaceLapTimes", Tweak.SaveType.Career);
    public static IntTweak _EngineerLevel = Tweaks.Predefine<IntTweak>("EngineerLevel", Tweak.SaveType.Career);
    public static IntTweak _CommercialLevel = Tweaks.Predefine<IntTweak>("CommercialLevel", Tweak.SaveType.Career);
    public static IntTweak _PitCrewLevel = Tweaks.Predefine<IntTweak>("PitCrewLevel", Tweak.SaveType.Career);
    public static IntTweak _Staff_Levelled_Up = Tweaks.Predefine<IntTweak>("Staff_Levelled_Up", Tweak.SaveType.Career);

    /// <summary>
    /// A long run of first-time hint ints starts here. Each hint is its own key, so adding a hint
    /// means adding a field with a new string.
    /// </summary>
    public static IntTweak _FirstTimeHintModeSelect = Tweaks.Predefine<IntTweak>("FirstTimeHintModeSelect", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintSaveSlot = Tweaks.Predefine<IntTweak>("FirstTimeHintSaveSlot", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintDriverCreation = Tweaks.Predefine<IntTweak>("FirstTimeHintDriverCreation", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintRaceEvents = Tweaks.Predefine<IntTweak>("FirstTimeHintRaceEvents", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintPreraceCar = Tweaks.Predefine<IntTweak>("FirstTimeHintPreraceCar", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintPreraceUpgrade = Tweaks.Predefine<IntTweak>("FirstTimeHintPreraceUpgrade", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeStaffMiserable = Tweaks.Predefine<IntTweak>("FirstTimeStaffMiserable", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeStaffQuit = Tweaks.Predefine<IntTweak>("FirstTimeStaffQuit", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeExcessFuel = Tweaks.Predefine<IntTweak>("FirstTimeExcessFuel", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintMPPits = Tweaks.Predefine<IntTweak>("FirstTimeHintMPPits", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintQuickStart = Tweaks.Predefine<IntTweak>("FirstTimeHintQuickStart", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintUsingBoost = Tweaks.Predefine<IntTweak>("FirstTimeHintUsingBoost", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintAutoPits = Tweaks.Predefine<IntTweak>("FirstTimeHintAutoPits", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintPits = Tweaks.Predefine<IntTweak>("FirstTimeHintPits", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintPostRaceRewards = Tweaks.Predefine<IntTweak>("FirstTimeHintPostRaceRewards", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintPostRaceResults = Tweaks.Predefine<IntTweak>("FirstTimeHintPostRaceResults", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintAllTrophiesWon = Tweaks.Predefine<IntTweak>("FirstTimeHintAllTrophiesWon", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintPostRaceUpgrade = Tweaks.Predefine<IntTweak>("FirstTimeHintPostRaceUpgrade", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintPostRaceStaff = Tweaks.Predefine<IntTweak>("FirstTimeHintPostRaceStaff", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintPostRaceSponsor = Tweaks.Predefine<IntTweak>("FirstTimeHintPostRaceSponsor", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintPostRaceCustomise = Tweaks.Predefine<IntTweak>("FirstTimeHintPostRaceCustomise", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintPostRaceTrophies = Tweaks.Predefine<IntTweak>("FirstTimeHintPostRaceTrophies", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintPostRaceBuffs = Tweaks.Predefine<IntTweak>("FirstTimeHintPostRaceBuffs", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintPersonalBest = Tweaks.Predefine<IntTweak>("FirstTimeHintPersonalBest", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintPostRaceCareerStats = Tweaks.Predefine<IntTweak>("FirstTimeHintPostRaceCareerStats", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintPerksRefreshed = Tweaks.Predefine<IntTweak>("FirstTimeHintPerksRefreshed", Tweak.SaveType.Career);
    /// <summary>
    /// A non-hint flag placed inside the hint run. Its position affects only the order of
    /// initialization.
    /// </summary>
    public static IntTweak _HasRacedFullTrack = Tweaks.Predefine<IntTweak>("HasRacedFullTrack", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintDilemma = Tweaks.Predefine<IntTweak>("FirstTimeHintDilemma", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintMoneyRequest = Tweaks.Predefine<IntTweak>("FirstTimeHintMoneyRequest", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintInterview = Tweaks.Predefine<IntTweak>("FirstTimeHintInterview", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintMPSignIn = Tweaks.Predefine<IntTweak>("FirstTimeHintMPSignIn", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintMPEvents = Tweaks.Predefine<IntTweak>("FirstTimeHintMPEvents", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintMPPreRacePits = Tweaks.Predefine<IntTweak>("FirstTimeHintMPPreRacePits", Tweak.SaveType.Career);
    /// <summary>
    /// Numbered hint variants ("RaceEvents1", "RaceEvents2", "PostRaceUpgrade2") are keys distinct
    /// from their unnumbered bases declared above.
    /// </summary>
    public static IntTweak _FirstTimeHintRaceEvents1 = Tweaks.Predefine<IntTweak>("FirstTimeHintRaceEvents1", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintRaceEvents2 = Tweaks.Predefine<IntTweak>("FirstTimeHintRaceEvents2", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintPostRaceUpgrade2 = Tweaks.Predefine<IntTweak>("FirstTimeHintPostRaceUpgrade2", Tweak.SaveType.Career);
    /// <summary>
    /// The globe events unlock count and first-time tier, back and back-enabled flags are further
    /// Career ints.
    /// </summary>
    public static IntTweak _CareerGlobeEventsUnlocked = Tweaks.Predefine<IntTweak>("CareerGlobeEventsUnlocked", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeTierUnlocked = Tweaks.Predefine<IntTweak>("FirstTimeTierUnlocked", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeBack = Tweaks.Predefine<IntTweak>("FirstTimeBack", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeBackEnabled = Tweaks.Predefine<IntTweak>("FirstTimeBackEnabled", Tweak.SaveType.Career);
    /// <summary>
    /// Short-suffix hint flags. The suffix is part of each key string and is used here as written.
    /// </summary>
    public static IntTweak _FirstTimeHintTT = Tweaks.Predefine<IntTweak>("FirstTimeHintTT", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintCP = Tweaks.Predefine<IntTweak>("FirstTimeHintCP", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintEL = Tweaks.Predefine<IntTweak>("FirstTimeHintEL", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintRVL = Tweaks.Predefine<IntTweak>("FirstTimeHintRVL", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintGP = Tweaks.Predefine<IntTweak>("FirstTimeHintGP", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeHintMRR = Tweaks.Predefine<IntTweak>("FirstTimeHintMRR", Tweak.SaveType.Career);
    /// <summary>
    /// The prank fallout is text. The driver and relationship-call entries are ints.
    /// </summary>
    public static StringTweak _RivalPrankFallout = Tweaks.Predefine<StringTweak>("RivalPrankFallout", Tweak.SaveType.Career);
    public static IntTweak _RivalPrankDriver = Tweaks.Predefine<IntTweak>("RivalPrankDriver", Tweak.SaveType.Career);
    public static IntTweak _FirstTimeCallRivalRelations = Tweaks.Predefine<IntTweak>("FirstTimeCallRivalRelations", Tweak.SaveType.Career);
    /// <summary>
    /// The rival progression log is held as a single string key.
    /// </summary>
    public static StringTweak _RivalProgressionLog = Tweaks.Predefine<StringTweak>("RivalProgressionLog", Tweak.SaveType.Career);
    /// <summary>
    /// Five prompt-visit flags, one per screen, each its own int.
    /// </summary>
    public static IntTweak _PromptVisitUpgrades = Tweaks.Predefine<IntTweak>("PromptVisitUpgrades", Tweak.SaveType.Career);
    public static IntTweak _PromptVisitSponsors = Tweaks.Predefine<IntTweak>("PromptVisitSponsors", Tweak.SaveType.Career);
    public static IntTweak _PromptVisitBuffs = Tweaks.Predefine<IntTweak>("PromptVisitBuffs", Tweak.SaveType.Career);
    public static IntTweak _PromptVisitCustomisation = Tweaks.Predefine<IntTweak>("PromptVisitCustomisation", Tweak.SaveType.Career);
    public static IntTweak _PromptVisitTrophies = Tweaks.Predefine<IntTweak>("PromptVisitTrophies", Tweak.SaveType.Career);
    /// <summary>
    /// Five done-prank flags, one per prank kind. The "NextPrank" int near the top of the Career
    /// block is a separate key.
    /// </summary>
    public static IntTweak _DonePaintPrank = Tweaks.Predefine<IntTweak>("DonePaintPrank", Tweak.SaveType.Career);
    public static IntTweak _DoneGatecrashPrank = Tweaks.Predefine<IntTweak>("DoneGatecrashPrank", Tweak.SaveType.Career);
    public static IntTweak _DoneTyrePrank = Tweaks.Predefine<IntTweak>("DoneTyrePrank", Tweak.SaveType.Career);
    public static IntTweak _DoneSabotagePrank = Tweaks.Predefine<IntTweak>("DoneSabotagePrank", Tweak.SaveType.Career);
    public static IntTweak _DoneInjureStaffPrank = Tweaks.Predefine<IntTweak>("DoneInjureStaffPrank", Tweak.SaveType.Career);
    /// <summary>
    /// The other-news index is a Career int.
    /// </summary>
    public static IntTweak _OtherNewsIndex = Tweaks.Predefine<IntTweak>("OtherNewsIndex", Tweak.SaveType.Career);

    /// <summary>
    /// Per-role counts of races without a perk, in the same three-role trio used elsewhere.
    /// </summary>
    public static IntTweak _RacesWithoutEngineerPerk = Tweaks.Predefine<IntTweak>("RacesWithoutEngineerPerk", Tweak.SaveType.Career);
    public static IntTweak _RacesWithoutPitCrewPerk = Tweaks.Predefine<IntTweak>("RacesWithoutPitCrewPerk", Tweak.SaveType.Career);
    public static IntTweak _RacesWithoutCommercialPerk = Tweaks.Predefine<IntTweak>("RacesWithoutCommercialPerk", Tweak.SaveType.Career);

    /// <summary>
    /// The relative-time display flags for P1 to P4 are Career-category, while the per-player
    /// controller and steering entries below are Global.
    /// </summary>
    public static IntTweak _P1ShowRelativeTimes = Tweaks.Predefine<IntTweak>("P1ShowRelativeTimes", Tweak.SaveType.Career);
    public static IntTweak _P2ShowRelativeTimes = Tweaks.Predefine<IntTweak>("P2ShowRelativeTimes", Tweak.SaveType.Career);
    public static IntTweak _P3ShowRelativeTimes = Tweaks.Predefine<IntTweak>("P3ShowRelativeTimes", Tweak.SaveType.Career);
    public static IntTweak _P4ShowRelativeTimes = Tweaks.Predefine<IntTweak>("P4ShowRelativeTimes", Tweak.SaveType.Career);

    /// <summary>
    /// The last chosen dry and wet strategies for P1 are separate string keys.
    /// </summary>
    public static StringTweak _P1LastStratChosen = Tweaks.Predefine<StringTweak>("P1LastStratChosen", Tweak.SaveType.Career);
    public static StringTweak _P1LastWetStratChosen = Tweaks.Predefine<StringTweak>("P1LastWetStratChosen", Tweak.SaveType.Career);

    /// <summary>
    /// The last MP team and tier for P1 are ints. This is the final entry of the Career block.
    /// </summary>
    public static IntTweak _LastMultiplayerP1Team = Tweaks.Predefine<IntTweak>("LastMultiplayerP1Team", Tweak.SaveType.Career);
    public static IntTweak _LastMultiplayerP1Tier = Tweaks.Predefine<IntTweak>("LastMultiplayerP1Tier", Tweak.SaveType.Career);

    /// <summary>
    /// The SaveType.Global block starts here. Per-player controller type and config come as P1 to
    /// P4, eight ints in all.
    /// </summary>
    public static IntTweak _P1ControllerType = Tweaks.Predefine<IntTweak>("P1ControllerType", Tweak.SaveType.Global);
    public static IntTweak _P2ControllerType = Tweaks.Predefine<IntTweak>("P2ControllerType", Tweak.SaveType.Global);
    public static IntTweak _P3ControllerType = Tweaks.Predefine<IntTweak>("P3ControllerType", Tweak.SaveType.Global);
    public static IntTweak _P4ControllerType = Tweaks.Predefine<IntTweak>("P4ControllerType", Tweak.SaveType.Global);

    public static IntTweak _P1ControllerConfig = Tweaks.Predefine<IntTweak>("P1ControllerConfig", Tweak.SaveType.Global);
    public static IntTweak _P2ControllerConfig = Tweaks.Predefine<IntTweak>("P2ControllerConfig", Tweak.SaveType.Global);
    public static IntTweak _P3ControllerConfig = Tweaks.Predefine<IntTweak>("P3ControllerConfig", Tweak.SaveType.Global);
    public static IntTweak _P4ControllerConfig = Tweaks.Predefine<IntTweak>("P4ControllerConfig", Tweak.SaveType.Global);

    /// <summary>
    /// The mouse steer enable is a Global int and the sensitivity a Global float. Both are separate
    /// from the None-category "MouseSteerScale".
    /// </summary>
    public static IntTweak _EnableMouseSteer = Tweaks.Predefine<IntTweak>("EnableMouseSteer", Tweak.SaveType.Global);
    public static FloatTweak _MouseSensitivity = Tweaks.Predefine<FloatTweak>("MouseSensitivity", Tweak.SaveType.Global);

    /// <summary>
    /// The gear nudge enable is a Global int.
    /// </summary>
    public static IntTweak _EnableGearNudge = Tweaks.Predefine<IntTweak>("EnableGearNudge", Tweak.SaveType.Global);

    /// <summary>
    /// Steering sensitivity per player, P1 to P4, as Global floats.
    /// </summary>
    public static FloatTweak _P1SteeringSensitivity = Tweaks.Predefine<FloatTweak>("P1SteeringSensitivity", Tweak.SaveType.Global);
    public static FloatTweak _P2SteeringSensitivity = Tweaks.Predefine<FloatTweak>("P2SteeringSensitivity", Tweak.SaveType.Global);
    public static FloatTweak _P3SteeringSensitivity = Tweaks.Predefine<FloatTweak>("P3SteeringSensitivity", Tweak.SaveType.Global);
    public static FloatTweak _P4SteeringSensitivity = Tweaks.Predefine<FloatTweak>("P4SteeringSensitivity", Tweak.SaveType.Global);

    /// <summary>
    /// The most recent slot index is Global, while the slot contents themselves are the
    /// None-category Slot1 to Slot3 keys.
    /// </summary>
    public static IntTweak _MostRecentSlot = Tweaks.Predefine<IntTweak>("MostRecentSlot", Tweak.SaveType.Global);

    /// <summary>
    /// Master, music, interface and race volumes are four Global floats. Nothing here scales one by
    /// another.
    /// </summary>
    public static FloatTweak _MasterVolume = Tweaks.Predefine<FloatTweak>("MasterVolume", Tweak.SaveType.Global);
    public static FloatTweak _MusicVolume = Tweaks.Predefine<FloatTweak>("MusicVolume", Tweak.SaveType.Global);
    public static FloatTweak _InterfaceVolume = Tweaks.Predefine<FloatTweak>("InterfaceVolume", Tweak.SaveType.Global);
    public static FloatTweak _RaceVolume = Tweaks.Predefine<FloatTweak>("RaceVolume", Tweak.SaveType.Global);

    /// <summary>
    /// Rumble is a Global int.
    /// </summary>
    public static IntTweak _Rumble = Tweaks.Predefine<IntTweak>("Rumble", Tweak.SaveType.Global);

    /// <summary>
    /// The mobile input mode is an int, while tilt sensitivity and look-ahead are floats, all
    /// Global.
    /// </summary>
    public static IntTweak _MobileRaceInputMode = Tweaks.Predefine<IntTweak>("MobileRaceInputMode", Tweak.SaveType.Global);
    public static FloatTweak _TiltSensitivity = Tweaks.Predefine<FloatTweak>("TiltSensitivity", Tweak.SaveType.Global);
    public static FloatTweak _TiltLookAhead = Tweaks.Predefine<FloatTweak>("TiltLookAhead", Tweak.SaveType.Global);

    /// <summary>
    /// The recorded follow camera choice is a Global int.
    /// </summary>
    public static IntTweak _RecordedFollowCamera = Tweaks.Predefine<IntTweak>("RecordedFollowCamera", Tweak.SaveType.Global);

    /// <summary>
    /// A Global string, the only string in the Global block.
    /// </summary>
    public static StringTweak _ChampTLA = Tweaks.Predefine<StringTweak>("ChampTLA", Tweak.SaveType.Global);

    /// <summary>
    /// The unit toggle is a Global int.
    /// </summary>
    public static IntTweak _UseKPH = Tweaks.Predefine<IntTweak>("UseKPH", Tweak.SaveType.Global);

    /// <summary>
    /// This entry is declared after the Global block but marked SaveType.None, so its Predefine
    /// call is the last one to run in this part. Any reading of save categories by block has to
    /// allow for it.
    /// </summary>
    public static IntTweak _MouseControllerHide = Tweaks.Predefine<IntTweak>("MouseControllerHide", Tweak.SaveType.None);
}
