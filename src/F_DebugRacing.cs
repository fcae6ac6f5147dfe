using UnityEngine;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// Launches a race directly from the current track scene. It waits, returning itself, until a
/// PlugNPlay object exists.
/// </summary>
public class F_DebugRacing : Flow {
	public override Flow Pump() {
		RaceOutcome.inst.Reset();

		PlugNPlay pnp = UnityEngine.Object.FindObjectOfType<PlugNPlay>(true);
		if(!pnp)
			return this;

		// Make sure there will be *A* race mode defined.
		if(pnp.ForceOverrideRaceType.Length == 0) {
			Debug.LogWarning(">> No ForceOverrideRaceType set. Defaulting to NormalRace (GP)");
			pnp.ForceOverrideRaceType = "NormalRace";
		}

		// Force tier/car override
		if(pnp.overrideTier > 0) {
			TWK.LeagueNumber = pnp.overrideTier;
			// Tier 1 gives level 13, and tier 5 gives level 1.
			int overrideLevel = 16-pnp.overrideTier*3;
			CONT.Upgrades.acceleration = overrideLevel;
			CONT.Upgrades.speed = overrideLevel;
			CONT.Upgrades.braking = overrideLevel;
			CONT.Upgrades.efficiency = overrideLevel;
			CONT.Upgrades.aerodynamics = overrideLevel;
			CONT.Upgrades.gearChange = overrideLevel;
			CONT.Upgrades.tyreGrip = overrideLevel;
			CONT.Upgrades.tyreWear = overrideLevel;
		}
		if(pnp.overridePlayerCar > 0) {
			// Car override 1: GPF1 2: GPF2 3: GTF3 (Sets tier/car implicitly)
			CONT.Tier.installedBodyShell = (pnp.overridePlayerCar-1);
		}

		// Force race type override
 		string trackId = SceneManager.GetActiveScene().name;
		// This is the one clash between scene names and track ids
		trackId = trackId.Replace("Kyiv", "Russia");

		Debug.LogWarning(">> Attempting to ForceOverrideRaceType race type["+pnp.ForceOverrideRaceType+"] from track["+trackId+"]");

		// Scan world events
		WorldEvent[] eventList = WorldEventsLibrary.Inst.gameObject.GetComponentsInChildren<WorldEvent>();

		bool foundProperForcedRace = false;
		if(pnp.ForceOverrideRaceType == "Multiplayer") {
			TLADatabase.inst.Load();

			// Fake up an appropriate event and set of teams for the multiplayer race over the top of what the singleplayer career may or may not have set up.
			CONT.Multiplayer.trackName = SceneManager.GetActiveScene().name;
			// Two team slots are filled from the first library tier, so playerCount ends at 2
			// after being zeroed.
			CONT.Multiplayer.tier = 5;
			CONT.Multiplayer.Laps = 2;
			CONT.Multiplayer.championshipLength = 1;
			CONT.Multiplayer.playerCount = 0;

			CONT.Multiplayer.driverTLA[0] = "1UP";
			CONT.Multiplayer.driverTLA[1] = "2UP";
			CONT.Multiplayer.driverTLA[2] = "3UP";
			CONT.Multiplayer.driverTLA[3] = "4UP";

			CONT.Multiplayer.playerTeamData[0] = RaceDataLibrary.inst.tiers[0].teamsInRace[0]; CONT.Multiplayer.playerCount++;
			CONT.Multiplayer.playerTeamData[1] = RaceDataLibrary.inst.tiers[0].teamsInRace[1]; CONT.Multiplayer.playerCount++;
			CONT.Multiplayer.ComputePlayerColours();

			CONT.Multiplayer.pitting = 1;
			CONT.Multiplayer.aICars = 2f;

			CONT.Multiplayer.weather = WorldEvent.WeatherChoice.Sun;
			CONT.Multiplayer.MakeCurrent(false);

			CONT.Multiplayer.ChooseAIDrivers();
		} else {
			// Find exact match
			for(int i = 0; i < eventList.Length; ++i) {
				WorldEvent ev = eventList[i];
				if(ev.RaceType == pnp.ForceOverrideRaceType && ev.trackName == trackId) {
					Debug.LogWarning(">> ...Found valid event for override ["+ev.keyId+"]");
					ev.tier = TWK.LeagueNumber;
					ev.MakeCurrent(true);
					foundProperForcedRace = true;
					UISettings.uiWantsMouse = true;
					break;
				}
			}

			// Find *any* event that is appropriate for this race type
			if(!foundProperForcedRace) {
				for(int i = 0; i < eventList.Length; ++i) {
					WorldEvent ev = eventList[i];
					if(ev.RaceType == pnp.ForceOverrideRaceType) {
						Debug.LogWarning(">> ...Found fallback event for override ["+ev.keyId+"]");
						ev.tier = TWK.LeagueNumber;
						ev.MakeCurrent(true);
						foundProperForcedRace = true;
						UISettings.uiWantsMouse = true;
						break;
					}
				}
			}

			// Regardless of which event we ended up with, make sure the track we *are* loading is set.
			TrackDataLibrary.inst.SetActiveTrack(trackId);

			if(!foundProperForcedRace) {
				Debug.LogWarning(">> ...Failed to find event with this track for override");
			}
		}

		return new F_Racing();
	}

	public F_DebugRacing() {
	}
}
