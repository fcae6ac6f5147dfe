/*
 * Runs a single-player grand prix. AutoRace builds the grid with the player last, runs pit wall
 * news, the pre-race pit, the intro, the grid and the countdown, then enables the component. From
 * then on, Update watches for the player finishing and routes a top-five finish to EventWon and
 * anything else to EventLost. These methods set TWK.EventWon, award trophies, advance goals and
 * start FinishEvent. Ctrl+digit debug keys and quitting take the same result path through
 * ForceEventEnd and QuitRace.
 */
using Rewired.Utils;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Configures a grand prix race. 
/// </summary>
public class RaceType_NormalRace : RaceType_Base
{
	int playerFinishPos;

	Transform raceTypeUI;

	/// <summary>
	/// StartCoroutine runs AutoRace up to its first yield before ChallengeEventOver is reset below.
	/// </summary>
	void	Awake()
	{
		
		// disable ourselves
		enabled					= false;

		raceTypeUI = GetUITransform("NormalRace");

		// start the autorace
		StartCoroutine(AutoRace());
		TWK.ChallengeEventOver = 0;
	}

	public void	Update() 
	{
		// if player opted to quit the race by pausing
		if(TWK.QuitRace == 1)
		{	
					
			QuitRace();
		}
		
		// Progression-time runs skip all finish handling.
		if(TWK.ProduceProgressionTimes == 1)
		{
			return;
		}

		if(TWK.ChallengeEventOver == 1)
		{
			return;
		}

		// debug send player to a particular race position
		if(DebugHelper.CtrlPress(KeyCode.Alpha0))
		{
			ForceEventEnd("", 10);
			return;
		}

		if(DebugHelper.CtrlPress(KeyCode.Alpha1))
		{
			ForceEventEnd(WorldEvent_GP.Goal.GPFirst.ToString(), 1);
			return;
		}
		if(DebugHelper.CtrlPress(KeyCode.Alpha2))
		{
			ForceEventEnd(WorldEvent_GP.Goal.GPSecond.ToString(), 2);
			return;
		}
		if(DebugHelper.CtrlPress(KeyCode.Alpha3))
		{
			ForceEventEnd(WorldEvent_GP.Goal.GPThird.ToString(), 3);
			return;
		}
		if(DebugHelper.CtrlPress(KeyCode.Alpha4))
		{
			ForceEventEnd(WorldEvent_GP.Goal.GPFourth.ToString(), 4);
			return;
		}
		if(DebugHelper.CtrlPress(KeyCode.Alpha5))
		{
			ForceEventEnd(WorldEvent_GP.Goal.GPFifth.ToString(), 5);
			return;
		}

		// does the player car completed all the laps dictated by the wordld event/race
		// session
		if(FinishedRace(RacingContextManager.inst.SinglePlayer.vehicle))
		{			
			RecordRacePositions();			
			playerFinishPos = RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.position;
			ApplyInRaceRelationshipChanges();
			CheckBeatRival();

			// Positions 1 to 5 go through EventWon, even though fourth and fifth leave
			// TWK.EventWon at 0.
			if (playerFinishPos <= 5)
			{
				EventWon();			
			}
			else
			{
				EventLost();
			}
		}
	}

	/// <summary>
	/// Counts as beating the rival when the rival's team has a larger lastResult than the player's
	/// team.
	/// </summary>
	void CheckBeatRival()
	{
		var rival = CastList.inst.drivers[CONT.Goals.specBeatRival];
		var rTeam = rival.teamData;

		if(rTeam.lastResult > TWK.PlayerTeamData.lastResult)
        {
			CONT.Goals.IncBeatRival();
        }
    }

	/// <summary>
	/// Fakes a finish at a chosen position. EventWon becomes 3 for first, 1 for second or third,
	/// and 0 otherwise. The player is removed from the race order and reinserted at index finishPos
	/// - 1, so finishPos 2 puts them behind the current leader before positions are recorded.
	/// </summary>
	void ForceEventEnd(string goalId, int finishPos)
	{

		TWK.ResultTotalTime = MyExtensions.MinutesSecondsHundredths(RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.time);
        RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.relevantMargin = 10000.0f;
		
		ApplyInRaceRelationshipChanges();
		
		NoGoal();
		if(goalId.Length > 0)
		{
			EventGoal(goalId);
		}

		int wonPos 		= finishPos-1;
        if(finishPos == 1)
        {
			
            TWK.EventWon = 3;
        }
        else if(finishPos < 4)
        {
			
            TWK.EventWon = 1;
        }
        else 
        {
			
            TWK.EventWon = 0;
        }
		var racers  	= new System.Collections.Generic.List<Vehicle>(PositionTracker.inst.carsInRaceOrder);
		racers.Remove(RacingContextManager.inst.SinglePlayer.vehicle);
		racers.Insert(wonPos, RacingContextManager.inst.SinglePlayer.vehicle);
		PositionTracker.inst.carsInRaceOrder		= racers.ToArray();

		RecordRacePositions();
		
		playerFinishPos = RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.position;
		StartCoroutine(FinishEvent("EndRaceGP", WonGO(raceTypeUI), LostGO(raceTypeUI), "[EVENT_RACE_OVER]", "DEBUG", playerFinishPos));
	}

	/// <summary>
	/// When OneShotGPs is off, the base behaviour handles the quit. Otherwise the player is
	/// recorded as a DNF, moved to last place with the maximum time, and the event finishes with
	/// position 10.
	/// </summary>
	protected override void QuitRace()
	{
		if(TWK.OneShotGPs == 0)
		{
			base.QuitRace();
			return;
		}

		
		TWK.ResultTotalTime = "DNF";
        RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.relevantMargin = float.MaxValue;
        RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.dnf = true;

		

		TWK.QuitRace    		= 0;
		TWK.NewPersonalBest 	= 0;

		ApplyInRaceRelationshipChanges();

		NoGoal();
		TWK.EventWon = 0;
		var racers  	= new System.Collections.Generic.List<Vehicle>(PositionTracker.inst.carsInRaceOrder);
		racers.Remove(RacingContextManager.inst.SinglePlayer.vehicle);
		racers.Add(RacingContextManager.inst.SinglePlayer.vehicle);
		RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.time = float.MaxValue;

		PositionTracker.inst.carsInRaceOrder		= racers.ToArray();
		RecordRacePositions();
		playerFinishPos = RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.position;
		RacingContextManager.inst.SinglePlayer.vehicle.fuelTank.contents = 5f; // no vroom vroom
		StartCoroutine(FinishEvent("EndRaceGP", WonGO(raceTypeUI), LostGO(raceTypeUI), "[GP_TITLE]", "[RETIRED_GP]", 10));
	}

	/// <summary>
	/// Counts how many of the S, W and H letters appear in the player's last tyre strategy. A
	/// strategy such as "SSH" gives 2, which earns the trophy; a strategy with only one compound
	/// does not.
	/// </summary>
	void CheckTyreUse()
	{
		int tyreCount = 0;

		var rr = RacingContextManager.inst.SinglePlayer.vehicle.raceRecord;

		if(rr.lastTyreStrat.Contains("S"))
		{
			tyreCount ++;
		}

		if(rr.lastTyreStrat.Contains("W"))
		{
			tyreCount ++;
		}

		if(rr.lastTyreStrat.Contains("H"))
		{
			tyreCount ++;
		}

		if(tyreCount > 1)
		{
			TrophyCabinet.Award("FinishGPTyres");
		}

	}
	/// <summary>
	/// A finish below fifth ends the win streak.
	/// </summary>
	void EventLost()
	{
		
		TWK.ResultTotalTime = MyExtensions.MinutesSecondsHundredths(RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.time);
        RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.relevantMargin = RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.time;
		CONT.Tier.gPWinsInRow = 0;

		CheckTyreUse();

		TWK.EventWon = 0;
		NoGoal();

		StartCoroutine(FinishEvent("EndRaceGP", WonGO(raceTypeUI), LostGO(raceTypeUI), "[GP_TITLE]", "[BOTTOM_FIVE]", playerFinishPos));
	}

	/// <summary>
	/// Counts broken engine, chassis, brakes and gearbox. One broken part awards "WinBroken"; two
	/// or more award both trophies.
	/// </summary>
	void CheckBrokenParts()
	{
		int pastEol = 0;

		Vehicle raceCar = RacingContextManager.inst.SinglePlayer.vehicle;
		if(raceCar.engine.broken)
		{
			pastEol++;
		}
		if(raceCar.chassis.broken)
		{
			pastEol++;
		}
		if(raceCar.brakes.broken)
		{
			pastEol++;
		}
		if(raceCar.gearbox.broken)
		{
			pastEol++;
		}
		if(pastEol >= 1)
		{
			TrophyCabinet.Award("WinBroken");
		}
		if(pastEol >= 2)
		{
			TrophyCabinet.Award("WinBroken2");
		}

	}		


	/// <summary>
	/// Called only for positions 1 to 5. Any position above 1 resets the win streak. Each case sets
	/// EventWon and the podium or victory text, then records its own goal.
	/// </summary>
	void EventWon()
	{
		TWK.ResultTotalTime = MyExtensions.MinutesSecondsHundredths(RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.time);
        RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.relevantMargin = RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.time;


		CheckTyreUse();
		TWK.EventWon = 0;
		string 	titleMessage = "[GP_TITLE]";
		string 	subMessage = "[TOP_FIVE]";
		NoGoal();

		if(playerFinishPos > 1)
		{
			CONT.Tier.gPWinsInRow = 0;
		}
		switch(playerFinishPos)
		{
		case 1:			
			TrophyCabinet.Award(CONT.WorldEvent.achievementID);
			TrophyCabinet.Award("WinGP");
			CONT.Tier.gPWinsInRow ++;
			// The thresholds are cumulative: a tenth straight win also meets the five-win check.
			if(CONT.Tier.gPWinsInRow >= 5)
			{
				TrophyCabinet.Award("WinGPsInRowA");
			}
			if(CONT.Tier.gPWinsInRow >= 10)
			{
				TrophyCabinet.Award("WinGPsInRowB");
			}

			TWK.GPSWon++;
			if(TWK.GPSWon >= 25)
			{
				TrophyCabinet.Award("WinGPS");
			}
			CheckBrokenParts();

			if(Environment.inst.maxRainRate > 0.3f)
            {
				TrophyCabinet.Award("WinWet");
            }
			
			TWK.EventWon = 3;

			subMessage = "[EVENT_END_VICTORY]";
				
			// Boost-free goals advance only when no boost was used; the regular win and podium
			// goals always advance.
			if(TWK.UsedBoost == 0)
			{
				CONT.Goals.IncWinGP_NB();
				CONT.Goals.IncPodiumGP_NB();

			}
			CONT.Goals.IncWinGP();
			CONT.Goals.IncPodiumGP();

            if(TWK.RaceWet > 0)
            {
				CONT.Goals.IncWinWet();
            }
			
			if(CONT.Goals.worstImpact < TWK.CountsAsCrash)
			{
				CONT.Goals.IncWinNoCrash();
			}

			// The one-stop and two-stop goals need exact pit stop counts, so three stops advances
			// neither.
			if(CONT.Goals.pitstopCount == 1)
            {
				CONT.Goals.IncWin1Stop();
            }
			if(CONT.Goals.pitstopCount == 2)
			{
				CONT.Goals.IncWin2Stop();
			}

			EventGoal(WorldEvent_GP.Goal.GPFirst.ToString());
			break;

		case 2:	
			TWK.EventWon = 1;
			
			subMessage = "[EVENT_END_PODIUM]";

			
			if(TWK.UsedBoost == 0)
			{
				CONT.Goals.IncPodiumGP_NB();
			}
			
			CONT.Goals.IncPodiumGP();

			EventGoal(WorldEvent_GP.Goal.GPSecond.ToString());
			break;

		case 3:	
			TWK.EventWon = 1;		
			subMessage = "[EVENT_END_PODIUM]";
							
			if(TWK.UsedBoost == 0)
			{
				CONT.Goals.IncPodiumGP_NB();
			}

			CONT.Goals.IncPodiumGP();


			EventGoal(WorldEvent_GP.Goal.GPThird.ToString());
			break;

		case 4:		
			// nothing, but conditions succeeded				
			
			EventGoal(WorldEvent_GP.Goal.GPFourth.ToString());
			
			break;

		case 5:			
			// nothing, but conditions succeeded
			
			EventGoal(WorldEvent_GP.Goal.GPFifth.ToString());
			
			break;
		}
	
		StartCoroutine(FinishEvent("EndRaceGP", WonGO(raceTypeUI), LostGO(raceTypeUI), titleMessage, subMessage, playerFinishPos));		
	}
	
	public static void RaceConfigure()
	{
		DefaultTWKSettings();		
	}

	/// <summary>
	/// The pit wall news runs before racing contexts are configured, and the player is upgraded
	/// afterwards. The player takes grid slot 9 and rivals fill slots 0 to 8.
	/// </summary>
	public IEnumerator		AutoRace()
	{
		DefaultTWKSettings();	
					
		TWK.PreRacePit = 1;
		
		yield return DoPitWallNews();

		RacingContextManager.inst.ConfigureActiveRacingContexts();
		RacingContextManager.inst.SinglePlayer.ConfigureFromUpgradeSettings(CONT.Upgrades);		
		ApplyRandomBoostsAndPenalties(-0.1f, 0.1f);
		Debug.Log("Done Pit Wall News in Normal Race");

		vehiclesInGridOrder[9] = SetupPlayer(RacingContextManager.inst.SinglePlayer, -1, false);
		if(TWK.ProduceProgressionTimes == 1)
		{
			SetupRivals_LeaderProgression(0, 8, 1);
		}
		else
		{
			SetupRivals(0, 8, 1);
		}

		// The grid perk swaps the player's slot 9 with slot 8.
		if(Perks.PerkRegistry.gridPosBoost == 1)
		{
			SwapCarGridPositions(9 , 8);
		}

		if(TWK.SwapLeader >= 0)
		{
			SwapCarGridPositions(0,1);
		}
		
		SetGridContexts();

        RacingContextManager.inst.PrepCamerasForRaceStart();

		PittingTrigger.inst.StartFromPitsWithStrategy(RacingContextManager.inst.SinglePlayer.vehicle);

		// Blocks the intro until every car has left the pre-race pit.
		while(SomeoneStillPitting())
		{  
			yield return null;
		}

		TWK.PreRacePit = 0;

		TWK.CameraState = "Intro";

		yield return WaitForPlayerPressToBeginRace();
		
		TWK.CameraState = "Grid";		

		
		yield return ShowGrid();
		
		BeginCountdown(true);
		ReadySteady.Go("R_CanRev");
		EnableRewind();


		enabled = true;
	}

	/// <summary>
	/// The first launch boost argument is fixed at 0.5. The second falls from lapsFactor at gridPos
	/// 1 to 0 at gridPos 8; for example, a 6-lap race at gridPos 1 gives 1.
	/// </summary>
	public override void ConfigTraits(TeamTraits traits, int gridPos) 
	{
		traits.Config_ByProgression(gridPos);
		

		float lapsFactor = CONT.WorldEvent.Laps/6f;

		traits.CalcLaunchBoosts( 0.5f
			, Mathf.InverseLerp(8,1,gridPos) * lapsFactor);
	}


}
