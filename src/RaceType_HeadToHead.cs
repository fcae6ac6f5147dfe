/*
 * Runs a one-on-one race between the player and a single rival and turns the outcome into event
 * results. Awake stops per-frame updates and starts AutoRace, which sets up the player and spawns
 * the one rival through SetupRivals_OnlyOne. AutoRace then waits for the player's start press and
 * turns updates back on. Update watches both cars each frame: the rival finishing queues a pit
 * message and may end the event as a loss, while the player finishing decides win or loss.
 * EventWon, EventLost and ForceEventEnd write result fields on TWK and start FinishEvent with the
 * head-to-head end screen.
 */
using UnityEngine;
using System.Collections;

public class RaceType_HeadToHead : RaceType_Base
{
    public GameObject locatorPlayer;
    public GameObject locatorRival;
	/// <summary>
	/// Assigned only in SetupRivals_OnlyOne; EventWon and EventLost read its driver's first name,
	/// so they rely on that setup having spawned the rival.
	/// </summary>
	private Vehicle rival;
	[Tooltip(" Difficulty, one of: [EASY], [MEDIUM], [HARD], [INSANE], [TRIVIAL]")]
	public string customDifficulty = "[MEDIUM]";
	/// <summary>
	/// Passed as the second argument to the rival's CalcLaunchBoosts, with 1.0 as the first.
	/// </summary>
	const float rubberband = 0.5f;
	Transform raceTypeUI;
	/// <summary>
	/// Latches the first frame the rival is seen finished, so the pit message and the early loss
	/// fire once and not on every later frame.
	/// </summary>
	private bool rivalFinishedCache;

    void Awake()
    {
		// Keeps Update from running during setup; AutoRace sets enabled back to true after the
		// countdown starts, and the coroutine keeps running while the component is disabled.
		enabled = false;
		raceTypeUI = this.GetUITransform ("HeadToHead");
		StartCoroutine (AutoRace());
		// Reset at start so Update does not skip its checks because an earlier event left the flag
		// at 1.
		TWK.ChallengeEventOver = 0;
		rivalFinishedCache = false;
    }
	
	public void Update()
	{
		// Quit is checked before the event-over test, so a quit request is still handled after the
		// result is in.
		if (TWK.QuitRace == 1) 
		{
			this.QuitRace ();
		}
		
		if (TWK.ChallengeEventOver == 1) 
		{
			return;
		}
		
		// Ctrl+F1 to F4 end the event at once: F1 with no goal, the others each marking one
		// head-to-head goal.
		if (DebugHelper.CtrlPress(KeyCode.F1))
		{
			ForceEventEnd("");
		}
		else if (DebugHelper.CtrlPress(KeyCode.F2))
		{
			ForceEventEnd(WorldEvent_HeadToHead.Goal.RIWinNoRewind.ToString());
		}
		else if (DebugHelper.CtrlPress(KeyCode.F3)) 
		{
			ForceEventEnd(WorldEvent_HeadToHead.Goal.RIWinRewind.ToString());
		}
		else if (DebugHelper.CtrlPress(KeyCode.F4)) 
		{
			ForceEventEnd(WorldEvent_HeadToHead.Goal.RIComplete.ToString());
		}
		else
		{
			// The rival check runs before the player's in the same frame, so with
			// EndRivalRaceEarly at 1 the loss is recorded before the player check.
			if(FinishedRace(rival) && !rivalFinishedCache)
			{
				rivalFinishedCache = true;
				//Note! Assumed the function for queue pit message will handle the case of several being issued on top of each other
				//This just guards how we trigger interesting player interactions
				RacingContextManager.inst.SinglePlayer.feedback.QueuePitMessage("[PM_RIVAL_WON]", "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageInfo);
				
				if(TWK.EndRivalRaceEarly == 1)
				{
					this.RecordRacePositions();
					this.ApplyInRaceRelationshipChanges();
					this.EventLost();
				}
			}
			
			if(FinishedRace(RacingContextManager.inst.SinglePlayer.vehicle))
			{
				// The player wins only if the rival has not finished by this frame; if both are
				// seen finished in the same frame it counts as a loss.
				bool playerRaceStandings_GreaterThanNoRival_SO_Won = !FinishedRace(rival);
				this.RecordRacePositions();
				this.ApplyInRaceRelationshipChanges();
				
				if(playerRaceStandings_GreaterThanNoRival_SO_Won)
				{
					this.EventWon();
				}
				else
				{
					this.EventLost();
				}
			}
		}
	}
	
	private void ForceEventEnd(string goalId)
	{
		// Debug ends record no margin: a dash as text and zero as the number, the same as a loss.
		TWK.ResultWinningMargin = "-";
		RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.relevantMargin = 0;
		NoGoal();
		
		// An empty goalId, the F1 case, ends the event with no goal marked.
		if(goalId.Length > 0)
		{
			this.EventGoal(goalId);
		}
		
		StartCoroutine(FinishEvent("EndRaceHeadToHead", WonGO(raceTypeUI), LostGO(raceTypeUI), "[RVL_TITLE]", "DEBUG", 0));
	}
	
	private void EventLost()
	{
		TWK.ResultWinningMargin = "-";
		RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.relevantMargin = 0;
		TWK.EventWon = 0;
		NoGoal();
		this.EventGoal(WorldEvent_HeadToHead.Goal.RIComplete.ToString());
		
		TWK.RaceEventNewsTitle = "[NEWS_RR_REPEAT_TITLE]";
		TWK.RaceEventNewsBody = "[NEWS_RR_REPEAT_BODY]";
		
		// Until the rewind-win goal is complete, the lose news text replaces the repeat text set
		// just above.
		if(!CONT.WorldEvent.GoalIsComplete(WorldEvent_HeadToHead.Goal.RIWinRewind.ToString()))
		{
			TWK.RaceEventNewsTitle = "[NEWS_RR_LOSE_TITLE]";
			TWK.RaceEventNewsBody = "[NEWS_RR_LOSE_BODY]";
		}
		
		StartCoroutine(FinishEvent("EndRaceHeadToHead", WonGO(raceTypeUI), LostGO(raceTypeUI), "[RVL_TITLE]", "[RVL_LOST]{" + rival.control.team.driver.firstName + "}", 0));
	}
	
	private void EventWon()
	{
		// The absolute value keeps the winning margin non-negative whatever sign
		// GetRelativeTrackTime returns; it is stored both as text and as the record's
		// relevantMargin.
		float win_d = Mathf.Abs(PositionTracker.inst.GetRelativeTrackTime(0, 1));
		TWK.ResultWinningMargin = MyExtensions.MinutesSecondsHundredths(win_d, -1);
		RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.relevantMargin = win_d;
		// 2 marks a win with rewinds; the no-rewind branch below raises it to 3.
		TWK.EventWon = 2;
		NoGoal();
		string lastRaceEventStr = "[RVL_WON]{" + rival.control.team.driver.firstName + "}";
		
		TWK.RaceEventNewsTitle = "[NEWS_RR_REPEAT_TITLE]";
		TWK.RaceEventNewsBody = "[NEWS_RR_REPEAT_BODY]";
		
		if(Rewind.HasUsedRewinds())
		{
			// When EventGoal returns false the win news replaces the repeat text; otherwise the
			// repeat text stays.
			if(!this.EventGoal(WorldEvent_HeadToHead.Goal.RIWinRewind.ToString()))
			{
				TWK.RaceEventNewsTitle = "[NEWS_RR_WIN_TITLE]";
				TWK.RaceEventNewsBody = "[NEWS_RR_WIN_BODY]";
			}
		}
		else 
		{
			TWK.EventWon = 3;
			lastRaceEventStr = "[RVL_WON_NORW]{" + rival.control.team.driver.firstName + "}";
			
			// Here a true result blanks the news title and body instead of keeping the repeat
			// text.
			if(!this.EventGoal(WorldEvent_HeadToHead.Goal.RIWinNoRewind.ToString()))
			{
				TWK.RaceEventNewsTitle = "[NEWS_RR_NOREWINDS_TITLE]";
				TWK.RaceEventNewsBody = "[NEWS_RR_NOREWINDS_BODY]";
			}
			else
			{
				TWK.RaceEventNewsTitle = "";
				TWK.RaceEventNewsBody = "";
			}
		}
		
		// Goal counters: the no-boost win only when UsedBoost is 0, the wet win when RaceWet is
		// positive, and the no-crash win when the worst impact stayed below CountsAsCrash.
		if (TWK.UsedBoost == 0) 
		{
			CONT.Goals.IncWinH2H_NB();
		}
		
		CONT.Goals.IncWinH2H();
		
		if (TWK.RaceWet > 0) 
		{
			CONT.Goals.IncWinWet();
		}
		
		if (CONT.Goals.worstImpact < TWK.CountsAsCrash) 
		{
			CONT.Goals.IncWinNoCrash ();
		}
		
		StartCoroutine(FinishEvent("EndRaceHeadToHead", WonGO(raceTypeUI), LostGO(raceTypeUI), "[RVL_TITLE]", lastRaceEventStr, -1));
	}

    public void SetupRivals_OnlyOne()
    {
        PlugNPlay pnp = FindObjectOfType<PlugNPlay>();
        Debug.LogWarning("Starting race type [RaceType_HeadToHead]");
        Feedback tellme = FindObjectOfType<Feedback>();
        GameObject rivalPool = null;
        WorldEvent_HeadToHead worldEvent = (WorldEvent_HeadToHead)CONT.WorldEvent;
        int rivalIndex = worldEvent.rivalIndex;
        TWK.SeasonProgressFrac = 1.0f;

        if (pnp.rivals != null)
        {
            rivalPool = pnp.rivals;
            rivalPool.SetActive(true);

            // Walks teamsInRace up to teamsUsedInRace minus 2, spawning the team at rivalIndex and
            // destroying the Rival locator for every other index. Example: rivalIndex 2 with
            // teamsUsedInRace 5 spawns teamsInRace[2] from Rival3 and destroys Rival1, Rival2 and
            // Rival4.
            for (int i = 0; i < TWK.RaceData.teamsUsedInRace - 1; i++)
            {
                if (rivalIndex == i)
                {
                    CONT.WorldEvent.participatingTeams.AddIfNew(TWK.RaceData.teamsInRace[i]);
                    int offset = i + 1; //skip player team at index 0
                    Vehicle vehicle = TWK.RaceData.teamsInRace[i].SpawnAI(rivalPool.transform.Find("Rival" + offset.ToString()), offset, Waypoint.startFinish);
                    // Rival strength comes from the world event's objectiveChallenge cast to int,
                    // then launch boosts use the fixed rubberband.
                    vehicle.control.team.traits.Config_ByProgression((int) worldEvent.objectiveChallenge);
                    vehicle.control.team.traits.CalcLaunchBoosts(1.0f, rubberband);
                    vehicle.ReadyForTrack();
                    // The spawn locator only seeds the vehicle; it is then moved onto
                    // locatorRival.
                    vehicle.transform.position = locatorRival.transform.position;
                    vehicle.transform.rotation = locatorRival.transform.rotation;
                    vehicle.driverInfo.gameObject.SetActive(false);
                    this.rival = vehicle;
                    
                    // The rival takes grid slot 0; AutoRace puts the player in slot 1.
                    RaceType_Base.vehiclesInGridOrder[0] = vehicle;
					// One new record is shared by the vehicle and its team; lapCount and position
					// start at -1 and finishedRace at false.
					vehicle.raceRecord = vehicle.control.team.raceRecord = new RaceOutcome.RaceRecord()
                    {
                        lapCount = -1,
                        lastTyreStrat = "",
                        teamData = TWK.RaceData.teamsInRace[i],
                        team = TWK.RaceData.teamsInRace[i].teamName,
                        time = 0.0f,
                        vehicle = vehicle,
                        position = -1,
                        finishedRace = false,
												teamIndexInRaceData = i
                    };
                }
                else
                {
                    Destroy(rivalPool.transform.Find("Rival" + (i + 1).ToString()).gameObject);
                }
            }
        }
    }

    public static void RaceConfigure()
    {
        // Defaults go first, so the overrides below are not overwritten.
        DefaultTWKSettings();
        //Override
        TWK.BlockDurationEnabled = 0;
        TWK.PermanentMaxAggression = 1;
    }

    public static IEnumerator AutoRace_OLD(RaceType_HeadToHead eventRef)
    {
        // Static variant that takes the instance as a parameter; it applies PlugNPlay overrides
        // and waits one frame before player setup, then reports readiness with the PNPRaceReady
        // message.
        TWK.QR_Diff = eventRef.customDifficulty;
        RaceType_HeadToHead.RaceConfigure();
        PlugNPlay pnp = FindObjectOfType<PlugNPlay>();
        int overrideInstalledLevel = RaceType_Base.ApplyOverrides(pnp); //Note! we need this BUT dont want to race with upgrades, just upgrade levels
        RaceType_Base.RefreshRaceData();
        yield return null;
        Vehicle vehicle = RaceType_Base.SetupPlayer(RacingContextManager.inst.SinglePlayer, overrideInstalledLevel, true);
        vehicle.fuelTank.contents = ((WorldEvent_HeadToHead)CONT.WorldEvent).fuelAmount;
        RaceType_Base.ForcePlayerStartPos(vehicle, eventRef.locatorPlayer);
        eventRef.SetupRivals_OnlyOne();
        RaceType_Base.SetupCommon();
    	FlowPump.Message ("PNPRaceReady");
    }
    
    /// <summary>
    /// Setup order matters: TWK defaults and pit wall news come before context and upgrade setup,
    /// the difficulty string is set before SetupPlayer, and the player is placed before the rival.
    /// Update stays off until after the start press, countdown and rewind enabling.
    /// </summary>
    public IEnumerator AutoRace()
    {
		DefaultTWKSettings();
		yield return DoPitWallNews();
		RacingContextManager.inst.ConfigureActiveRacingContexts();
		RacingContextManager.inst.SinglePlayer.ConfigureFromUpgradeSettings(CONT.Upgrades);
		TWK.QR_Diff = customDifficulty;
        Vehicle vehicle = RaceType_Base.SetupPlayer(RacingContextManager.inst.SinglePlayer, -1, true);
        // The fuel load comes from the head-to-head world event.
        vehicle.fuelTank.contents = ((WorldEvent_HeadToHead)CONT.WorldEvent).fuelAmount;
        RaceType_Base.ForcePlayerStartPos(vehicle, locatorPlayer);
        RaceType_Base.vehiclesInGridOrder[1] = vehicle;
        SetupRivals_OnlyOne();
		TWK.CameraState = "Intro";
        yield return WaitForPlayerPressToBeginRace();
		BeginCountdown(true);
        ReadySteady.Go("R_CanRev");
		EnableRewind();
        enabled = true;
    }
}
