/*
 * Runs a solo practice session with infinite rewinds and no rivals. The position readout is
 * hidden, and there is no finish or result handling; Update only reacts to a quit request.
 */
using Rewired.Utils;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RaceType_PracticeRace : RaceType_Base
{	
	void Awake()
	{
		StartCoroutine(AutoRace());
	}

	
	public void	Update() 
	{
		// if player opted to quit the race by pausing
		if(TWK.QuitRace == 1)
		{				
			QuitRace();

			return;         	        	
		}
	}

	public static void RaceConfigure()
	{
		DefaultTWKSettings();		
	}

	/// <summary>
	/// Waits one frame before setup, then starts the player from the pits and begins racing once
	/// pitting is over.
	/// </summary>
	public IEnumerator		AutoRace()
	{		
		yield return null;			

		DefaultTWKSettings();	
		TWK.PreRacePit = 1;
		
		Perks.PerkRegistry.infiniteRewinds = true;
  

		RacingContextManager.inst.ConfigureActiveRacingContexts();
		
		RacingContext player = RacingContextManager.inst.SinglePlayer;
		player.ConfigureFromUpgradeSettings(CONT.Upgrades);
  
		SetupPlayer(player);

		player.GetComponentInChildren<PositionReadout>().gameObject.SetActive(false);

        RacingContextManager.inst.PrepCamerasForRaceStart();

		PittingTrigger.inst.StartFromPits(player.vehicle);

		while(SomeoneStillPitting())
		{  
			yield return null;
		}

		TWK.PreRacePit = 0;	
		TWK.CameraState = "Intro";

		BeginRacing();

		TWK.ChallengeEventOver = 0;
		player.raceCamera.CameraSwapTidy();
		
	}

	/// <summary>
	/// Fires the countdown, follow-camera and rev signals in one call and hides every vehicle's
	/// driver info.
	/// </summary>
	void BeginRacing()
	{
		Vehicle[] vs 	= FindObjectsOfType<Vehicle>();
        RacingContextManager.inst.PrepCamerasForRaceStart();
		TWK.PressToContinue = 0;
		ReadySteady.Go("R_BeginCountdown");
		ReadySteady.Go("R_ActivateFollowCam");
		ReadySteady.Go("R_CanRev");
		EnableRewind();
		TWK.CameraState = "Race";
		foreach(var v in vs)
		{
			v.driverInfo.gameObject.SetActive(false);
		}

	}

}
