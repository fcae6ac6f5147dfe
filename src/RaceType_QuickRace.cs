/*
 * Sets up a quick race. The player is set up at an installed level derived from the event tier, AI
 * rivals spawn at numbered grid spots, and "PNPRaceReady" is sent. Each frame, Update ends the
 * event once the player has covered the event's lap count in track lengths.
 */
using Rewired.Utils;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RaceType_QuickRace : RaceType_Base
{	
	void Awake()
	{
		StartCoroutine(AutoRace());
	}

	public void Update() 
	{	
		// did the player complete the set amount of laps - due to the possibility of the player having larger lap lengths
		// than the track data used by TWK
        if(RacingContextManager.inst.SinglePlayer.vehicle.trackCounter.racePosition.y / Environment.inst.trackLength >= CONT.WorldEvent.Laps)
        {            
			NoGoal();
            WorldEventsLibrary.SetComplete(CONT.WorldEvent, true);
            FlowPump.Message("EndRaceGP");            
        }
    }

	/// <summary>
	/// Spawns one AI car for each team except the last counted in teamsUsedInRace. Rival index i
	/// uses spot "Rival" + (i + 1) and difficulty slot i + 1. A fresh race record is shared between
	/// the team data and the vehicle.
	/// </summary>
	public static void SetupRivals_QuickRace( PlugNPlay pnp )
	{
		Feedback feedback 	= FindObjectOfType<Feedback>();
		var pnpRivals		= pnp.rivals;
		GameObject rivalGo 	= null;

		

		if(pnpRivals != null)
		{
			rivalGo				= pnpRivals;
			rivalGo.SetActive(true);

			for(int rivalId = 0; rivalId < TWK.RaceData.teamsUsedInRace - 1; rivalId ++ )
			{	
				int trainId = rivalId + 1;
				Vehicle rival 		= TWK.RaceData.teamsInRace[rivalId].SpawnAI(rivalGo.transform.Find("Rival" + trainId.ToString()), trainId, Waypoint.startFinish); 

				rival.control.team.traits.Config_ByDifficulty(TWK.QR_Diff, trainId);
				rival.ReadyForTrack();

				RaceOutcome.RaceRecord rec;
				
				rec = new RaceOutcome.RaceRecord();

				rec.lapCount				= -1;
				rec.lastTyreStrat			= "";
				rec.teamData				= TWK.RaceData.teamsInRace[rivalId];					
				rec.team					= TWK.RaceData.teamsInRace[rivalId].teamName;
				rec.time					= 0f;
				rec.vehicle					= rival;
				rec.position				= -1;
				rec.finishedRace			= false;
				rec.teamIndexInRaceData		= rivalId;

				TWK.RaceData.teamsInRace[rivalId].raceRecord 	= rec;

				rival.raceRecord				= rec;
			}
		
		}
	}

	public static void RaceConfigure()
	{
		DefaultTWKSettings();		
	}

	/// <summary>
	/// Static, so it holds no instance state. The player is set up only after a one-frame wait that
	/// follows RefreshRaceData.
	/// </summary>
	public static IEnumerator		AutoRace()
	{
		Debug.LogWarning("Starting race type [" + nameof(RaceType_QuickRace) + "]");
		RaceConfigure();

		PlugNPlay pnp = FindObjectOfType<PlugNPlay>();

		int overrideInstalledLevel = ApplyOverrides(pnp);
		// The value passed to SetupPlayer comes from the event tier: tier 2 gives 16 - 6 = 10.
		overrideInstalledLevel = 16 - CONT.WorldEvent.Tier * 3;

		Debug.Log("Quickrace overriding installed level: " + overrideInstalledLevel.ToString());
		RefreshRaceData();

		yield return null;

		// prep the player
		SetupPlayer(RacingContextManager.inst.SinglePlayer, overrideInstalledLevel);
		
		// spawn the AI
		SetupRivals_QuickRace( pnp );
		
		// standard race setup
		SetupCommon();
		
		FlowPump.Message("PNPRaceReady");
	}


}
