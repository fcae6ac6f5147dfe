public partial class TWK
{
	/// <summary>
	/// Each static property here reads and writes the value member of a matching
	/// underscore-prefixed static backing field, with no logic of its own, so every caller in the
	/// program shares one value per name. This one is an int, and any int assigned is stored
	/// unchanged.
	/// </summary>
	public static int EngineerQuitChance
	{
		get
		{
			// The getter reads the backing member on every call instead of caching it, so a write
			// made through the setter or straight to the backing field shows up on the next read.
			return _EngineerQuitChance.value;
		}
		set
		{
			// The setter writes through with no range check or clamping. Assigning 150 or -5
			// stores exactly 150 or -5, so any bounds readers expect must be kept by whoever sets
			// it.
			_EngineerQuitChance.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Stored apart from the engineer value above, so changing one quit chance leaves the others as
	/// they were.
	/// </summary>
	public static int CommercialQuitChance
	{
		get
		{
			return _CommercialQuitChance.value;
		}
		set
		{
			_CommercialQuitChance.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Third of the three quit-chance ints. Each has its own backing field, and none is derived
	/// from another here.
	/// </summary>
	public static int PitCrewQuitChance
	{
		get
		{
			return _PitCrewQuitChance.value;
		}
		set
		{
			_PitCrewQuitChance.value = value;
			return;
		}
	}
	
	/// <summary>
	/// A float passed straight through. Setting 0.5f and reading back gives 0.5f, and negative
	/// values or NaN are kept as given, since the setter tests nothing.
	/// </summary>
	public static float CameraShakeMod
	{
		get
		{
			return _CameraShakeMod.value;
		}
		set
		{
			_CameraShakeMod.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Typed int rather than bool, so values other than 0 and 1 survive the round trip. Setting 2
	/// and reading back yields 2, and how that is treated is left to each reader.
	/// </summary>
	public static int EndRivalRaceEarly
	{
		get
		{
			return _EndRivalRaceEarly.value;
		}
		set
		{
			_EndRivalRaceEarly.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Nothing in this class resets this int, so a value set once stays until the next write.
	/// </summary>
	public static int OneShotGPs
	{
		get
		{
			return _OneShotGPs.value;
		}
		set
		{
			_OneShotGPs.value = value;
			return;
		}
	}
	
	/// <summary>
	/// String properties also write through without checks, so null and empty strings are stored
	/// and returned as given. A reader that calls a member on the result must allow for null if any
	/// writer can set one.
	/// </summary>
	public static string ResultPersonalBest
	{
		get
		{
			return _ResultPersonalBest.value;
		}
		set
		{
			_ResultPersonalBest.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Independent of ResultPersonalBest and ResultTotalTime. Nothing here computes or formats a
	/// margin, so it holds whatever text was last written.
	/// </summary>
	public static string ResultWinningMargin
	{
		get
		{
			return _ResultWinningMargin.value;
		}
		set
		{
			_ResultWinningMargin.value = value;
			return;
		}
	}
	
	public static string ResultTotalTime
	{
		get
		{
			return _ResultTotalTime.value;
		}
		set
		{
			_ResultTotalTime.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Like the other Result strings, this keeps its old text until it is written again. Setting
	/// only some of the group leaves the rest holding values from an earlier result.
	/// </summary>
	public static string ResultCheckpointsCompleted
	{
		get
		{
			return _ResultCheckpointsCompleted.value;
		}
		set
		{
			_ResultCheckpointsCompleted.value = value;
			return;
		}
	}
	
	public static string ResultTargetTime
	{
		get
		{
			return _ResultTargetTime.value;
		}
		set
		{
			_ResultTargetTime.value = value;
			return;
		}
	}
	
	/// <summary>
	/// No link to ResultPersonalBest is kept here, so a writer that updates one must update the
	/// other itself if the two are meant to agree.
	/// </summary>
	public static int NewPersonalBest
	{
		get
		{
			return _NewPersonalBest.value;
		}
		set
		{
			_NewPersonalBest.value = value;
			return;
		}
	}
	
	/// <summary>
	/// No sign check is made, so storing -100 keeps -100.
	/// </summary>
	public static int ResultPersonalBestAward
	{
		get
		{
			return _ResultPersonalBestAward.value;
		}
		set
		{
			_ResultPersonalBestAward.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Each of the five Score_ floats has its own backing field. Changing Score_PerPoint from 1f to
	/// 2f, for example, affects only reads of Score_PerPoint.
	/// </summary>
	public static float Score_PerPoint
	{
		get
		{
			return _Score_PerPoint.value;
		}
		set
		{
			_Score_PerPoint.value = value;
			return;
		}
	}
	
	public static float Score_ByImpact
	{
		get
		{
			return _Score_ByImpact.value;
		}
		set
		{
			_Score_ByImpact.value = value;
			return;
		}
	}
	
	public static float Score_OffTrack
	{
		get
		{
			return _Score_OffTrack.value;
		}
		set
		{
			_Score_OffTrack.value = value;
			return;
		}
	}
	
	public static float Score_WasteFuel
	{
		get
		{
			return _Score_WasteFuel.value;
		}
		set
		{
			_Score_WasteFuel.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Last of the Score_ floats. Like the other four, it accepts any float, 0f included.
	/// </summary>
	public static float Score_RacingLine
	{
		get
		{
			return _Score_RacingLine.value;
		}
		set
		{
			_Score_RacingLine.value = value;
			return;
		}
	}
	
	/// <summary>
	/// An int copied into the shared store as is. Nothing here ties it to any other property.
	/// </summary>
	public static int CarryOverCarCols
	{
		get
		{
			return _CarryOverCarCols.value;
		}
		set
		{
			_CarryOverCarCols.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Any float is kept as given, whether 0f or a negative number.
	/// </summary>
	public static float MouseSteerScale
	{
		get
		{
			return _MouseSteerScale.value;
		}
		set
		{
			_MouseSteerScale.value = value;
			return;
		}
	}
	
	/// <summary>
	/// The name says percentage, but the int setter keeps anything, so 250 or -1 is stored. A 0 to
	/// 100 range holds only if every writer keeps it.
	/// </summary>
	public static int AchievementPercentage
	{
		get
		{
			return _AchievementPercentage.value;
		}
		set
		{
			_AchievementPercentage.value = value;
			return;
		}
	}
	
	/// <summary>
	/// A separate string from the Bind_ properties below. Assigning it changes no Bind_ value, and
	/// this class never parses its text.
	/// </summary>
	public static string DefaultKeybinds
	{
		get
		{
			return _DefaultKeybinds.value;
		}
		set
		{
			_DefaultKeybinds.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Each Bind_ string has its own backing field. Two of them can hold the same text, since
	/// nothing here checks for duplicates.
	/// </summary>
	public static string Bind_Accelerate
	{
		get
		{
			return _Bind_Accelerate.value;
		}
		set
		{
			_Bind_Accelerate.value = value;
			return;
		}
	}
	
	public static string Bind_Brake
	{
		get
		{
			return _Bind_Brake.value;
		}
		set
		{
			_Bind_Brake.value = value;
			return;
		}
	}
	
	public static string Bind_Steer_Left
	{
		get
		{
			return _Bind_Steer_Left.value;
		}
		set
		{
			_Bind_Steer_Left.value = value;
			return;
		}
	}
	
	public static string Bind_Steer_Right
	{
		get
		{
			return _Bind_Steer_Right.value;
		}
		set
		{
			_Bind_Steer_Right.value = value;
			return;
		}
	}
	
	public static string Bind_Boost
	{
		get
		{
			return _Bind_Boost.value;
		}
		set
		{
			_Bind_Boost.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Bind_Less_Fuel and Bind_More_Fuel are two separate stores, and nothing keeps their contents
	/// different.
	/// </summary>
	public static string Bind_Less_Fuel
	{
		get
		{
			return _Bind_Less_Fuel.value;
		}
		set
		{
			_Bind_Less_Fuel.value = value;
			return;
		}
	}
	
	public static string Bind_More_Fuel
	{
		get
		{
			return _Bind_More_Fuel.value;
		}
		set
		{
			_Bind_More_Fuel.value = value;
			return;
		}
	}
	
	public static string Bind_Respawn
	{
		get
		{
			return _Bind_Respawn.value;
		}
		set
		{
			_Bind_Respawn.value = value;
			return;
		}
	}
	
	public static string Bind_LeavePit
	{
		get
		{
			return _Bind_LeavePit.value;
		}
		set
		{
			_Bind_LeavePit.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Bind_Rewind, Bind_RewindBack and Bind_RewindForward are three distinct stores. Setting one
	/// leaves the other two untouched.
	/// </summary>
	public static string Bind_Rewind
	{
		get
		{
			return _Bind_Rewind.value;
		}
		set
		{
			_Bind_Rewind.value = value;
			return;
		}
	}
	
	public static string Bind_RewindBack
	{
		get
		{
			return _Bind_RewindBack.value;
		}
		set
		{
			_Bind_RewindBack.value = value;
			return;
		}
	}
	
	public static string Bind_RewindForward
	{
		get
		{
			return _Bind_RewindForward.value;
		}
		set
		{
			_Bind_RewindForward.value = value;
			return;
		}
	}
	
	public static string Bind_LineToggle
	{
		get
		{
			return _Bind_LineToggle.value;
		}
		set
		{
			_Bind_LineToggle.value = value;
			return;
		}
	}
	
	/// <summary>
	/// The right-stick bind strings are stored one per name, like the other Bind_ properties.
	/// Writing X_Plus does not set X_Minus.
	/// </summary>
	public static string Bind_RightStickX_Plus
	{
		get
		{
			return _Bind_RightStickX_Plus.value;
		}
		set
		{
			_Bind_RightStickX_Plus.value = value;
			return;
		}
	}
	
	public static string Bind_RightStickX_Minus
	{
		get
		{
			return _Bind_RightStickX_Minus.value;
		}
		set
		{
			_Bind_RightStickX_Minus.value = value;
			return;
		}
	}
	
	public static string Bind_RightStickY_Minus
	{
		get
		{
			return _Bind_RightStickY_Minus.value;
		}
		set
		{
			_Bind_RightStickY_Minus.value = value;
			return;
		}
	}
	
	public static string Bind_ToggleTimes
	{
		get
		{
			return _Bind_ToggleTimes.value;
		}
		set
		{
			_Bind_ToggleTimes.value = value;
			return;
		}
	}
	
	public static string Bind_CameraForward
	{
		get
		{
			return _Bind_CameraForward.value;
		}
		set
		{
			_Bind_CameraForward.value = value;
			return;
		}
	}
	
	public static string Bind_CameraBack
	{
		get
		{
			return _Bind_CameraBack.value;
		}
		set
		{
			_Bind_CameraBack.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Still a plain string store. Whatever text is assigned is returned as is on the next read.
	/// </summary>
	public static string Bind_DriverNames
	{
		get
		{
			return _Bind_DriverNames.value;
		}
		set
		{
			_Bind_DriverNames.value = value;
			return;
		}
	}
	
	/// <summary>
	/// An int stored without a range, so an out-of-range number is kept as written.
	/// </summary>
	public static int ControllerType
	{
		get
		{
			return _ControllerType.value;
		}
		set
		{
			_ControllerType.value = value;
			return;
		}
	}
	
	/// <summary>
	/// The engineer, commercial and pit crew perk ints are three independent stores. Turning one on
	/// or off here does not touch the other two.
	/// </summary>
	public static int EngineerPerksActive
	{
		get
		{
			return _EngineerPerksActive.value;
		}
		set
		{
			_EngineerPerksActive.value = value;
			return;
		}
	}
	
	public static int CommercialPerksActive
	{
		get
		{
			return _CommercialPerksActive.value;
		}
		set
		{
			_CommercialPerksActive.value = value;
			return;
		}
	}
	
	public static int PitCrewPerksActive
	{
		get
		{
			return _PitCrewPerksActive.value;
		}
		set
		{
			_PitCrewPerksActive.value = value;
			return;
		}
	}
	
	/// <summary>
	/// There are four happiness-boost floats, one for each name from none to three. Nothing here
	/// selects among them by a count, so a reader must pick the matching property itself.
	/// </summary>
	public static float NoPerkHappinessBoost
	{
		get
		{
			return _NoPerkHappinessBoost.value;
		}
		set
		{
			_NoPerkHappinessBoost.value = value;
			return;
		}
	}
	
	public static float OnePerkHappinessBoost
	{
		get
		{
			return _OnePerkHappinessBoost.value;
		}
		set
		{
			_OnePerkHappinessBoost.value = value;
			return;
		}
	}
	
	public static float TwoPerkHappinessBoost
	{
		get
		{
			return _TwoPerkHappinessBoost.value;
		}
		set
		{
			_TwoPerkHappinessBoost.value = value;
			return;
		}
	}
	
	public static float ThreePerkHappinessBoost
	{
		get
		{
			return _ThreePerkHappinessBoost.value;
		}
		set
		{
			_ThreePerkHappinessBoost.value = value;
			return;
		}
	}
	
	/// <summary>
	/// DilemmaUp and DilemmaDown are independent floats, and no sign is enforced on either. Up can
	/// therefore be set lower than Down.
	/// </summary>
	public static float DilemmaUp
	{
		get
		{
			return _DilemmaUp.value;
		}
		set
		{
			_DilemmaUp.value = value;
			return;
		}
	}
	
	public static float DilemmaDown
	{
		get
		{
			return _DilemmaDown.value;
		}
		set
		{
			_DilemmaDown.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Accept and reject boosts are kept as separate floats for repairs and for staff requests,
	/// four stores in all across this and the next three properties.
	/// </summary>
	public static float RepairAcceptBoost
	{
		get
		{
			return _RepairAcceptBoost.value;
		}
		set
		{
			_RepairAcceptBoost.value = value;
			return;
		}
	}
	
	public static float RepairRejectBoost
	{
		get
		{
			return _RepairRejectBoost.value;
		}
		set
		{
			_RepairRejectBoost.value = value;
			return;
		}
	}
	
	public static float StaffRequestAcceptBoost
	{
		get
		{
			return _StaffRequestAcceptBoost.value;
		}
		set
		{
			_StaffRequestAcceptBoost.value = value;
			return;
		}
	}
	
	public static float StaffRequestRejectBoost
	{
		get
		{
			return _StaffRequestRejectBoost.value;
		}
		set
		{
			_StaffRequestRejectBoost.value = value;
			return;
		}
	}
	
	/// <summary>
	/// PickedPerkRelMod and NotPickedPerkRelMod are separate floats. Setting one to 1.2f leaves the
	/// other at whatever it already held.
	/// </summary>
	public static float PickedPerkRelMod
	{
		get
		{
			return _PickedPerkRelMod.value;
		}
		set
		{
			_PickedPerkRelMod.value = value;
			return;
		}
	}
	
	public static float NotPickedPerkRelMod
	{
		get
		{
			return _NotPickedPerkRelMod.value;
		}
		set
		{
			_NotPickedPerkRelMod.value = value;
			return;
		}
	}
	
	/// <summary>
	/// An int store with no reset of its own, so it keeps its last value until someone writes
	/// again.
	/// </summary>
	public static int IsRestart
	{
		get
		{
			return _IsRestart.value;
		}
		set
		{
			_IsRestart.value = value;
			return;
		}
	}
	
	/// <summary>
	/// First and last name are held as two separate strings, and no joined name is kept here. A
	/// reader combines them itself, and either part may be null or empty.
	/// </summary>
	public static string EditFirstName
	{
		get
		{
			return _EditFirstName.value;
		}
		set
		{
			_EditFirstName.value = value;
			return;
		}
	}
	
	public static string EditLastName
	{
		get
		{
			return _EditLastName.value;
		}
		set
		{
			_EditLastName.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Any int is stored. Zero or negative zoom values are not rejected.
	/// </summary>
	public static int TrophyRoomZoom
	{
		get
		{
			return _TrophyRoomZoom.value;
		}
		set
		{
			_TrophyRoomZoom.value = value;
			return;
		}
	}
	
	public static int FtueHintsEnabled
	{
		get
		{
			return _FtueHintsEnabled.value;
		}
		set
		{
			_FtueHintsEnabled.value = value;
			return;
		}
	}
	
	/// <summary>
	/// No unit or range is applied to this duration in this class, so 0 or a negative number is
	/// kept as given.
	/// </summary>
	public static int PitBoardDisplayDuration
	{
		get
		{
			return _PitBoardDisplayDuration.value;
		}
		set
		{
			_PitBoardDisplayDuration.value = value;
			return;
		}
	}
	
	public static int FtueWantsMouse
	{
		get
		{
			return _FtueWantsMouse.value;
		}
		set
		{
			_FtueWantsMouse.value = value;
			return;
		}
	}
	
	/// <summary>
	/// ForceFailure and SwapLeader are plain int stores. Neither setter has side effects beyond
	/// writing its own backing field.
	/// </summary>
	public static int ForceFailure
	{
		get
		{
			return _ForceFailure.value;
		}
		set
		{
			_ForceFailure.value = value;
			return;
		}
	}
	
	public static int SwapLeader
	{
		get
		{
			return _SwapLeader.value;
		}
		set
		{
			_SwapLeader.value = value;
			return;
		}
	}
	
	/// <summary>
	/// DefaultPerks and the five DefaultSlottedPerksT strings below are six separate stores.
	/// Writing one tier, T5 through T1, does not touch the others or DefaultPerks.
	/// </summary>
	public static string DefaultPerks
	{
		get
		{
			return _DefaultPerks.value;
		}
		set
		{
			_DefaultPerks.value = value;
			return;
		}
	}
	
	public static string DefaultSlottedPerksT5
	{
		get
		{
			return _DefaultSlottedPerksT5.value;
		}
		set
		{
			_DefaultSlottedPerksT5.value = value;
			return;
		}
	}
	
	public static string DefaultSlottedPerksT4
	{
		get
		{
			return _DefaultSlottedPerksT4.value;
		}
		set
		{
			_DefaultSlottedPerksT4.value = value;
			return;
		}
	}
	
	public static string DefaultSlottedPerksT3
	{
		get
		{
			return _DefaultSlottedPerksT3.value;
		}
		set
		{
			_DefaultSlottedPerksT3.value = value;
			return;
		}
	}
	
	public static string DefaultSlottedPerksT2
	{
		get
		{
			return _DefaultSlottedPerksT2.value;
		}
		set
		{
			_DefaultSlottedPerksT2.value = value;
			return;
		}
	}
	
	public static string DefaultSlottedPerksT1
	{
		get
		{
			return _DefaultSlottedPerksT1.value;
		}
		set
		{
			_DefaultSlottedPerksT1.value = value;
			return;
		}
	}
	
	/// <summary>
	/// The title and body of the news item are two strings that change independently, so a writer
	/// must set both to keep them matched.
	/// </summary>
	public static string RaceEventNewsTitle
	{
		get
		{
			return _RaceEventNewsTitle.value;
		}
		set
		{
			_RaceEventNewsTitle.value = value;
			return;
		}
	}
	
	public static string RaceEventNewsBody
	{
		get
		{
			return _RaceEventNewsBody.value;
		}
		set
		{
			_RaceEventNewsBody.value = value;
			return;
		}
	}
	
	/// <summary>
	/// An int stored as written. Reading it gives the most recent assignment from anywhere in the
	/// program.
	/// </summary>
	public static int QuitRace
	{
		get
		{
			return _QuitRace.value;
		}
		set
		{
			_QuitRace.value = value;
			return;
		}
	}
	
	public static int ProduceProgressionTimes
	{
		get
		{
			return _ProduceProgressionTimes.value;
		}
		set
		{
			_ProduceProgressionTimes.value = value;
			return;
		}
	}
	
	/// <summary>
	/// PretendPlayerAhead, ForceFullProgress and UnlockAllGPS are each their own int store. Setting
	/// one does not imply any of the others here.
	/// </summary>
	public static int PretendPlayerAhead
	{
		get
		{
			return _PretendPlayerAhead.value;
		}
		set
		{
			_PretendPlayerAhead.value = value;
			return;
		}
	}
	
	public static int ForceFullProgress
	{
		get
		{
			return _ForceFullProgress.value;
		}
		set
		{
			_ForceFullProgress.value = value;
			return;
		}
	}
	
	public static int UnlockAllGPS
	{
		get
		{
			return _UnlockAllGPS.value;
		}
		set
		{
			_UnlockAllGPS.value = value;
			return;
		}
	}
	
	/// <summary>
	/// ForceFirstStop and ForceStopInterval are separate ints. An interval of 0 or below is stored
	/// like any other value.
	/// </summary>
	public static int ForceFirstStop
	{
		get
		{
			return _ForceFirstStop.value;
		}
		set
		{
			_ForceFirstStop.value = value;
			return;
		}
	}
	
	public static int ForceStopInterval
	{
		get
		{
			return _ForceStopInterval.value;
		}
		set
		{
			_ForceStopInterval.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Any int is kept, so a reader that expects only 0 or 1 sees larger values unchanged.
	/// </summary>
	public static int ForceSunny
	{
		get
		{
			return _ForceSunny.value;
		}
		set
		{
			_ForceSunny.value = value;
			return;
		}
	}
	
	/// <summary>
	/// A string whose text is kept verbatim. Empty and null are stored too.
	/// </summary>
	public static string NewSeasonMessage
	{
		get
		{
			return _NewSeasonMessage.value;
		}
		set
		{
			_NewSeasonMessage.value = value;
			return;
		}
	}
	
	public static int InterviewAnswer
	{
		get
		{
			return _InterviewAnswer.value;
		}
		set
		{
			_InterviewAnswer.value = value;
			return;
		}
	}
	
	public static int EventWon
	{
		get
		{
			return _EventWon.value;
		}
		set
		{
			_EventWon.value = value;
			return;
		}
	}
	
	/// <summary>
	/// SelectedPerkSlot is not checked against any slot count here, so an index of 7 or -1 is
	/// stored as given.
	/// </summary>
	public static int SelectedPerkSlot
	{
		get
		{
			return _SelectedPerkSlot.value;
		}
		set
		{
			_SelectedPerkSlot.value = value;
			return;
		}
	}
	
	public static int CallOutcome
	{
		get
		{
			return _CallOutcome.value;
		}
		set
		{
			_CallOutcome.value = value;
			return;
		}
	}
	
	/// <summary>
	/// BlockInput and DisableKeyboardMap are two distinct ints. Setting one does not change the
	/// other.
	/// </summary>
	public static int BlockInput
	{
		get
		{
			return _BlockInput.value;
		}
		set
		{
			_BlockInput.value = value;
			return;
		}
	}
	
	public static int DisableKeyboardMap
	{
		get
		{
			return _DisableKeyboardMap.value;
		}
		set
		{
			_DisableKeyboardMap.value = value;
			return;
		}
	}
	
	public static int TutorialCamChosen
	{
		get
		{
			return _TutorialCamChosen.value;
		}
		set
		{
			_TutorialCamChosen.value = value;
			return;
		}
	}
	
	public static int DefaultChamp
	{
		get
		{
			return _DefaultChamp.value;
		}
		set
		{
			_DefaultChamp.value = value;
			return;
		}
	}
	
	/// <summary>
	/// A float interval with no minimum, so 0f or a negative value is kept.
	/// </summary>
	public static float ChampVideoLoopInterval
	{
		get
		{
			return _ChampVideoLoopInterval.value;
		}
		set
		{
			_ChampVideoLoopInterval.value = value;
			return;
		}
	}
	
	/// <summary>
	/// WonChamp and ChampsWon are different stores. Setting WonChamp does not add to ChampsWon, and
	/// nothing here keeps ChampsWon at or below ChampsCompleted.
	/// </summary>
	public static int WonChamp
	{
		get
		{
			return _WonChamp.value;
		}
		set
		{
			_WonChamp.value = value;
			return;
		}
	}
	
	public static int SelectedLocRaceNumber
	{
		get
		{
			return _SelectedLocRaceNumber.value;
		}
		set
		{
			_SelectedLocRaceNumber.value = value;
			return;
		}
	}
	
	public static string InstalledBodyshellName
	{
		get
		{
			return _InstalledBodyshellName.value;
		}
		set
		{
			_InstalledBodyshellName.value = value;
			return;
		}
	}
	
	/// <summary>
	/// A count held as a plain int, with no lower bound applied on write.
	/// </summary>
	public static int GPUnlockTrophies
	{
		get
		{
			return _GPUnlockTrophies.value;
		}
		set
		{
			_GPUnlockTrophies.value = value;
			return;
		}
	}
	
	public static int ChampsWon
	{
		get
		{
			return _ChampsWon.value;
		}
		set
		{
			_ChampsWon.value = value;
			return;
		}
	}
	
	public static int ChampsCompleted
	{
		get
		{
			return _ChampsCompleted.value;
		}
		set
		{
			_ChampsCompleted.value = value;
			return;
		}
	}
	
	/// <summary>
	/// ColouriseHUD and ColouriseMinimap are stored separately, so each must be set on its own.
	/// </summary>
	public static int ColouriseHUD
	{
		get
		{
			return _ColouriseHUD.value;
		}
		set
		{
			_ColouriseHUD.value = value;
			return;
		}
	}
	
	public static int ColouriseMinimap
	{
		get
		{
			return _ColouriseMinimap.value;
		}
		set
		{
			_ColouriseMinimap.value = value;
			return;
		}
	}
	
	public static int AprilDemo
	{
		get
		{
			return _AprilDemo.value;
		}
		set
		{
			_AprilDemo.value = value;
			return;
		}
	}
	
	/// <summary>
	/// SortColumn is not checked against any list of columns, so any index is stored.
	/// </summary>
	public static int SortColumn
	{
		get
		{
			return _SortColumn.value;
		}
		set
		{
			_SortColumn.value = value;
			return;
		}
	}
	
	/// <summary>
	/// A float with no clamp. A boost of 0f or below is stored as given.
	/// </summary>
	public static float BackMarkerBoost
	{
		get
		{
			return _BackMarkerBoost.value;
		}
		set
		{
			_BackMarkerBoost.value = value;
			return;
		}
	}
	
	public static int LocationComplete
	{
		get
		{
			return _LocationComplete.value;
		}
		set
		{
			_LocationComplete.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Record text is held as a string, not a number, so this class does no comparison or ordering
	/// of times.
	/// </summary>
	public static string CurrentTrackRecord
	{
		get
		{
			return _CurrentTrackRecord.value;
		}
		set
		{
			_CurrentTrackRecord.value = value;
			return;
		}
	}
	
	/// <summary>
	/// CompFullUpgrades and CurrentUpgradeLevel are unrelated stores here. The level is not limited
	/// by the other value.
	/// </summary>
	public static int CompFullUpgrades
	{
		get
		{
			return _CompFullUpgrades.value;
		}
		set
		{
			_CompFullUpgrades.value = value;
			return;
		}
	}
	
	public static int CurrentUpgradeLevel
	{
		get
		{
			return _CurrentUpgradeLevel.value;
		}
		set
		{
			_CurrentUpgradeLevel.value = value;
			return;
		}
	}
	
	/// <summary>
	/// ShowRewinds and InfiniteRewinds are two independent ints. Setting one does not change the
	/// other.
	/// </summary>
	public static int ShowRewinds
	{
		get
		{
			return _ShowRewinds.value;
		}
		set
		{
			_ShowRewinds.value = value;
			return;
		}
	}
	
	public static int InfiniteRewinds
	{
		get
		{
			return _InfiniteRewinds.value;
		}
		set
		{
			_InfiniteRewinds.value = value;
			return;
		}
	}
	
	/// <summary>
	/// The int is stored as written. Nothing here limits it to a fixed set of choices.
	/// </summary>
	public static int ChampOrCustom
	{
		get
		{
			return _ChampOrCustom.value;
		}
		set
		{
			_ChampOrCustom.value = value;
			return;
		}
	}
	
	public static int NewGPSequence
	{
		get
		{
			return _NewGPSequence.value;
		}
		set
		{
			_NewGPSequence.value = value;
			return;
		}
	}
	
	/// <summary>
	/// A string kept verbatim for whoever reads it next.
	/// </summary>
	public static string MP_Options_Dialog
	{
		get
		{
			return _MP_Options_Dialog.value;
		}
		set
		{
			_MP_Options_Dialog.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Each save slot has nine properties: League, Bux, String, NextRace, Hair, FacialHair,
	/// Accessory, Skin and Attire. Slot2 and Slot3 repeat the same nine over their own backing
	/// fields, so copying one slot to another means assigning all nine one by one.
	/// </summary>
	public static string Slot1League
	{
		get
		{
			return _Slot1League.value;
		}
		set
		{
			_Slot1League.value = value;
			return;
		}
	}
	
	/// <summary>
	/// No lower bound is applied to this Bux int, so a negative amount is stored as given.
	/// </summary>
	public static int Slot1Bux
	{
		get
		{
			return _Slot1Bux.value;
		}
		set
		{
			_Slot1Bux.value = value;
			return;
		}
	}
	
	public static string Slot1String
	{
		get
		{
			return _Slot1String.value;
		}
		set
		{
			_Slot1String.value = value;
			return;
		}
	}
	
	public static string Slot1NextRace
	{
		get
		{
			return _Slot1NextRace.value;
		}
		set
		{
			_Slot1NextRace.value = value;
			return;
		}
	}
	
	/// <summary>
	/// The appearance ints for a slot are not range-checked, so an index past the end of any list
	/// is still stored.
	/// </summary>
	public static int Slot1Hair
	{
		get
		{
			return _Slot1Hair.value;
		}
		set
		{
			_Slot1Hair.value = value;
			return;
		}
	}
	
	public static int Slot1FacialHair
	{
		get
		{
			return _Slot1FacialHair.value;
		}
		set
		{
			_Slot1FacialHair.value = value;
			return;
		}
	}
	
	public static int Slot1Accessory
	{
		get
		{
			return _Slot1Accessory.value;
		}
		set
		{
			_Slot1Accessory.value = value;
			return;
		}
	}
	
	public static int Slot1Skin
	{
		get
		{
			return _Slot1Skin.value;
		}
		set
		{
			_Slot1Skin.value = value;
			return;
		}
	}
	
	public static int Slot1Attire
	{
		get
		{
			return _Slot1Attire.value;
		}
		set
		{
			_Slot1Attire.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Slot2 begins its nine properties here. Writing any of them leaves the Slot1 and Slot3 values
	/// unchanged.
	/// </summary>
	public static string Slot2League
	{
		get
		{
			return _Slot2League.value;
		}
		set
		{
			_Slot2League.value = value;
			return;
		}
	}
	
	public static int Slot2Bux
	{
		get
		{
			return _Slot2Bux.value;
		}
		set
		{
			_Slot2Bux.value = value;
			return;
		}
	}
	
	public static string Slot2String
	{
		get
		{
			return _Slot2String.value;
		}
		set
		{
			_Slot2String.value = value;
			return;
		}
	}
	
	public static string Slot2NextRace
	{
		get
		{
			return _Slot2NextRace.value;
		}
		set
		{
			_Slot2NextRace.value = value;
			return;
		}
	}
	
	public static int Slot2Hair
	{
		get
		{
			return _Slot2Hair.value;
		}
		set
		{
			_Slot2Hair.value = value;
			return;
		}
	}
	
	public static int Slot2FacialHair
	{
		get
		{
			return _Slot2FacialHair.value;
		}
		set
		{
			_Slot2FacialHair.value = value;
			return;
		}
	}
	
	public static int Slot2Accessory
	{
		get
		{
			return _Slot2Accessory.value;
		}
		set
		{
			_Slot2Accessory.value = value;
			return;
		}
	}
	
	public static int Slot2Skin
	{
		get
		{
			return _Slot2Skin.value;
		}
		set
		{
			_Slot2Skin.value = value;
			return;
		}
	}
	
	public static int Slot2Attire
	{
		get
		{
			return _Slot2Attire.value;
		}
		set
		{
			_Slot2Attire.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Slot3 begins its nine properties here, each backed by its own field.
	/// </summary>
	public static string Slot3League
	{
		get
		{
			return _Slot3League.value;
		}
		set
		{
			_Slot3League.value = value;
			return;
		}
	}
	
	public static int Slot3Bux
	{
		get
		{
			return _Slot3Bux.value;
		}
		set
		{
			_Slot3Bux.value = value;
			return;
		}
	}
	
	public static string Slot3String
	{
		get
		{
			return _Slot3String.value;
		}
		set
		{
			_Slot3String.value = value;
			return;
		}
	}
	
	public static string Slot3NextRace
	{
		get
		{
			return _Slot3NextRace.value;
		}
		set
		{
			_Slot3NextRace.value = value;
			return;
		}
	}
	
	public static int Slot3Hair
	{
		get
		{
			return _Slot3Hair.value;
		}
		set
		{
			_Slot3Hair.value = value;
			return;
		}
	}
	
	public static int Slot3FacialHair
	{
		get
		{
			return _Slot3FacialHair.value;
		}
		set
		{
			_Slot3FacialHair.value = value;
			return;
		}
	}
	
	public static int Slot3Accessory
	{
		get
		{
			return _Slot3Accessory.value;
		}
		set
		{
			_Slot3Accessory.value = value;
			return;
		}
	}
	
	public static int Slot3Skin
	{
		get
		{
			return _Slot3Skin.value;
		}
		set
		{
			_Slot3Skin.value = value;
			return;
		}
	}
	
	public static int Slot3Attire
	{
		get
		{
			return _Slot3Attire.value;
		}
		set
		{
			_Slot3Attire.value = value;
			return;
		}
	}
	
	/// <summary>
	/// The four PlaceIsPlayer ints are stored independently. Nothing here stops more than one of
	/// them from being nonzero at the same time.
	/// </summary>
	public static int FirstPlaceIsPlayer
	{
		get
		{
			return _FirstPlaceIsPlayer.value;
		}
		set
		{
			_FirstPlaceIsPlayer.value = value;
			return;
		}
	}
	
	public static int SecondPlaceIsPlayer
	{
		get
		{
			return _SecondPlaceIsPlayer.value;
		}
		set
		{
			_SecondPlaceIsPlayer.value = value;
			return;
		}
	}
	
	public static int ThirdPlaceIsPlayer
	{
		get
		{
			return _ThirdPlaceIsPlayer.value;
		}
		set
		{
			_ThirdPlaceIsPlayer.value = value;
			return;
		}
	}
	
	public static int FourthPlaceIsPlayer
	{
		get
		{
			return _FourthPlaceIsPlayer.value;
		}
		set
		{
			_FourthPlaceIsPlayer.value = value;
			return;
		}
	}
	
	/// <summary>
	/// ResultsHeader and ResultsType are two strings that change independently of each other.
	/// </summary>
	public static string ResultsHeader
	{
		get
		{
			return _ResultsHeader.value;
		}
		set
		{
			_ResultsHeader.value = value;
			return;
		}
	}
	
	public static string ResultsType
	{
		get
		{
			return _ResultsType.value;
		}
		set
		{
			_ResultsType.value = value;
			return;
		}
	}
	
	/// <summary>
	/// PRC_Dialog, MP_Champ_Dialog and MP_Footer are plain string stores, each returned exactly as
	/// last set.
	/// </summary>
	public static string PRC_Dialog
	{
		get
		{
			return _PRC_Dialog.value;
		}
		set
		{
			_PRC_Dialog.value = value;
			return;
		}
	}
	
	public static string MP_Champ_Dialog
	{
		get
		{
			return _MP_Champ_Dialog.value;
		}
		set
		{
			_MP_Champ_Dialog.value = value;
			return;
		}
	}
	
	public static string MP_Footer
	{
		get
		{
			return _MP_Footer.value;
		}
		set
		{
			_MP_Footer.value = value;
			return;
		}
	}
	
	/// <summary>
	/// The five ints from BlockDurationEnabled to PittingEnabled each have their own backing field,
	/// so changing one leaves the rest as they were.
	/// </summary>
	public static int BlockDurationEnabled
	{
		get
		{
			return _BlockDurationEnabled.value;
		}
		set
		{
			_BlockDurationEnabled.value = value;
			return;
		}
	}
	
	public static int PermanentMaxAggression
	{
		get
		{
			return _PermanentMaxAggression.value;
		}
		set
		{
			_PermanentMaxAggression.value = value;
			return;
		}
	}
	
	public static int FuelConsumptionEnabled
	{
		get
		{
			return _FuelConsumptionEnabled.value;
		}
		set
		{
			_FuelConsumptionEnabled.value = value;
			return;
		}
	}
	
	public static int TyreWearEnabled
	{
		get
		{
			return _TyreWearEnabled.value;
		}
		set
		{
			_TyreWearEnabled.value = value;
			return;
		}
	}
	
	public static int PittingEnabled
	{
		get
		{
			return _PittingEnabled.value;
		}
		set
		{
			_PittingEnabled.value = value;
			return;
		}
	}
	
	/// <summary>
	/// VisualiseG and VisualiseSteering are separate ints and must be set on their own.
	/// </summary>
	public static int VisualiseG
	{
		get
		{
			return _VisualiseG.value;
		}
		set
		{
			_VisualiseG.value = value;
			return;
		}
	}
	
	public static int VisualiseSteering
	{
		get
		{
			return _VisualiseSteering.value;
		}
		set
		{
			_VisualiseSteering.value = value;
			return;
		}
	}
	
	/// <summary>
	/// The tier selection is an int with no range here, so an out-of-range tier is kept.
	/// </summary>
	public static int RaceTierSelection
	{
		get
		{
			return _RaceTierSelection.value;
		}
		set
		{
			_RaceTierSelection.value = value;
			return;
		}
	}
	
	/// <summary>
	/// ShowInterviewFX and the three logo ints, OppLogo, Opp1Logo and Opp2Logo, are four separate
	/// stores.
	/// </summary>
	public static int ShowInterviewFX
	{
		get
		{
			return _ShowInterviewFX.value;
		}
		set
		{
			_ShowInterviewFX.value = value;
			return;
		}
	}
	
	public static int ShowInterviewOppLogo
	{
		get
		{
			return _ShowInterviewOppLogo.value;
		}
		set
		{
			_ShowInterviewOppLogo.value = value;
			return;
		}
	}
	
	public static int ShowInterviewOpp1Logo
	{
		get
		{
			return _ShowInterviewOpp1Logo.value;
		}
		set
		{
			_ShowInterviewOpp1Logo.value = value;
			return;
		}
	}
	
	public static int ShowInterviewOpp2Logo
	{
		get
		{
			return _ShowInterviewOpp2Logo.value;
		}
		set
		{
			_ShowInterviewOpp2Logo.value = value;
			return;
		}
	}
	
	/// <summary>
	/// RaceState, ControlState and CameraState are strings, and nothing here limits them to a set
	/// of allowed values. Any text, null included, is kept for readers to interpret.
	/// </summary>
	public static string RaceState
	{
		get
		{
			return _RaceState.value;
		}
		set
		{
			_RaceState.value = value;
			return;
		}
	}
	
	public static string ControlState
	{
		get
		{
			return _ControlState.value;
		}
		set
		{
			_ControlState.value = value;
			return;
		}
	}
	
	public static string CameraState
	{
		get
		{
			return _CameraState.value;
		}
		set
		{
			_CameraState.value = value;
			return;
		}
	}
	
	public static int RaceHudVisible
	{
		get
		{
			return _RaceHudVisible.value;
		}
		set
		{
			_RaceHudVisible.value = value;
			return;
		}
	}
	
	/// <summary>
	/// FirstContractFrac and ContractImprovementFrac are floats not held to 0 to 1 here. A value of
	/// 1.5f is stored unchanged.
	/// </summary>
	public static float FirstContractFrac
	{
		get
		{
			return _FirstContractFrac.value;
		}
		set
		{
			_FirstContractFrac.value = value;
			return;
		}
	}
	
	public static float ContractImprovementFrac
	{
		get
		{
			return _ContractImprovementFrac.value;
		}
		set
		{
			_ContractImprovementFrac.value = value;
			return;
		}
	}
	
	/// <summary>
	/// MinCommercialEffect and MaxCommercialEffect are separate floats, and no ordering between
	/// them is enforced. Min 2f with Max 1f is stored as is.
	/// </summary>
	public static float MinCommercialEffect
	{
		get
		{
			return _MinCommercialEffect.value;
		}
		set
		{
			_MinCommercialEffect.value = value;
			return;
		}
	}
	
	public static float MaxCommercialEffect
	{
		get
		{
			return _MaxCommercialEffect.value;
		}
		set
		{
			_MaxCommercialEffect.value = value;
			return;
		}
	}
	
	/// <summary>
	/// HeaderActive, BuxDisplay, UpdateBux, TrophyDisplay and UpdateTrophy are five independent
	/// ints. Setting a display value does not set its matching Update value.
	/// </summary>
	public static int HeaderActive
	{
		get
		{
			return _HeaderActive.value;
		}
		set
		{
			_HeaderActive.value = value;
			return;
		}
	}
	
	public static int BuxDisplay
	{
		get
		{
			return _BuxDisplay.value;
		}
		set
		{
			_BuxDisplay.value = value;
			return;
		}
	}
	
	public static int UpdateBux
	{
		get
		{
			return _UpdateBux.value;
		}
		set
		{
			_UpdateBux.value = value;
			return;
		}
	}
	
	public static int TrophyDisplay
	{
		get
		{
			return _TrophyDisplay.value;
		}
		set
		{
			_TrophyDisplay.value = value;
			return;
		}
	}
	
	public static int UpdateTrophy
	{
		get
		{
			return _UpdateTrophy.value;
		}
		set
		{
			_UpdateTrophy.value = value;
			return;
		}
	}
	
	/// <summary>
	/// PitTimer, PitSubTimer and ActiveLapTimer hold text rather than numbers, so any timing
	/// arithmetic happens outside this class.
	/// </summary>
	public static string PitTimer
	{
		get
		{
			return _PitTimer.value;
		}
		set
		{
			_PitTimer.value = value;
			return;
		}
	}
	
	public static string PitSubTimer
	{
		get
		{
			return _PitSubTimer.value;
		}
		set
		{
			_PitSubTimer.value = value;
			return;
		}
	}
	
	public static string ActiveLapTimer
	{
		get
		{
			return _ActiveLapTimer.value;
		}
		set
		{
			_ActiveLapTimer.value = value;
			return;
		}
	}
	
	/// <summary>
	/// LapFraction is not clamped to 0 to 1 here, so 1.2f or -0.1f is kept.
	/// </summary>
	public static float LapFraction
	{
		get
		{
			return _LapFraction.value;
		}
		set
		{
			_LapFraction.value = value;
			return;
		}
	}
	
	/// <summary>
	/// A float rate with no bounds. Negative values are stored like any other.
	/// </summary>
	public static float StartingRainRate
	{
		get
		{
			return _StartingRainRate.value;
		}
		set
		{
			_StartingRainRate.value = value;
			return;
		}
	}
	
	public static string TrackCondition
	{
		get
		{
			return _TrackCondition.value;
		}
		set
		{
			_TrackCondition.value = value;
			return;
		}
	}
	
	/// <summary>
	/// ChanceOfRain is a string, not a number, so it holds display text and is not checked for any
	/// format.
	/// </summary>
	public static string ChanceOfRain
	{
		get
		{
			return _ChanceOfRain.value;
		}
		set
		{
			_ChanceOfRain.value = value;
			return;
		}
	}
	
	public static string SuggestedTyre
	{
		get
		{
			return _SuggestedTyre.value;
		}
		set
		{
			_SuggestedTyre.value = value;
			return;
		}
	}
	
	/// <summary>
	/// The mid and late rain strings are separate from ChanceOfRain and from each other, so each
	/// must be written on its own.
	/// </summary>
	public static string RainChanceMidString
	{
		get
		{
			return _RainChanceMidString.value;
		}
		set
		{
			_RainChanceMidString.value = value;
			return;
		}
	}
	
	public static string RainChanceLateString
	{
		get
		{
			return _RainChanceLateString.value;
		}
		set
		{
			_RainChanceLateString.value = value;
			return;
		}
	}
	
	/// <summary>
	/// The early, mid and late weather camera strings are three independent stores.
	/// </summary>
	public static string WeatherCamEarly
	{
		get
		{
			return _WeatherCamEarly.value;
		}
		set
		{
			_WeatherCamEarly.value = value;
			return;
		}
	}
	
	public static string WeatherCamMid
	{
		get
		{
			return _WeatherCamMid.value;
		}
		set
		{
			_WeatherCamMid.value = value;
			return;
		}
	}
	
	public static string WeatherCamLate
	{
		get
		{
			return _WeatherCamLate.value;
		}
		set
		{
			_WeatherCamLate.value = value;
			return;
		}
	}
	
	/// <summary>
	/// SlipstreamType is an int with no range check, and SlipstreamBaseRate below is a float kept
	/// unchanged.
	/// </summary>
	public static int SlipstreamType
	{
		get
		{
			return _SlipstreamType.value;
		}
		set
		{
			_SlipstreamType.value = value;
			return;
		}
	}
	
	public static float SlipstreamBaseRate
	{
		get
		{
			return _SlipstreamBaseRate.value;
		}
		set
		{
			_SlipstreamBaseRate.value = value;
			return;
		}
	}
	
	/// <summary>
	/// The volume is not clamped, so 2f or -1f is stored as given.
	/// </summary>
	public static float RoadNoiseVolume
	{
		get
		{
			return _RoadNoiseVolume.value;
		}
		set
		{
			_RoadNoiseVolume.value = value;
			return;
		}
	}
	
	public static int ShowUpgradeContinue
	{
		get
		{
			return _ShowUpgradeContinue.value;
		}
		set
		{
			_ShowUpgradeContinue.value = value;
			return;
		}
	}
	
	/// <summary>
	/// Any int is stored, not just 0 and 1.
	/// </summary>
	public static int ShowFPS
	{
		get
		{
			return _ShowFPS.value;
		}
		set
		{
			_ShowFPS.value = value;
			return;
		}
	}
	
	/// <summary>
	/// A float factor with no range applied on write.
	/// </summary>
	public static float CheeringFactor
	{
		get
		{
			return _CheeringFactor.value;
		}
		set
		{
			_CheeringFactor.value = value;
			return;
		}
	}
	
	/// <summary>
	/// VisibleComponent, VisibleBodyType, VisibleUpgrade, VisibleStaff and VisibleSponsor are five
	/// separate ints. Setting one does not clear the others.
	/// </summary>
	public static int VisibleComponent
	{
		get
		{
			return _VisibleComponent.value;
		}
		set
		{
			_VisibleComponent.value = value;
			return;
		}
	}
	
	public static int VisibleBodyType
	{
		get
		{
			return _VisibleBodyType.value;
		}
		set
		{
			_VisibleBodyType.value = value;
			return;
		}
	}
	
	public static int VisibleUpgrade
	{
		get
		{
			return _VisibleUpgrade.value;
		}
		set
		{
			_VisibleUpgrade.value = value;
			return;
		}
	}
	
	public static int VisibleStaff
	{
		get
		{
			return _VisibleStaff.value;
		}
		set
		{
			_VisibleStaff.value = value;
			return;
		}
	}
	
	public static int VisibleSponsor
	{
		get
		{
			return _VisibleSponsor.value;
		}
		set
		{
			_VisibleSponsor.value = value;
			return;
		}
	}
	
	/// <summary>
	/// The four Overtake floats are independent stores. None is derived from another or bounded
	/// here.
	/// </summary>
	public static float OvertakeMaxSeparation
	{
		get
		{
			return _OvertakeMaxSeparation.value;
		}
		set
		{
			_OvertakeMaxSeparation.value = value;
			return;
		}
	}
	
	public static float OvertakeSpeedOffset
	{
		get
		{
			return _OvertakeSpeedOffset.value;
		}
		set
		{
			_OvertakeSpeedOffset.value = value;
			return;
		}
	}
	
	public static float OvertakeWidth
	{
		get
		{
			return _OvertakeWidth.value;
		}
		set
		{
			_OvertakeWidth.value = value;
			return;
		}
	}
	
	public static float OvertakeChallengeScale
	{
		get
		{
			return _OvertakeChallengeScale.value;
		}
		set
		{
			_OvertakeChallengeScale.value = value;
			return;
		}
	}
	
	/// <summary>
	/// MaxRivalryBoostRange and RivalryBoostMaxRange are two distinct stores despite the
	/// near-identical names. Writing one leaves the other unchanged.
	/// </summary>
	public static float MaxRivalryBoostRange
	{
		get
		{
			return _MaxRivalryBoostRange.value;
		}
		set
		{
			_MaxRivalryBoostRange.value = value;
			return;
		}
	}
	
	public static float RivalryBoostMaxRange
	{
		get
		{
			return _RivalryBoostMaxRange.value;
		}
		set
		{
			_RivalryBoostMaxRange.value = value;
			return;
		}
	}
	
	/// <summary>
	/// No ordering is enforced among OverlapAheadLimitPsycho, OverlapAheadLimitMin and
	/// OverlapAheadLimitMax. Setting Min to 3f and Max to 2f keeps both as written.
	/// </summary>
	public static float OverlapAheadLimitPsycho
	{
		get
		{
			return _OverlapAheadLimitPsycho.value;
		}
		set
		{
			_OverlapAheadLimitPsycho.value = value;
			return;
		}
	}
	
	public static float OverlapAheadLimitMin
	{
		get
		{
			return _OverlapAheadLimitMin.value;
		}
		set
		{
			_OverlapAheadLimitMin.value = value;
			return;
		}
	}
	
	public static float OverlapAheadLimitMax
	{
		get
		{
			return _OverlapAheadLimitMax.value;
		}
		set
		{
			// Like every setter in this class, this writes only its own backing field and triggers
			// nothing else.
			_OverlapAheadLimitMax.value = value;
			return;
		}
	}
}
