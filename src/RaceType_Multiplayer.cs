/*
 * Runs a local multiplayer race as one long coroutine, using state shared through the static
 * CONT.Multiplayer and TWK stores. AutoRace links each active racing context to its player slot
 * and builds the grid, with optional AI cars. It orders the grid by cumulative points, restores
 * each car's wear and wing damage from the previous race, and runs the countdown. It then watches
 * for finishers and allows a fixed grace period after the first one. At the end it writes wear
 * back to CONT.Multiplayer, shows the winner and hands control to the flow with
 * "EndRaceMultiplayer".
 */
using Rewired.Utils;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Configures a multiplayer race. 
/// </summary>
public class RaceType_Multiplayer : RaceType_Base
{
	int playerFinishPos;

	Transform raceTypeUI;

	/// <summary>
	/// Starts disabled so Update's quit check only runs once AutoRace has finished pre-race setup
	/// and the countdown and sets enabled back to true.
	/// </summary>
	void	Awake()
	{
		// disable ourselves
		enabled = false;

		raceTypeUI = GetUITransform("Multiplayer");		
		
		TWK.ChallengeEventOver = 0;
		// start the autorace
		StartCoroutine(AutoRace());
	}

	void LateUpdate()
	{
		
	}


	public void	Update() 
	{
		// if player opted to quit the race by pausing
		if(TWK.QuitRace == 1)
		{	
			QuitRace();

			return;         	        	
		}		

		if(TWK.ChallengeEventOver == 1)
		{	
			return;
		}		
		
	}

	public static void RaceConfigure()
	{
		DefaultTWKSettings();		
	}

	/// <summary>
	/// The order of steps matters here. Contexts are linked before vehicles are set up, the grid is
	/// reordered before SetGridContexts, and persisted wear is applied only after the intro. The
	/// race loop runs only after the countdown.
	/// </summary>
	public IEnumerator		AutoRace()
	{		
		// Rival grid spots are looked up under PlugNPlay.inst later on, so this waits frame by
		// frame until it exists.
		while(PlugNPlay.inst == null)
		{
			yield return null; 
		}

		Environment.inst.debugRaceData = TWK.RaceData;
		DefaultTWKSettings();	
		{
			// Assigns pit garages to the teams at indices 3 to 9 in a fixed mapping; for example,
			// team 9 gets garage 9 and team 5 gets garage 8. This needs at least ten teams in the
			// race data.
			TeamData[] tds = TWK.RaceData.teamsInRace;
			tds[9].pitGarageIndex = 9;
			tds[5].pitGarageIndex = 8;
			tds[8].pitGarageIndex = 7;
			tds[4].pitGarageIndex = 6;
			tds[7].pitGarageIndex = 5;
			tds[3].pitGarageIndex = 4;
			tds[6].pitGarageIndex = 3;
		}
		ApplyRandomBoostsAndPenalties(-0.1f, 0.1f);
		TWK.StartingEngineWear    = 0.00f;
		TWK.StartingSuspensionWear= 0.00f;
		TWK.StartingGearboxWear   = 0.00f;
		TWK.StartingBrakesWear    = 0.00f;
		
		TWK.PreRacePit = 1;
		{
			// connect contexts and custom vehicles
			RacingContextManager.inst.playerCount = CONT.Multiplayer.playerCount;
			
			// Clears the player-indexed slots first, so a player who is not active this race keeps
			// no context from a previous race.
			for(int i = 0; i < RacingContextManager.inst.racingContexts.Count; i ++)
			{
				CONT.Multiplayer.racingContexts[i] = null;				
			}
			
			RacingContextManager.inst.ConfigureActiveRacingContexts();
			
			float extraDelay = 0f;
			// Staggers the pit minigame delay per active player in list order, giving 0, 0.5 and
			// 1.0 seconds for three players.
			foreach(var i in RacingContextManager.inst.activeRacingContexts)
			{
				CONT.Multiplayer.racingContexts[i.playerIndex] = i;
				CONT.Multiplayer.racingContexts[i.playerIndex].pitMinigame.extraDelay = extraDelay;
				extraDelay += 0.5f;
				
				i.hudColourBright = CONT.Multiplayer.driverColours[i.playerIndex];
				
			}
			RacingContextManager.inst.PickUIColours();

			Vector3 playerPos = RacingContextManager.inst.SinglePlayer.vehicle.transform.position;
			Quaternion playerRot = RacingContextManager.inst.SinglePlayer.vehicle.transform.rotation;

			// With any AI cars the grid always has ten slots; otherwise it has exactly one slot
			// per human.
			vehiclesInGridOrder = new Vehicle[ CONT.Multiplayer.aICars > 0f?10:CONT.Multiplayer.playerCount];


			int topIndex = vehiclesInGridOrder.Length;
						
			var activeRacers = RacingContextManager.inst.activeRacingContexts;

			// build vehicle order first
			foreach(var i in activeRacers)
			{
				i.tla = CONT.Multiplayer.driverTLA[i.playerIndex];
				i.ConfigureFromSingleSettingAndHandicap(CONT.Multiplayer.tier, CONT.Multiplayer.driverHCap[i.playerIndex] );			
				SetupPlayer(i, -1, false);

				// The check uses topIndex before it is decremented. With AI (length 10), the first
				// human stays where it is and fills slot 9, while the second is moved to "Rival9"
				// and fills slot 8. Without AI and with two players, they move to "Rival2" and
				// "Rival1" and fill slots 1 and 0.
				if(topIndex < 10)
				{
					GameObject rSpot = PlugNPlay.inst.rivals.FindInChildren("Rival" + topIndex.ToString());
					i.vehicle.rigid.position = i.vehicle.transform.position = rSpot.transform.position;
					i.vehicle.rigid.rotation = i.vehicle.transform.rotation = rSpot.transform.rotation;
				}

				topIndex--;
				vehiclesInGridOrder[topIndex]	= i.vehicle;
			}

			if(CONT.Multiplayer.aICars > 0f)
			{
				// The upper bound shrinks by one per human; with two active players the call is
				// SetupRivals(0, 7, 1).
				SetupRivals(0,9 - RacingContextManager.inst.activeRacingContexts.Count, 1);
			}

			// generate new order
			Vector3[] poss = new Vector3[vehiclesInGridOrder.Length];
			Quaternion[] rots = new Quaternion[vehiclesInGridOrder.Length];
			int[] ints = new int[vehiclesInGridOrder.Length];
			// Positions and rotations are captured before any car moves, because the reorder loop
			// below moves cars onto slots that other cars may still need to read.
			for(int i = 0; i < vehiclesInGridOrder.Length; i++)
			{
				ints[i] = i;
				poss[i] = vehiclesInGridOrder[i].transform.position;
				rots[i] = vehiclesInGridOrder[i].transform.rotation;
			}

			// Sorts slot indices by ascending cumulative points. The points are looked up by grid
			// slot index, so the slot whose entry is lowest ends up at position 0.
			System.Array.Sort(ints, (v1,v2)=> { return CONT.Multiplayer.cumulativePoints[v1].CompareTo(CONT.Multiplayer.cumulativePoints[v2]);});

			Vehicle[] sorted = new Vehicle[vehiclesInGridOrder.Length];
			int nonHumanTop = 0;
			for(int i = 0; i < vehiclesInGridOrder.Length; i ++)
			{
				Vehicle vstore = vehiclesInGridOrder[ints[i]];
				// Only human cars take their sorted position. An AI car in the sorted order is
				// replaced by the next vehicle taken from the start of the original array, so AI
				// cars fill the remaining slots in their original order.
				if(vstore.racingContext == null)
				{
					vstore = vehiclesInGridOrder[nonHumanTop];
					nonHumanTop++;
				}
				vstore.rigid.position = vstore.transform.position = poss[i];
				vstore.rigid.rotation = vstore.transform.rotation = rots[i];
				sorted[i] 	= vstore;
			}
			
			vehiclesInGridOrder = sorted;

			SetGridContexts();

			PlugNPlay.inst.rivals.SetActive(false);

			yield return ReadySteady.WaitForIt("R_PitWallNewsReady");

			yield return PitWallNews.inst.MPIntro();
			
			// switch to the race camera
			TWK.CameraState = "Race";		
			UISettings.uiWantsMouse = false;
	        RacingContextManager.inst.PrepCamerasForRaceStart();

			// Every human starts with two laps' worth of fuel for the current tier.
			float startFuel = CONT.ActiveTrackData.fuelPerLapByTier[CONT.Multiplayer.tier] * 2f;
			RacingContextManager.inst.EnableSeparators();

			foreach(RacingContext ctx in activeRacers)
			{
				ctx.vehicle.fuelTank.contents = startFuel;
				ctx.vehicle.driverInfo.gameObject.SetActive(false);

				// Wear and wing damage carry over between races through CONT.Multiplayer and are
				// written back after the race.
				ctx.engineWear = CONT.Multiplayer.engineWear[ctx.playerIndex];
				ctx.suspensionWear = CONT.Multiplayer.suspensionWear[ctx.playerIndex];
				ctx.gearboxWear = CONT.Multiplayer.gearboxWear[ctx.playerIndex];
				ctx.brakesWear = CONT.Multiplayer.brakesWear[ctx.playerIndex];

				ctx.vehicle.frontWing.damage = CONT.Multiplayer.frontWingDamage[ctx.playerIndex];
				ctx.vehicle.rearWing.damage = CONT.Multiplayer.rearWingDamage[ctx.playerIndex];
			}

			if(CONT.Multiplayer.pitting == 1)
			{			
				foreach(RacingContext ctx in activeRacers)
				{
					PittingTrigger.inst.StartFromPits(ctx.vehicle);
				}

				while(SomeoneStillPitting())
				{  
					yield return null;
				}			
			}
		}
				
		TWK.PreRacePit = 0;

		BeginCountdown(true);
		ReadySteady.Go("R_CanRev");

		enabled = true;

		var racers = RacingContextManager.inst.activeRacingContexts;
		bool racing = true;
		bool someoneFinished = false;
		float endRacePeriod = 30.0f;
		// Each frame, racing stays true while any player has not finished. The loop ends when all
		// players have finished, or 30 seconds after the first finisher.
		while(racing)
		{			
			yield return null;

			racing = false;
			foreach(var i in racers)
			{ 	
				if(i.vehicle.raceRecord.finishedRace)
				{
					// PostRaceAutoDrive sets selfDrive, so this branch runs only once per finished
					// car.
					if(!i.vehicle.control.selfDrive)
					{
						PostRaceAutoDrive(i);

						// Only the first human finisher triggers the leader message and the
						// countdown shown to the others.
						if(!someoneFinished)
						{
							ShowLeaderWinningMessage(i);
							ShowEliminationCountdown(racers);
						}

						someoneFinished = true;
					}					
				}
				else 
				{
					racing = true;
				}
			}

			if(someoneFinished)
			{
				endRacePeriod -= Time.deltaTime;
				if(endRacePeriod <= 0f)
				{
					break;
				}
			}
		}

		HideEliminationCountdown(racers);

		// Persists wear for every racer, finished or not. Any unfinished human car is handed to
		// the AI so it keeps driving behind the result screen.
		foreach(var i in racers)
		{
			CONT.Multiplayer.engineWear[i.playerIndex] = i.engineWear;
			CONT.Multiplayer.suspensionWear[i.playerIndex] = i.suspensionWear;			
			CONT.Multiplayer.gearboxWear[i.playerIndex] = i.gearboxWear;			
			CONT.Multiplayer.brakesWear[i.playerIndex] = i.brakesWear;			

			CONT.Multiplayer.frontWingDamage[i.playerIndex] = i.vehicle.frontWing.damage;
			CONT.Multiplayer.rearWingDamage[i.playerIndex] = i.vehicle.rearWing.damage;
			
			if(!i.vehicle.control.selfDrive)
			{
				PostRaceAutoDrive(i);		
			}
		}

		RecordRacePositions();

		TWK.ChallengeEventOver = 1;
		{
			var message = GameObject.FindGameObjectWithTag("EventCompleteMessage").GetComponent<EventCompleteMessage>();
			
			string title = "[EVENT_CHAMP]";
			string msg = "[MP_WINNER_WAS]";
			// The winner is labelled by TLA if it is a human car, or by the team driver's full
			// name for an AI car.
			if(RaceOutcome.inst.records[0].vehicle.racingContext)
			{
				msg = msg.WithParams(RaceOutcome.inst.records[0].vehicle.racingContext.tla);
			}
			else
			{
				msg = msg.WithParams(RaceOutcome.inst.records[0].vehicle.control.team.driver["FullName"]);
			}
			
			message.Show(title, msg, 1);	
			TWK.PressToContinue = 1;	
			TWK.ChallengeEventOver = 1;	
			
			// wait for the user to continue
			while(!racers[0].player.GetButtonDown("UISelect")
				&& !racers[0].player.GetButtonDown("UIContinue")
				&& Input.touchCount <= 0)
			{
				yield return null;
			}
			
			Hullabaloo.AutoPlay("Select");

			message.Hide();
			TWK.PressToContinue = 0;
		}
		FlowPump.Message("EndRaceMultiplayer");
	}



	/// <summary>
	/// Turns on the end-race timer only for players still racing when the first finisher crosses
	/// the line.
	/// </summary>
	void ShowEliminationCountdown(System.Collections.Generic.List<RacingContext> racers)
	{
		foreach(var i in racers)
		{
			if(!i.vehicle.raceRecord.finishedRace)
			{
				i.multiplayerHUD.FindInChildren("END RACE TIMER").SetActive(true);
			}
		}
	}

	void HideEliminationCountdown(System.Collections.Generic.List<RacingContext> racers)
	{
		foreach(var i in racers)
		{
			i.multiplayerHUD.FindInChildren("END RACE TIMER").SetActive(false);
		}
	}
	/// <summary>
	/// Sends "won" if the finisher is in position 1, otherwise "finished" with the ordinal
	/// position. The message goes to every active player except the finisher.
	/// </summary>
	void ShowLeaderWinningMessage(RacingContext winner)
	{
		Context.Box("MPlayer", winner);
		
		string msg = "[MP_PLAYER_WON]";
		if(winner.vehicle.racePosition != 1)
		{
			msg = "[MP_PLAYER_FINISHED]".WithParams(winner.vehicle.racePosition.WithOrdinal(false));
		}

		foreach(var i in RacingContextManager.inst.activeRacingContexts)
		{
			if(i != winner)
			{
				i.feedback.QueuePitMessage(msg ,"Pete", "PM_Appear", i.feedback.PitMessageInfo);
			}
		}
	}
	
	/// <summary>
	/// Hands a finished car to the AI with a fixed driving profile, sets its tyre wear factor and
	/// engine consumption to zero, and attaches a Spectacle bound to this context.
	/// </summary>
	void PostRaceAutoDrive(RacingContext rc)
	{
		rc.hudCamera.enabled = false;
		rc.feedback.Hide();
		rc.vehicle.control.selfDrive = true;
		rc.vehicle.control.aiVersion = 2;
		rc.vehicle.control.team.traits.profileThisRace.acceleration = 0.8f;
		rc.vehicle.control.team.traits.profileThisRace.braking = 0.8f;
		rc.vehicle.control.team.traits.profileThisRace.cornering = 1.2f;
		rc.vehicle.control.team.traits.profileThisRace.topSpeed = 0.8f;
		
		foreach(Tyre tys in rc.vehicle.wheels)
		{
			tys.wearFactor = 0f;
		}
		rc.vehicle.engine.consumption = 0f;
		
		rc.vehicle.gameObject.AddComponent<Spectacle>().racingContext = rc;
	}
			

	/// <summary>
	/// Launch boosts favour the front of the grid and busier AI fields. For example, with gridPos
	/// 1, 3 AI cars and 10 laps: the first argument is 1×0.5 + 0.5×0.5 = 0.75 and the second is
	/// 1×0.5 = 0.5. At gridPos 8 both grid terms become 0.
	/// </summary>
	public override void ConfigTraits(TeamTraits traits, int gridPos) 
	{
		traits.Config_ByMPDifficulty(CONT.Multiplayer.aICars 
			, gridPos, CONT.Multiplayer.Laps);

		float lapsFactor = CONT.WorldEvent.Laps/20f;

		float playerCountFactor = Mathf.InverseLerp(1,5f, CONT.Multiplayer.aICars) * 0.5f;
		traits.CalcLaunchBoosts(Mathf.InverseLerp(8,1,gridPos) * 0.5f
			+ playerCountFactor
			, Mathf.InverseLerp(8,1,gridPos) * lapsFactor);
	}

	/// <summary>
	/// Turns off the per-player lap-time panel and its animator flag, since the event message has
	/// no lap times to show in multiplayer.
	/// </summary>
	protected override void PopulateLapTimes(EventCompleteMessage message)
	{
		GameObject pravn = message.gameObject.FindInChildren("Player_Lap_Times");
		message.animator.SetBool("ShowLapTimes", false);
		pravn.SetActive(false);
	} 


}
