/*
 * Exposes game settings and progress values as named static properties on TWK (race positions,
 * lean, globe, hints, prompts, rivals, pranks, per-player controls, audio, display options, league
 * and upgrades). Nearly every property is a pass-through: its getter returns, and its setter
 * assigns, the value member of a static member with the same name plus a leading underscore. Reads
 * and writes from anywhere therefore land in one shared place per setting. Three groups differ:
 * Get returns the registry dictionary, LeagueNumber converts to and from the League string, and
 * the Upgrade properties read and write keyed entries of the "Upgrades" context box. No accessor
 * here validates, clamps or caches a value.
 */
using System.Collections.Generic;

public partial class TWK
{
	/// <summary>
	/// A string pass-through to _RacePosition4 with no checks, so an empty string set here is read
	/// back as empty by every caller. RacePosition5 to RacePosition10 below follow the same shape.
	/// Each position is its own property rather than an indexed collection, so code that picks a
	/// position by number has to choose the property by name.
	/// </summary>
	public static string RacePosition4
	{
		get
		{
			return TWK._RacePosition4.value;
		}
		set
		{
			TWK._RacePosition4.value = value;
		}
	}

	public static string RacePosition5
	{
		get
		{
			return TWK._RacePosition5.value;
		}
		set
		{
			TWK._RacePosition5.value = value;
		}
	}

	public static string RacePosition6
	{
		get
		{
			return TWK._RacePosition6.value;
		}
		set
		{
			TWK._RacePosition6.value = value;
		}
	}

	public static string RacePosition7
	{
		get
		{
			return TWK._RacePosition7.value;
		}
		set
		{
			TWK._RacePosition7.value = value;
		}
	}

	public static string RacePosition8
	{
		get
		{
			return TWK._RacePosition8.value;
		}
		set
		{
			TWK._RacePosition8.value = value;
		}
	}

	public static string RacePosition9
	{
		get
		{
			return TWK._RacePosition9.value;
		}
		set
		{
			TWK._RacePosition9.value = value;
		}
	}

	public static string RacePosition10
	{
		get
		{
			return TWK._RacePosition10.value;
		}
		set
		{
			TWK._RacePosition10.value = value;
		}
	}

	/// <summary>
	/// CameraLean and SteerLean are floats forwarded unchanged. No range is enforced at this level,
	/// so writing 2.5f or -1f stores exactly that unless _CameraLean or _SteerLean limits it
	/// itself.
	/// </summary>
	public static float CameraLean
	{
		get
		{
			return TWK._CameraLean.value;
		}
		set
		{
			TWK._CameraLean.value = value;
		}
	}

	public static float SteerLean
	{
		get
		{
			return TWK._SteerLean.value;
		}
		set
		{
			TWK._SteerLean.value = value;
		}
	}

	/// <summary>
	/// GlobeSelectedLoc is an int and GlobeZoomFraction a float. They live in separate members, so
	/// setting one never adjusts the other.
	/// </summary>
	public static int GlobeSelectedLoc
	{
		get
		{
			return TWK._GlobeSelectedLoc.value;
		}
		set
		{
			TWK._GlobeSelectedLoc.value = value;
		}
	}

	public static float GlobeZoomFraction
	{
		get
		{
			return TWK._GlobeZoomFraction.value;
		}
		set
		{
			TWK._GlobeZoomFraction.value = value;
		}
	}

	/// <summary>
	/// PromotionMsgOffered and PromotionSeqActive are ints rather than bools, so these accessors
	/// accept any int. Readers and writers must agree on which values count as set.
	/// </summary>
	public static int PromotionMsgOffered
	{
		get
		{
			return TWK._PromotionMsgOffered.value;
		}
		set
		{
			TWK._PromotionMsgOffered.value = value;
		}
	}

	public static int PromotionSeqActive
	{
		get
		{
			return TWK._PromotionSeqActive.value;
		}
		set
		{
			TWK._PromotionSeqActive.value = value;
		}
	}

	public static int TrophyTab
	{
		get
		{
			return TWK._TrophyTab.value;
		}
		set
		{
			TWK._TrophyTab.value = value;
		}
	}

	/// <summary>
	/// LastEventKeyId is kept as a plain string. No parsing or lookup happens here, so an id that
	/// matches nothing is still stored as given.
	/// </summary>
	public static string LastEventKeyId
	{
		get
		{
			return TWK._LastEventKeyId.value;
		}
		set
		{
			TWK._LastEventKeyId.value = value;
		}
	}

	/// <summary>
	/// MaxLeagueUnlocked is a separate int from League and LeagueNumber further down. Setting
	/// LeagueNumber does not raise it, and setting it does not change League.
	/// </summary>
	public static int MaxLeagueUnlocked
	{
		get
		{
			return TWK._MaxLeagueUnlocked.value;
		}
		set
		{
			TWK._MaxLeagueUnlocked.value = value;
		}
	}

	public static int ShownVictoryCredits
	{
		get
		{
			return TWK._ShownVictoryCredits.value;
		}
		set
		{
			TWK._ShownVictoryCredits.value = value;
		}
	}

	/// <summary>
	/// SeasonOutcome is stored whole as a string; nothing here interprets its contents.
	/// </summary>
	public static string SeasonOutcome
	{
		get
		{
			return TWK._SeasonOutcome.value;
		}
		set
		{
			TWK._SeasonOutcome.value = value;
		}
	}

	/// <summary>
	/// PostRaceLapTimes is an int pass-through like the others, not a list of times; whatever it
	/// encodes is decided by its readers.
	/// </summary>
	public static int PostRaceLapTimes
	{
		get
		{
			return TWK._PostRaceLapTimes.value;
		}
		set
		{
			TWK._PostRaceLapTimes.value = value;
		}
	}

	/// <summary>
	/// EngineerLevel, CommercialLevel and PitCrewLevel are three independent ints.
	/// Staff_Levelled_Up below is yet another member, so raising a level through these setters does
	/// not touch it.
	/// </summary>
	public static int EngineerLevel
	{
		get
		{
			return TWK._EngineerLevel.value;
		}
		set
		{
			TWK._EngineerLevel.value = value;
		}
	}

	public static int CommercialLevel
	{
		get
		{
			return TWK._CommercialLevel.value;
		}
		set
		{
			TWK._CommercialLevel.value = value;
		}
	}

	public static int PitCrewLevel
	{
		get
		{
			return TWK._PitCrewLevel.value;
		}
		set
		{
			TWK._PitCrewLevel.value = value;
		}
	}

	public static int Staff_Levelled_Up
	{
		get
		{
			return TWK._Staff_Levelled_Up.value;
		}
		set
		{
			TWK._Staff_Levelled_Up.value = value;
		}
	}

	/// <summary>
	/// The FirstTime..., HasRacedFullTrack and CareerGlobeEventsUnlocked properties from here on
	/// are all int pass-throughs, each bound to its own underscore member. Because they are ints,
	/// nothing in these accessors limits them to 0 and 1.
	/// </summary>
	public static int FirstTimeHintModeSelect
	{
		get
		{
			return TWK._FirstTimeHintModeSelect.value;
		}
		set
		{
			TWK._FirstTimeHintModeSelect.value = value;
		}
	}

	public static int FirstTimeHintSaveSlot
	{
		get
		{
			return TWK._FirstTimeHintSaveSlot.value;
		}
		set
		{
			TWK._FirstTimeHintSaveSlot.value = value;
		}
	}

	public static int FirstTimeHintDriverCreation
	{
		get
		{
			return TWK._FirstTimeHintDriverCreation.value;
		}
		set
		{
			TWK._FirstTimeHintDriverCreation.value = value;
		}
	}

	public static int FirstTimeHintRaceEvents
	{
		get
		{
			return TWK._FirstTimeHintRaceEvents.value;
		}
		set
		{
			TWK._FirstTimeHintRaceEvents.value = value;
		}
	}

	public static int FirstTimeHintPreraceCar
	{
		get
		{
			return TWK._FirstTimeHintPreraceCar.value;
		}
		set
		{
			TWK._FirstTimeHintPreraceCar.value = value;
		}
	}

	public static int FirstTimeHintPreraceUpgrade
	{
		get
		{
			return TWK._FirstTimeHintPreraceUpgrade.value;
		}
		set
		{
			TWK._FirstTimeHintPreraceUpgrade.value = value;
		}
	}

	public static int FirstTimeStaffMiserable
	{
		get
		{
			return TWK._FirstTimeStaffMiserable.value;
		}
		set
		{
			TWK._FirstTimeStaffMiserable.value = value;
		}
	}

	public static int FirstTimeStaffQuit
	{
		get
		{
			return TWK._FirstTimeStaffQuit.value;
		}
		set
		{
			TWK._FirstTimeStaffQuit.value = value;
		}
	}

	public static int FirstTimeExcessFuel
	{
		get
		{
			return TWK._FirstTimeExcessFuel.value;
		}
		set
		{
			TWK._FirstTimeExcessFuel.value = value;
		}
	}

	public static int FirstTimeHintMPPits
	{
		get
		{
			return TWK._FirstTimeHintMPPits.value;
		}
		set
		{
			TWK._FirstTimeHintMPPits.value = value;
		}
	}

	public static int FirstTimeHintQuickStart
	{
		get
		{
			return TWK._FirstTimeHintQuickStart.value;
		}
		set
		{
			TWK._FirstTimeHintQuickStart.value = value;
		}
	}

	public static int FirstTimeHintUsingBoost
	{
		get
		{
			return TWK._FirstTimeHintUsingBoost.value;
		}
		set
		{
			TWK._FirstTimeHintUsingBoost.value = value;
		}
	}

	public static int FirstTimeHintAutoPits
	{
		get
		{
			return TWK._FirstTimeHintAutoPits.value;
		}
		set
		{
			TWK._FirstTimeHintAutoPits.value = value;
		}
	}

	public static int FirstTimeHintPits
	{
		get
		{
			return TWK._FirstTimeHintPits.value;
		}
		set
		{
			TWK._FirstTimeHintPits.value = value;
		}
	}

	public static int FirstTimeHintPostRaceRewards
	{
		get
		{
			return TWK._FirstTimeHintPostRaceRewards.value;
		}
		set
		{
			TWK._FirstTimeHintPostRaceRewards.value = value;
		}
	}

	public static int FirstTimeHintPostRaceResults
	{
		get
		{
			return TWK._FirstTimeHintPostRaceResults.value;
		}
		set
		{
			TWK._FirstTimeHintPostRaceResults.value = value;
		}
	}

	public static int FirstTimeHintAllTrophiesWon
	{
		get
		{
			return TWK._FirstTimeHintAllTrophiesWon.value;
		}
		set
		{
			TWK._FirstTimeHintAllTrophiesWon.value = value;
		}
	}

	public static int FirstTimeHintPostRaceUpgrade
	{
		get
		{
			return TWK._FirstTimeHintPostRaceUpgrade.value;
		}
		set
		{
			TWK._FirstTimeHintPostRaceUpgrade.value = value;
		}
	}

	public static int FirstTimeHintPostRaceStaff
	{
		get
		{
			return TWK._FirstTimeHintPostRaceStaff.value;
		}
		set
		{
			TWK._FirstTimeHintPostRaceStaff.value = value;
		}
	}

	public static int FirstTimeHintPostRaceSponsor
	{
		get
		{
			return TWK._FirstTimeHintPostRaceSponsor.value;
		}
		set
		{
			TWK._FirstTimeHintPostRaceSponsor.value = value;
		}
	}

	public static int FirstTimeHintPostRaceCustomise
	{
		get
		{
			return TWK._FirstTimeHintPostRaceCustomise.value;
		}
		set
		{
			TWK._FirstTimeHintPostRaceCustomise.value = value;
		}
	}

	public static int FirstTimeHintPostRaceTrophies
	{
		get
		{
			return TWK._FirstTimeHintPostRaceTrophies.value;
		}
		set
		{
			TWK._FirstTimeHintPostRaceTrophies.value = value;
		}
	}

	public static int FirstTimeHintPostRaceBuffs
	{
		get
		{
			return TWK._FirstTimeHintPostRaceBuffs.value;
		}
		set
		{
			TWK._FirstTimeHintPostRaceBuffs.value = value;
		}
	}

	public static int FirstTimeHintPersonalBest
	{
		get
		{
			return TWK._FirstTimeHintPersonalBest.value;
		}
		set
		{
			TWK._FirstTimeHintPersonalBest.value = value;
		}
	}

	public static int FirstTimeHintPostRaceCareerStats
	{
		get
		{
			return TWK._FirstTimeHintPostRaceCareerStats.value;
		}
		set
		{
			TWK._FirstTimeHintPostRaceCareerStats.value = value;
		}
	}

	public static int FirstTimeHintPerksRefreshed
	{
		get
		{
			return TWK._FirstTimeHintPerksRefreshed.value;
		}
		set
		{
			TWK._FirstTimeHintPerksRefreshed.value = value;
		}
	}

	public static int HasRacedFullTrack
	{
		get
		{
			return TWK._HasRacedFullTrack.value;
		}
		set
		{
			TWK._HasRacedFullTrack.value = value;
		}
	}

	public static int FirstTimeHintDilemma
	{
		get
		{
			return TWK._FirstTimeHintDilemma.value;
		}
		set
		{
			TWK._FirstTimeHintDilemma.value = value;
		}
	}

	public static int FirstTimeHintMoneyRequest
	{
		get
		{
			return TWK._FirstTimeHintMoneyRequest.value;
		}
		set
		{
			TWK._FirstTimeHintMoneyRequest.value = value;
		}
	}

	public static int FirstTimeHintInterview
	{
		get
		{
			return TWK._FirstTimeHintInterview.value;
		}
		set
		{
			TWK._FirstTimeHintInterview.value = value;
		}
	}

	public static int FirstTimeHintMPSignIn
	{
		get
		{
			return TWK._FirstTimeHintMPSignIn.value;
		}
		set
		{
			TWK._FirstTimeHintMPSignIn.value = value;
		}
	}

	public static int FirstTimeHintMPEvents
	{
		get
		{
			return TWK._FirstTimeHintMPEvents.value;
		}
		set
		{
			TWK._FirstTimeHintMPEvents.value = value;
		}
	}

	public static int FirstTimeHintMPPreRacePits
	{
		get
		{
			return TWK._FirstTimeHintMPPreRacePits.value;
		}
		set
		{
			TWK._FirstTimeHintMPPreRacePits.value = value;
		}
	}

	/// <summary>
	/// FirstTimeHintRaceEvents1 and FirstTimeHintRaceEvents2 are distinct from
	/// FirstTimeHintRaceEvents above. Writing any one of the three leaves the other two unchanged.
	/// </summary>
	public static int FirstTimeHintRaceEvents1
	{
		get
		{
			return TWK._FirstTimeHintRaceEvents1.value;
		}
		set
		{
			TWK._FirstTimeHintRaceEvents1.value = value;
		}
	}

	public static int FirstTimeHintRaceEvents2
	{
		get
		{
			return TWK._FirstTimeHintRaceEvents2.value;
		}
		set
		{
			TWK._FirstTimeHintRaceEvents2.value = value;
		}
	}

	/// <summary>
	/// FirstTimeHintPostRaceUpgrade2 has its own member and is independent of
	/// FirstTimeHintPostRaceUpgrade.
	/// </summary>
	public static int FirstTimeHintPostRaceUpgrade2
	{
		get
		{
			return TWK._FirstTimeHintPostRaceUpgrade2.value;
		}
		set
		{
			TWK._FirstTimeHintPostRaceUpgrade2.value = value;
		}
	}

	public static int CareerGlobeEventsUnlocked
	{
		get
		{
			return TWK._CareerGlobeEventsUnlocked.value;
		}
		set
		{
			TWK._CareerGlobeEventsUnlocked.value = value;
		}
	}

	public static int FirstTimeTierUnlocked
	{
		get
		{
			return TWK._FirstTimeTierUnlocked.value;
		}
		set
		{
			TWK._FirstTimeTierUnlocked.value = value;
		}
	}

	/// <summary>
	/// FirstTimeBack and FirstTimeBackEnabled are two separate ints. Setting one does not imply or
	/// update the other.
	/// </summary>
	public static int FirstTimeBack
	{
		get
		{
			return TWK._FirstTimeBack.value;
		}
		set
		{
			TWK._FirstTimeBack.value = value;
		}
	}

	public static int FirstTimeBackEnabled
	{
		get
		{
			return TWK._FirstTimeBackEnabled.value;
		}
		set
		{
			TWK._FirstTimeBackEnabled.value = value;
		}
	}

	/// <summary>
	/// FirstTimeHintTT through FirstTimeHintMRR each forward to their own underscore member and
	/// share no state with one another.
	/// </summary>
	public static int FirstTimeHintTT
	{
		get
		{
			return TWK._FirstTimeHintTT.value;
		}
		set
		{
			TWK._FirstTimeHintTT.value = value;
		}
	}

	public static int FirstTimeHintCP
	{
		get
		{
			return TWK._FirstTimeHintCP.value;
		}
		set
		{
			TWK._FirstTimeHintCP.value = value;
		}
	}

	public static int FirstTimeHintEL
	{
		get
		{
			return TWK._FirstTimeHintEL.value;
		}
		set
		{
			TWK._FirstTimeHintEL.value = value;
		}
	}

	public static int FirstTimeHintRVL
	{
		get
		{
			return TWK._FirstTimeHintRVL.value;
		}
		set
		{
			TWK._FirstTimeHintRVL.value = value;
		}
	}

	public static int FirstTimeHintGP
	{
		get
		{
			return TWK._FirstTimeHintGP.value;
		}
		set
		{
			TWK._FirstTimeHintGP.value = value;
		}
	}

	public static int FirstTimeHintMRR
	{
		get
		{
			return TWK._FirstTimeHintMRR.value;
		}
		set
		{
			TWK._FirstTimeHintMRR.value = value;
		}
	}

	/// <summary>
	/// RivalPrankFallout is a string while RivalPrankDriver below is an int. They are written
	/// independently, so callers updating both must set each one.
	/// </summary>
	public static string RivalPrankFallout
	{
		get
		{
			return TWK._RivalPrankFallout.value;
		}
		set
		{
			TWK._RivalPrankFallout.value = value;
		}
	}

	public static int RivalPrankDriver
	{
		get
		{
			return TWK._RivalPrankDriver.value;
		}
		set
		{
			TWK._RivalPrankDriver.value = value;
		}
	}

	public static int FirstTimeCallRivalRelations
	{
		get
		{
			return TWK._FirstTimeCallRivalRelations.value;
		}
		set
		{
			TWK._FirstTimeCallRivalRelations.value = value;
		}
	}

	/// <summary>
	/// RivalProgressionLog is a single string that these accessors only replace whole. Adding an
	/// entry means reading, concatenating and writing back, for example RivalProgressionLog =
	/// RivalProgressionLog + entry.
	/// </summary>
	public static string RivalProgressionLog
	{
		get
		{
			return TWK._RivalProgressionLog.value;
		}
		set
		{
			TWK._RivalProgressionLog.value = value;
		}
	}

	/// <summary>
	/// The five PromptVisit properties are independent ints. Clearing one has no effect on the
	/// others.
	/// </summary>
	public static int PromptVisitUpgrades
	{
		get
		{
			return TWK._PromptVisitUpgrades.value;
		}
		set
		{
			TWK._PromptVisitUpgrades.value = value;
		}
	}

	public static int PromptVisitSponsors
	{
		get
		{
			return TWK._PromptVisitSponsors.value;
		}
		set
		{
			TWK._PromptVisitSponsors.value = value;
		}
	}

	public static int PromptVisitBuffs
	{
		get
		{
			return TWK._PromptVisitBuffs.value;
		}
		set
		{
			TWK._PromptVisitBuffs.value = value;
		}
	}

	public static int PromptVisitCustomisation
	{
		get
		{
			return TWK._PromptVisitCustomisation.value;
		}
		set
		{
			TWK._PromptVisitCustomisation.value = value;
		}
	}

	public static int PromptVisitTrophies
	{
		get
		{
			return TWK._PromptVisitTrophies.value;
		}
		set
		{
			TWK._PromptVisitTrophies.value = value;
		}
	}

	/// <summary>
	/// The five Done...Prank properties are independent ints. Nothing here counts or combines them;
	/// a caller wanting a total must read all five.
	/// </summary>
	public static int DonePaintPrank
	{
		get
		{
			return TWK._DonePaintPrank.value;
		}
		set
		{
			TWK._DonePaintPrank.value = value;
		}
	}

	public static int DoneGatecrashPrank
	{
		get
		{
			return TWK._DoneGatecrashPrank.value;
		}
		set
		{
			TWK._DoneGatecrashPrank.value = value;
		}
	}

	public static int DoneTyrePrank
	{
		get
		{
			return TWK._DoneTyrePrank.value;
		}
		set
		{
			TWK._DoneTyrePrank.value = value;
		}
	}

	public static int DoneSabotagePrank
	{
		get
		{
			return TWK._DoneSabotagePrank.value;
		}
		set
		{
			TWK._DoneSabotagePrank.value = value;
		}
	}

	public static int DoneInjureStaffPrank
	{
		get
		{
			return TWK._DoneInjureStaffPrank.value;
		}
		set
		{
			TWK._DoneInjureStaffPrank.value = value;
		}
	}

	/// <summary>
	/// OtherNewsIndex is an int with no bounds check against any list, so a caller indexing with it
	/// has to range-check it first.
	/// </summary>
	public static int OtherNewsIndex
	{
		get
		{
			return TWK._OtherNewsIndex.value;
		}
		set
		{
			TWK._OtherNewsIndex.value = value;
		}
	}

	/// <summary>
	/// Three counters that these accessors neither increment nor reset. A statement such as
	/// RacesWithoutEngineerPerk++ becomes a get followed by a set on _RacesWithoutEngineerPerk, two
	/// separate accesses rather than one step.
	/// </summary>
	public static int RacesWithoutEngineerPerk
	{
		get
		{
			return TWK._RacesWithoutEngineerPerk.value;
		}
		set
		{
			TWK._RacesWithoutEngineerPerk.value = value;
		}
	}

	public static int RacesWithoutPitCrewPerk
	{
		get
		{
			return TWK._RacesWithoutPitCrewPerk.value;
		}
		set
		{
			TWK._RacesWithoutPitCrewPerk.value = value;
		}
	}

	public static int RacesWithoutCommercialPerk
	{
		get
		{
			return TWK._RacesWithoutCommercialPerk.value;
		}
		set
		{
			TWK._RacesWithoutCommercialPerk.value = value;
		}
	}

	/// <summary>
	/// ShowRelativeTimes is stored per player as four separate ints, P1 to P4. Code that has a
	/// player index must map it to the right property by name.
	/// </summary>
	public static int P1ShowRelativeTimes
	{
		get
		{
			return TWK._P1ShowRelativeTimes.value;
		}
		set
		{
			TWK._P1ShowRelativeTimes.value = value;
		}
	}

	public static int P2ShowRelativeTimes
	{
		get
		{
			return TWK._P2ShowRelativeTimes.value;
		}
		set
		{
			TWK._P2ShowRelativeTimes.value = value;
		}
	}

	public static int P3ShowRelativeTimes
	{
		get
		{
			return TWK._P3ShowRelativeTimes.value;
		}
		set
		{
			TWK._P3ShowRelativeTimes.value = value;
		}
	}

	public static int P4ShowRelativeTimes
	{
		get
		{
			return TWK._P4ShowRelativeTimes.value;
		}
		set
		{
			TWK._P4ShowRelativeTimes.value = value;
		}
	}

	/// <summary>
	/// P1LastStratChosen and P1LastWetStratChosen are separate strings. Storing a choice in one
	/// does not copy it to the other.
	/// </summary>
	public static string P1LastStratChosen
	{
		get
		{
			return TWK._P1LastStratChosen.value;
		}
		set
		{
			TWK._P1LastStratChosen.value = value;
		}
	}

	public static string P1LastWetStratChosen
	{
		get
		{
			return TWK._P1LastWetStratChosen.value;
		}
		set
		{
			TWK._P1LastWetStratChosen.value = value;
		}
	}

	/// <summary>
	/// LastMultiplayerP1Team and LastMultiplayerP1Tier are stored independently, so a caller
	/// restoring a selection reads both.
	/// </summary>
	public static int LastMultiplayerP1Team
	{
		get
		{
			return TWK._LastMultiplayerP1Team.value;
		}
		set
		{
			TWK._LastMultiplayerP1Team.value = value;
		}
	}

	public static int LastMultiplayerP1Tier
	{
		get
		{
			return TWK._LastMultiplayerP1Tier.value;
		}
		set
		{
			TWK._LastMultiplayerP1Tier.value = value;
		}
	}

	/// <summary>
	/// ControllerType is kept per player in four ints.
	/// </summary>
	public static int P1ControllerType
	{
		get
		{
			return TWK._P1ControllerType.value;
		}
		set
		{
			TWK._P1ControllerType.value = value;
		}
	}

	public static int P2ControllerType
	{
		get
		{
			return TWK._P2ControllerType.value;
		}
		set
		{
			TWK._P2ControllerType.value = value;
		}
	}

	public static int P3ControllerType
	{
		get
		{
			return TWK._P3ControllerType.value;
		}
		set
		{
			TWK._P3ControllerType.value = value;
		}
	}

	public static int P4ControllerType
	{
		get
		{
			return TWK._P4ControllerType.value;
		}
		set
		{
			TWK._P4ControllerType.value = value;
		}
	}

	/// <summary>
	/// ControllerConfig is likewise per player and separate from ControllerType. A player's type
	/// and config can be changed independently, and changing the type does not reset the config
	/// here.
	/// </summary>
	public static int P1ControllerConfig
	{
		get
		{
			return TWK._P1ControllerConfig.value;
		}
		set
		{
			TWK._P1ControllerConfig.value = value;
		}
	}

	public static int P2ControllerConfig
	{
		get
		{
			return TWK._P2ControllerConfig.value;
		}
		set
		{
			TWK._P2ControllerConfig.value = value;
		}
	}

	public static int P3ControllerConfig
	{
		get
		{
			return TWK._P3ControllerConfig.value;
		}
		set
		{
			TWK._P3ControllerConfig.value = value;
		}
	}

	public static int P4ControllerConfig
	{
		get
		{
			return TWK._P4ControllerConfig.value;
		}
		set
		{
			TWK._P4ControllerConfig.value = value;
		}
	}

	/// <summary>
	/// EnableMouseSteer is an int switch and MouseSensitivity a float. The sensitivity is stored
	/// whether or not mouse steering is enabled.
	/// </summary>
	public static int EnableMouseSteer
	{
		get
		{
			return TWK._EnableMouseSteer.value;
		}
		set
		{
			TWK._EnableMouseSteer.value = value;
		}
	}

	public static float MouseSensitivity
	{
		get
		{
			return TWK._MouseSensitivity.value;
		}
		set
		{
			TWK._MouseSensitivity.value = value;
		}
	}

	/// <summary>
	/// EnableGearNudge is an int pass-through, independent of the mouse settings above it.
	/// </summary>
	public static int EnableGearNudge
	{
		get
		{
			return TWK._EnableGearNudge.value;
		}
		set
		{
			TWK._EnableGearNudge.value = value;
		}
	}

	/// <summary>
	/// SteeringSensitivity is stored per player as four floats with no range enforced by these
	/// accessors.
	/// </summary>
	public static float P1SteeringSensitivity
	{
		get
		{
			return TWK._P1SteeringSensitivity.value;
		}
		set
		{
			TWK._P1SteeringSensitivity.value = value;
		}
	}

	public static float P2SteeringSensitivity
	{
		get
		{
			return TWK._P2SteeringSensitivity.value;
		}
		set
		{
			TWK._P2SteeringSensitivity.value = value;
		}
	}

	public static float P3SteeringSensitivity
	{
		get
		{
			return TWK._P3SteeringSensitivity.value;
		}
		set
		{
			TWK._P3SteeringSensitivity.value = value;
		}
	}

	public static float P4SteeringSensitivity
	{
		get
		{
			return TWK._P4SteeringSensitivity.value;
		}
		set
		{
			TWK._P4SteeringSensitivity.value = value;
		}
	}

	/// <summary>
	/// MostRecentSlot is an int that is not checked against any slot count here.
	/// </summary>
	public static int MostRecentSlot
	{
		get
		{
			return TWK._MostRecentSlot.value;
		}
		set
		{
			TWK._MostRecentSlot.value = value;
		}
	}

	/// <summary>
	/// Four volume floats held separately. MasterVolume is not combined with the others in these
	/// accessors, so any scaling happens where they are read.
	/// </summary>
	public static float MasterVolume
	{
		get
		{
			return TWK._MasterVolume.value;
		}
		set
		{
			TWK._MasterVolume.value = value;
		}
	}

	public static float MusicVolume
	{
		get
		{
			return TWK._MusicVolume.value;
		}
		set
		{
			TWK._MusicVolume.value = value;
		}
	}

	public static float InterfaceVolume
	{
		get
		{
			return TWK._InterfaceVolume.value;
		}
		set
		{
			TWK._InterfaceVolume.value = value;
		}
	}

	public static float RaceVolume
	{
		get
		{
			return TWK._RaceVolume.value;
		}
		set
		{
			TWK._RaceVolume.value = value;
		}
	}

	/// <summary>
	/// Rumble is an int, so any on or off meaning comes from the code that reads it.
	/// </summary>
	public static int Rumble
	{
		get
		{
			return TWK._Rumble.value;
		}
		set
		{
			TWK._Rumble.value = value;
		}
	}

	/// <summary>
	/// MobileRaceInputMode is an int selector, while TiltSensitivity and TiltLookAhead below are
	/// floats stored whatever the mode is.
	/// </summary>
	public static int MobileRaceInputMode
	{
		get
		{
			return TWK._MobileRaceInputMode.value;
		}
		set
		{
			TWK._MobileRaceInputMode.value = value;
		}
	}

	public static float TiltSensitivity
	{
		get
		{
			return TWK._TiltSensitivity.value;
		}
		set
		{
			TWK._TiltSensitivity.value = value;
		}
	}

	public static float TiltLookAhead
	{
		get
		{
			return TWK._TiltLookAhead.value;
		}
		set
		{
			TWK._TiltLookAhead.value = value;
		}
	}

	/// <summary>
	/// RecordedFollowCamera is an int pass-through to _RecordedFollowCamera.
	/// </summary>
	public static int RecordedFollowCamera
	{
		get
		{
			return TWK._RecordedFollowCamera.value;
		}
		set
		{
			TWK._RecordedFollowCamera.value = value;
		}
	}

	/// <summary>
	/// ChampTLA is a string pass-through with no length or format check here.
	/// </summary>
	public static string ChampTLA
	{
		get
		{
			return TWK._ChampTLA.value;
		}
		set
		{
			TWK._ChampTLA.value = value;
		}
	}

	/// <summary>
	/// UseKPH is an int rather than a bool. Display code decides which values select the unit.
	/// </summary>
	public static int UseKPH
	{
		get
		{
			return TWK._UseKPH.value;
		}
		set
		{
			TWK._UseKPH.value = value;
		}
	}

	/// <summary>
	/// MouseControllerHide is an int pass-through to _MouseControllerHide.
	/// </summary>
	public static int MouseControllerHide
	{
		get
		{
			return TWK._MouseControllerHide.value;
		}
		set
		{
			TWK._MouseControllerHide.value = value;
		}
	}

	/// <summary>
	/// Returns the registry field itself, not a copy, since Dictionary is a reference type. Adding,
	/// removing or replacing entries through Get changes the shared registry that every caller
	/// sees.
	/// </summary>
	public static Dictionary<string, Tweak> Get
	{
		get
		{
			return TWK.registry;
		}
	}

	/// <summary>
	/// LeagueNumber keeps no state of its own; it derives from and writes to the League string.
	/// </summary>
	public static int LeagueNumber
	{
		get
		{
			// Reads only the character at index 1 and subtracts '0'. For "F3", '3' minus '0' gives
			// 3, and characters after index 1 are ignored. League must hold at least two
			// characters, or the string indexer throws.
			return (int)(TWK.League[1] - '0');
		}
		set
		{
			// Rebuilds League as "F" plus the character 48 + value, since '0' is 48. For example,
			// 3 becomes '3' and League becomes "F3". Only 0 to 9 give a digit character, though
			// other values still read back the same because the getter subtracts the same 48. Any
			// earlier first character is replaced by "F".
			TWK.League = "F" + ((char)(48 + value)).ToString();
		}
	}

	/// <summary>
	/// Each Upgrade property calls ContextBox.Get("Upgrades") on every access and indexes it by a
	/// string key that must match the stored key exactly. A compound update such as UpgradeSpeed +=
	/// 1 performs a lookup for the read and another for the write.
	/// </summary>
	public static int UpgradeSpeed
	{
		get
		{
			// The indexer result is converted with ToInt, so the getter's result depends on that
			// conversion of whatever is stored under "Speed".
			return ContextBox.Get("Upgrades")["Speed"].ToInt();
		}
		set
		{
			// Stores the int under "Speed" through the same indexer the getter reads. The other
			// Upgrade setters below follow this same pattern with their own keys.
			ContextBox.Get("Upgrades")["Speed"] = value;
		}
	}

	public static int UpgradeAcceleration
	{
		get
		{
			return ContextBox.Get("Upgrades")["Acceleration"].ToInt();
		}
		set
		{
			ContextBox.Get("Upgrades")["Acceleration"] = value;
		}
	}

	public static int UpgradeBraking
	{
		get
		{
			return ContextBox.Get("Upgrades")["Braking"].ToInt();
		}
		set
		{
			ContextBox.Get("Upgrades")["Braking"] = value;
		}
	}

	public static int UpgradeTyreWear
	{
		get
		{
			return ContextBox.Get("Upgrades")["TyreWear"].ToInt();
		}
		set
		{
			ContextBox.Get("Upgrades")["TyreWear"] = value;
		}
	}

	public static int UpgradeTyreGrip
	{
		get
		{
			return ContextBox.Get("Upgrades")["TyreGrip"].ToInt();
		}
		set
		{
			ContextBox.Get("Upgrades")["TyreGrip"] = value;
		}
	}

	public static int UpgradeEfficiency
	{
		get
		{
			return ContextBox.Get("Upgrades")["Efficiency"].ToInt();
		}
		set
		{
			ContextBox.Get("Upgrades")["Efficiency"] = value;
		}
	}

	public static int UpgradeAerodynamics
	{
		get
		{
			return ContextBox.Get("Upgrades")["Aerodynamics"].ToInt();
		}
		set
		{
			ContextBox.Get("Upgrades")["Aerodynamics"] = value;
		}
	}

	public static int UpgradeGearChange
	{
		get
		{
			return ContextBox.Get("Upgrades")["GearChange"].ToInt();
		}
		set
		{
			ContextBox.Get("Upgrades")["GearChange"] = value;
		}
	}

	/// <summary>
	/// The Cost properties have getters only, so costs cannot be assigned through TWK. A value can
	/// still be written with ContextBox.Get("Upgrades")["CostAcceleration"] = value, as the setters
	/// above do for levels.
	/// </summary>
	public static int UpgradeCostAcceleration
	{
		get
		{
			return ContextBox.Get("Upgrades")["CostAcceleration"].ToInt();
		}
	}

	public static int UpgradeCostBraking
	{
		get
		{
			return ContextBox.Get("Upgrades")["CostBraking"].ToInt();
		}
	}

	public static int UpgradeCostTyreWear
	{
		get
		{
			return ContextBox.Get("Upgrades")["CostTyreWear"].ToInt();
		}
	}

	public static int UpgradeCostTyreGrip
	{
		get
		{
			return ContextBox.Get("Upgrades")["CostTyreGrip"].ToInt();
		}
	}

	public static int UpgradeCostEfficiency
	{
		get
		{
			return ContextBox.Get("Upgrades")["CostEfficiency"].ToInt();
		}
	}

	public static int UpgradeCostAerodynamics
	{
		get
		{
			return ContextBox.Get("Upgrades")["CostAerodynamics"].ToInt();
		}
	}

	public static int UpgradeCostGearChange
	{
		get
		{
			// This reads the "CostGearChange" key, which is separate from the "GearChange" key
			// used by UpgradeGearChange. Changing the level through UpgradeGearChange does not
			// alter the value returned here.
			return ContextBox.Get("Upgrades")["CostGearChange"].ToInt();
		}
	}
}
