/*
 * Sets up and wraps up a race for the current world event. It loads the tier's race data into
 * TWK.RaceData, spawns the AI rivals and the player cars from its teamsInRace array, and resets
 * per-race TWK and goal counters. Each spawned car shares one RaceRecord with its team. Rivals are
 * written into the static vehiclesInGridOrder array, which the grid display and
 * SwapCarGridPositions read later. RefreshRaceData must run before the setup methods, because they
 * all read TWK.RaceData. LateUpdate tracks lifetime mileage during the race. FinishEvent later
 * hands every car to the AI, records results, shows the lap times and waits for a button press
 * before sending its flow message.
 */
using System.Collections;
using UnityEngine;
using Rewired;
using System.Collections.Generic;

public class RaceType_Base : MonoBehaviour  {

	public static string worldEventId { get {
			// Empty string when no world event is set.
			return CONT.WorldEvent != null ? CONT.WorldEvent.keyId : "";
		} }

	public static void ConfigureFromWorldEvent(WorldEvent we) {
	}

	public static int ApplyOverrides(PlugNPlay pnp) {
		return 0;
	}



	/// <summary>
	/// Needs a scene object named "RaceData" plus the tier name. If there is none, GameObject.Find
	/// returns null and GetComponent throws. The racing contexts are configured only after
	/// TWK.RaceData is replaced.
	/// </summary>
	static public void RefreshRaceData() {
		Debug.Log("Looking for race data: " + CONT.WorldEvent.TierName);
		TWK.RaceData = GameObject.Find("RaceData" + CONT.WorldEvent.TierName).GetComponent<RaceData>();
		RacingContextManager.inst.ConfigureActiveRacingContexts();
	}

	
	/// <summary>
	/// Slot n holds the car on grid position n+1. Slots this race doesn't write keep their old
	/// contents, and SetGridContexts treats null or destroyed vehicles as empty.
	/// </summary>
	static public Vehicle[] vehiclesInGridOrder = new Vehicle[10];


	/// <summary>
	/// Spawns teams first..last inclusive onto spawn points Rival{firstGrid}, Rival{firstGrid+1}
	/// and so on. With the defaults, teams 0-8 go to Rival1-Rival9 with race numbers 1-9. If the
	/// holder is null, nothing is spawned and vehiclesInGridOrder is left unchanged.
	/// </summary>
	public virtual void SetupRivals(int first = 0, int last = 8, int firstGrid = 1) {
		MechanicalFailure.ChoosePotentialFailures();
		GameObject rivalsHolder = null;
		if (PlugNPlay.inst.rivals != null) {
			rivalsHolder = PlugNPlay.inst.rivals;
			rivalsHolder.SetActive(true);
			int grid = firstGrid;
			for (int i = first; i <= last; i++) {
				int rivals = i + 1;

				CONT.WorldEvent.participatingTeams.AddIfNew(TWK.RaceData.teamsInRace[i]);
				
				// grid++ is a post-increment, so the first rival uses Rival{firstGrid} and each
				// later one the next point.
				Vehicle rival = TWK.RaceData.teamsInRace[i].SpawnAI(rivalsHolder.transform.Find("Rival" + grid++), rivals, Waypoint.startFinish);
				// Passes the 1-based team index i+1 as gridPos, which equals the grid slot only
				// when first is 0 and firstGrid is 1.
				ConfigTraits(rival.control.team.traits, rivals);
				rival.ReadyForTrack();

				// Fuel load doctor. Just an approximate.
				if (CONT.WorldEvent.Laps == 2) {
					// Mathf.Min only lowers the load: 70 for two laps, 35 for one, and spawn fuel
					// is kept for any other lap count.
					rival.fuelTank.contents = Mathf.Min(rival.fuelTank.contents, 70f);
				} else if (CONT.WorldEvent.Laps == 1) {
					rival.fuelTank.contents = Mathf.Min(rival.fuelTank.contents, 35f);
				}

				// Index equals the spawn point number minus one. Example: first=2, firstGrid=4,
				// i=2 gives index 3, which is Rival4. Results of 10 or more throw
				// IndexOutOfRangeException.
				vehiclesInGridOrder[i - first + (firstGrid - 1)] = rival;

				// The vehicle and the team get the same RaceRecord instance, so a change through
				// either is seen by both.
				rival.raceRecord = TWK.RaceData.teamsInRace[i].raceRecord = new RaceOutcome.RaceRecord {
					lapCount = -1,
					lastTyreStrat = "",
					teamData = TWK.RaceData.teamsInRace[i],
					team = TWK.RaceData.teamsInRace[i].teamName,
					time = 0,
					vehicle = rival,
					position = -1,
					finishedRace = false,
					teamIndexInRaceData = i
				};
			}
			// Clears every Rival1 to Rival10 child still under the holder, used or not.
			for (int i = 1; i <= 10; i++) {
				Transform unused = rivalsHolder.transform.Find("Rival" + i.ToString());
				if (unused) {
					Destroy(unused.gameObject);
				}
			}
		}
	}

	
	/// <summary>
	/// Variant where every rival copies team 0's driving profiles, drop-back modifier, launch boost
	/// and pit time, and all rivals spawn on the single Rival1 point. The IgnoreLayerCollision
	/// calls are global and stay in effect after this method returns.
	/// </summary>
	public virtual void SetupRivals_LeaderProgression(int first = 0, int last = 8, int firstGrid = 1) {
		Physics.IgnoreLayerCollision(8, 8);
		Physics.IgnoreLayerCollision(8, 10);
		GameObject rivalsHolder = null;
		if (PlugNPlay.inst.rivals != null) {
			rivalsHolder = PlugNPlay.inst.rivals;
			rivalsHolder.SetActive(true);
			TeamTraits initialTraits = TWK.RaceData.teamsInRace[0].traits;
			TeamData initialTeamData = TWK.RaceData.teamsInRace[0];
			for (int i = first; i <= last; i++) {
				TeamTraits rivalTraits = TWK.RaceData.teamsInRace[i].traits;
				TeamData rivalTeamData = TWK.RaceData.teamsInRace[i];
				// Changes each team's traits in place, so the copies outlast this race setup.
				rivalTraits.finalProfile = initialTraits.finalProfile;
				rivalTraits.initialProfile = initialTraits.initialProfile;
				rivalTraits.dropBackModifier = initialTraits.dropBackModifier;
				rivalTraits.launchBoostFrac = initialTraits.launchBoostFrac;
				rivalTeamData.pitTime = initialTeamData.pitTime;
				int rivals = i + 1;

				// The float cast avoids integer division. i=0 gives 1, i=4 gives 0.5 and i=8 gives
				// 0. After the loop, the value for the last rival remains.
				TWK.SeasonProgressFrac = 1f - ((float)i / 8);

				CONT.WorldEvent.participatingTeams.AddIfNew(TWK.RaceData.teamsInRace[i]);

				Vehicle rival = TWK.RaceData.teamsInRace[i].SpawnAI(rivalsHolder.transform.Find("Rival1"), rivals, Waypoint.startFinish);
				// Every rival gets gridPos 1, matching its shared spawn point.
				ConfigTraits(rival.control.team.traits, 1);
				rival.ReadyForTrack();

				// Fuel load doctor. Just an approximate.
				if (CONT.WorldEvent.Laps == 2) {
					rival.fuelTank.contents = Mathf.Min(rival.fuelTank.contents, 70f);
				} else if (CONT.WorldEvent.Laps == 1) {
					rival.fuelTank.contents = Mathf.Min(rival.fuelTank.contents, 35f);
				}

				vehiclesInGridOrder[i - first + (firstGrid - 1)] = rival;

				rival.raceRecord = TWK.RaceData.teamsInRace[i].raceRecord = new RaceOutcome.RaceRecord {
					lapCount = -1, 
					lastTyreStrat = "",
					teamData = TWK.RaceData.teamsInRace[i],
					team = TWK.RaceData.teamsInRace[i].teamName,
					time = 0,
					vehicle = rival,
					position = -1,
					finishedRace = false,
					teamIndexInRaceData = i
				};
			}
			for (int i = 1; i <= 10; i++) {
				Transform unused = rivalsHolder.transform.Find("Rival" + i.ToString());
				if (unused) {
					Destroy(unused.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Clones the rivals holder as a sibling, leaving pnp.rivals itself untouched. It then destroys
	/// Rival1 through Rival(teamsUsedInRace-1) in the clone; with 10 teams that is Rival1-Rival9. A
	/// missing child makes Find return null and .gameObject throw.
	/// </summary>
	static public void SetupRivals_HideAll(PlugNPlay pnp) {
		Feedback feedBack = GameObject.FindObjectOfType<Feedback>();
		GameObject rivalsHolder = null;
		if (pnp.rivals != null) {
			rivalsHolder = GameObject.Instantiate(pnp.rivals, pnp.rivals.transform.parent);
			rivalsHolder.SetActive(true);
			for (int i = 0; i < TWK.RaceData.teamsUsedInRace - 1; i++) {
				GameObject.Destroy(rivalsHolder.transform.Find("Rival" + (i + 1).ToString()).gameObject);
			}
		}
	}



	static public void ConfigSpawnedRival(Transform spawned, PlugNPlay pnp, Feedback feedBack) {
		// Throws if the transform has no Vehicle component.
		spawned.GetComponent<Vehicle>().ReadyForTrack();
	}

	/// <summary>
	/// One-way latch so the mileage trophy is awarded at most once per component instance.
	/// </summary>
	bool checkMileage = true;
	void LateUpdate() {
		CheckMileage();
	}
	/// <summary>
	/// Laps covered (racePosition.y / trackLength) times physicalTrackLength gives this race's
	/// distance. Example: y = 2.5 x trackLength with physicalTrackLength 4000 gives 10000. The
	/// threshold is 250 miles in metres (1609.344 m per mile).
	/// </summary>
	void CheckMileage(bool addDistance = false) {
		float distanceOnTrack = RacingContextManager.inst.SinglePlayer.vehicle.trackCounter.racePosition.y / Environment.inst.trackLength;
		distanceOnTrack *= Environment.inst.physicalTrackLength;
		// Commits the race distance to the persistent total and zeroes the local copy, so the
		// check below doesn't count it twice. This runs even after the trophy latch has closed.
		if (addDistance ) {
			TWK.MilesDriven += distanceOnTrack;
			distanceOnTrack = 0;
		}
		if (!checkMileage) { return; }
		if (TWK.MilesDriven + distanceOnTrack > 250f * 1609.344f) {
			TrophyCabinet.Award("DriveMiles");
			checkMileage = false;
		}
	}



	/// <summary>
	/// Players take slots from the back of the grid. With teamsUsedInRace=10, playerIndex=2 starts
	/// at 10-3=7. If playerTeamData[0] is null, the loop below moves it to 8.
	/// </summary>
	static public Vehicle SetupPlayer(RacingContext rc, int overrideInstalledLevel = -1, bool hideDriverInfo = false) {
		rc.gameObject.SetActive(true);
		Vehicle vc = rc.vehicle;
		vc.gameObject.SetActive(true);
		int myTeam = TWK.RaceData.teamsUsedInRace - (rc.playerIndex + 1);
		// Occupied slots fill from the last place down, so an empty slot before this one moves it up.
		for (int s = 0; s < rc.playerIndex; s++) if (CONT.WorldEvent.playerTeamData[s] == null) myTeam++;
		TeamData tc = TWK.RaceData.teamsInRace[myTeam];
		CONT.WorldEvent.participatingTeams.AddIfNew(tc);
		tc.traits.Config_ByDifficulty("PLAYER", 1);
		vc.raceRecord = tc.raceRecord = new RaceOutcome.RaceRecord {
			lapCount = -1, 
			lastTyreStrat = "",
			teamData = tc,
			team = tc.teamName,
			time = 0,
			vehicle = vc,
			position = -1,
			finishedRace = false,
			teamIndexInRaceData = myTeam
		};

		// Driver id 49 takes the player's own appearance from CastList; any other id uses the
		// context team's driver.
		if (rc.teamData.driverId == 49) {
			tc.driver.appearance = CastList.inst.thePlayer.Appearance();
		} else {
			tc.driver.appearance = rc.teamData.driver.Appearance();
		}


		// The car keeps its current pose, and myTeam+1 is passed as its race number.
		tc.SpawnPlayer(vc.transform, vc.transform, myTeam + 1, Waypoint.startFinish);

		// Switch out tyres, if necessary.
		Transform tyreSource = PlugNPlay.inst.transform.Find("F5_" + TWK.RaceTyres);
		// Stores only the first character of TWK.RaceTyres; an empty string throws here.
		rc.vehicle.raceRecord.lastTyreStrat = TWK.RaceTyres[0].ToString();
		float startWear = 1f;
		if (TWK.RaceTyres.Contains("Wet")) {
			// Mathf.Lerp clamps t to 0..1, so wear ranges from 1 (mod 0) down to 0.5 (mod 1); mod
			// 0.5 gives 0.75. Only tyre names containing "Wet" are affected.
			startWear = Mathf.Lerp(1f, 0.5f, Perks.PerkRegistry.wetWearInDryMod);
		}
		Debug.Log("Specialism mod for wear: " + startWear);
		// Without a matching "F5_" source, the spawned wheels and handling curve stay in place.
		// Indices map 3 front-left, 2 rear-left, 1 front-right, 0 rear-right.
		if (tyreSource) {
			Material [] tyreMats = tyreSource.GetComponent<MeshRenderer>().sharedMaterials;
			vc.ReplaceWheel(3, tyreSource.Find("frontleft"), tyreMats, startWear);
			vc.ReplaceWheel(2, tyreSource.Find("rearleft"), tyreMats, startWear);
			vc.ReplaceWheel(1, tyreSource.Find("frontright"), tyreMats, startWear);
			vc.ReplaceWheel(0, tyreSource.Find("rearright"), tyreMats, startWear);
			vc.control.handling = tyreSource.GetComponent<CorneringCurve>();
		}

		if (rc.pitMinigame.randomTyres) {
			rc.pitMinigame.FitRandomTyres(RepairChoice.Subcategory.Soft);
		}

		// Upgrades
		if (UpgradeTree.inst) {
			UpgradeTree.inst.PrepPlayerCarForRace(rc);
		}
		
		// These are set after the upgrade prep, so they override anything that step wrote to the
		// same fields.
		vc.fuelTank.contents = TWK.FuelTankStartingContents;
		vc.fuelTank.reserve = Perks.PerkRegistry.reserveTankSize;
		vc.slipstream.contents = 0;
		vc.control.firstAcceleration = true;
		if (hideDriverInfo) {
			vc.driverInfo.gameObject.SetActive(false);
		}
		vc.ReadyForTrack();
		return vc;
	}

	static public void ForcePlayerStartPos(Vehicle vclone, GameObject locator) {
		// Rigidbody and transform are both written, so the physics body and the rendered car agree
		// immediately.
		vclone.rigid.position = vclone.transform.position = locator.transform.position;
		vclone.rigid.rotation = vclone.transform.rotation = locator.transform.rotation;
	}

	static public void SetupCommon() {
		TWK.CameraState = "Intro";// We are starting with the intro prerecorded race state shots.
	}


	/// <summary>
	/// Resets per-race flags and goal counters. It needs TWK.RaceData set, because the final loop
	/// reads teamsInRace.
	/// </summary>
	static public void DefaultTWKSettings() {
		Perks.PerkRegistry.StartRace();


		RacingContextManager.inst.SinglePlayer.raceCamera.predictiveCamera = TWK._PredictiveCamera; 
		RacingContextManager.inst.PlayerTwo.raceCamera.predictiveCamera = TWK._PredictiveCameraMP2; 
		RacingContextManager.inst.PlayerThree.raceCamera.predictiveCamera = TWK._PredictiveCameraMP3; 
		RacingContextManager.inst.PlayerFour.raceCamera.predictiveCamera = TWK._PredictiveCameraMP4; 

		RacingContextManager.inst.SinglePlayer.tla = CastList.inst.thePlayer["BoldName"].ToString();
		
		TWK.EventTime = 0;
		TWK.ShowRewinds = CONT.WorldEvent.raceType != "Multiplayer" ? 1 : 0;
		TWK.PreRacePit = 0;
		TWK.UsedBoost = 0;
		TWK.RaceWet = 0;
		TWK.QuitRace = 0;
		CONT.Goals.countOvertakeBoost = 0;
		CONT.Goals.countOvertake = 0;
		TWK.OvertakeLap = 0;
		CONT.Goals.countOvertakeLap = 0;
		CONT.Goals.worstImpact = 0;
		CONT.Goals.pitstopCount = 0;

		TWK.FastForwardActive = 0;
		TWK.RewindActive = 0;

		TWK.ChallengeEventOver = 0;
		TWK.InfiniteRewinds = Perks.PerkRegistry.infiniteRewinds ? 1 : 0;


		TWK.RaceEventNewsTitle = "";
		TWK.RaceEventNewsBody = "";

		foreach (RacingContext rc in RacingContextManager.inst.activeRacingContexts) {
			rc.PitHudActive = 0;
			rc.CanRepair = 0;
		}




		// Each starting wear is 100 minus reliability plus part modifier, clamped to 0..100.
		// Reliability 80 with an engine mod of 5 gives 15; a total above 100 gives 0.
		TWK.StartingEngineWear = Mathf.Clamp(100f - (CONT.Tier.reliability + CONT.Tier.engineReliabilityMod), 0f, 100f);
		TWK.StartingSuspensionWear = Mathf.Clamp(100f - (CONT.Tier.reliability + CONT.Tier.suspensionReliabilityMod), 0f, 100f);
		TWK.StartingGearboxWear = Mathf.Clamp(100f - (CONT.Tier.reliability + CONT.Tier.gearboxReliabilityMod), 0f, 100f);
		TWK.StartingBrakesWear = Mathf.Clamp(100f - (CONT.Tier.reliability + CONT.Tier.brakesReliabilityMod), 0f, 100f);
		
		for (int i = 0; i < TWK.RaceData.teamsInRace.Length; i++) {
			// Each team's pit garage index is its position in teamsInRace.
			TWK.RaceData.teamsInRace[i].pitGarageIndex = i;
			TWK.RaceData.teamsInRace[i].driver.inRaceRelationshipDelta = 0;
		}
	}

	static public bool FinishedRace(Vehicle v) {
		// Laps covered as a fraction. With trackLength 1000 and Laps 3, y=2999 gives 2.999 and is
		// not finished yet.
		if (v.trackCounter.racePosition.y / Environment.inst.trackLength >= CONT.WorldEvent.Laps) {
			return true;
		}
		return false;
	}
	static public int CurrentLap(Vehicle v) {
		// Truncates, so it returns 0 during the first lap; y=2500 with length 1000 gives 2.
		return (int) (v.trackCounter.racePosition.y / Environment.inst.trackLength);
	}
	// Returns whether that goal is already complete.
	public bool EventGoal(string goalId) {
		// FinishEvent later compares TWK.RaceGoal against the saved completed goals.
		TWK.RaceGoal = goalId;
		return CONT.WorldEvent.GoalIsComplete(goalId);
	}
	public void NoGoal() {
		// An empty goal keeps FinishEvent's showWon false.
		TWK.RaceGoal = "";
	}

	/// <summary>
	/// This function does all the race finishing wrap up:
	/// Records mileage, trophies and event progress
	/// Shows event complete window
	/// </summary>
	public IEnumerator FinishEvent(string flowMsg, GameObject won, GameObject lost, string messageTitle, string messageBody, int posOrTick) {
		// FinishEvent must be started as a coroutine. CheckMileage(true) first commits this race's
		// distance to the lifetime total.
		Perks.PerkRegistry.EndRace();
		CheckMileage(true);
		TrophyCabinet.Award("FinishEvent");
		TrophyCabinet.FinishedEvent(CONT.WorldEvent.raceType);

		// 1 only for "NormalRace"; each hired staff member with id above 0 gets it as "Recover".
		int quick = CONT.WorldEvent.raceType == "NormalRace" ? 1 : 0;

		Hullabaloo.DampGame(0.1f);
	
		if (CastList.inst.hiredEngineer.id > 0) {
			CastList.inst.hiredEngineer["RelMod"] = Perks.PerkRegistry.engineerHappiness;
			CastList.inst.hiredEngineer["Recover"] = quick;
		}
		if (CastList.inst.hiredCommercial.id > 0) {
			CastList.inst.hiredCommercial["RelMod"] = Perks.PerkRegistry.commercialHappiness;
			CastList.inst.hiredCommercial["Recover"] = quick;
		}
		if (CastList.inst.hiredPitCrew.id > 0) {
			CastList.inst.hiredPitCrew["RelMod"] = Perks.PerkRegistry.pitCrewHappiness;
			CastList.inst.hiredPitCrew["Recover"] = quick;
		}

		RacingContextManager.inst.DisableHUDCameras();
		TWK.ChallengeEventOver = 1;
		Feedback.inst.Hide();
		
		foreach (var rc in RacingContextManager.inst.activeRacingContexts) {
			// Leftover fuel is scored before the 50-unit refill below, so the refill isn't counted
			// as waste. The score is zero when the event has no fuel use.
			rc.vehicle.raceRecord.ScoreWasteFuel += rc.vehicle.fuelTank.contents;
			if (CONT.WorldEvent.fuelUse == 0) {
				rc.vehicle.raceRecord.ScoreWasteFuel = 0;
			}
			// After the finish, each car drives itself with a fixed profile, no fuel consumption
			// and no tyre wear.
			rc.vehicle.control.selfDrive = true;
			rc.vehicle.control.aiVersion = 2;
			rc.vehicle.control.team.traits.profileThisRace.acceleration = 0.8f;
			rc.vehicle.control.team.traits.profileThisRace.braking = 0.8f;
			rc.vehicle.control.team.traits.profileThisRace.cornering = 1.2f;
			rc.vehicle.control.team.traits.profileThisRace.topSpeed = 0.8f;
			rc.vehicle.engine.consumption = 0f;
			rc.vehicle.fuelTank.contents = 50f;
			foreach (Tyre t in rc.vehicle.wheels) {
				t.wearFactor = 0f;
			}
			rc.feedback.Hide();
		}
		// Runs after the cars switch to AI; only cars not yet finished are handed to RaceOver.
		RecordRacePositions();

		bool showWon = false;
		WEProgress progress = WorldEventsLibrary.Inst.GetProgress(CONT.WorldEvent);
		if (progress != null) {
			// Read before SetComplete, so it reflects the goals completed before this race.
			if (TWK.RaceGoal.Length > 0 && !progress.completedGoals.Contains(TWK.RaceGoal)) {
				showWon = true;
			}
			Debug.LogWarning(
				"GOAL COMPLETION REPORT\n" +
				"-- Event[" + CONT.WorldEvent.keyId + "]\n" +
				"-- Top Goal achieved [" + TWK.RaceGoal + "]\n" +
				"-- Goal was complete? [" + (progress.completedGoals.Contains(TWK.RaceGoal) ? "yes" : "no") + "]\n" +
				"-- Show 'Won' msg? [" + showWon + "]\n" +
				"-- Previous complete goals: " + JsonHelper.ToJSON(progress.completedGoals)
			);
			WorldEventsLibrary.SetComplete(CONT.WorldEvent, true);
			TWK.ResultPersonalBest = MyExtensions.MinutesSecondsHundredths(progress.personalBest);
		}

		TWK.RaceHudVisible = 0;
		UISettings.uiWantsMouse = false;
		TWK.PressToContinue = 1;

		var context = RacingContextManager.inst.SinglePlayer;
		var player = context.player;
		context.vehicle.gameObject.AddComponent<Spectacle>().racingContext = context;

		var msg = GameObject.FindGameObjectWithTag("EventCompleteMessage").GetComponent<EventCompleteMessage>();
		msg.Show(messageTitle, messageBody, posOrTick);

		PopulateLapTimes(msg);

		
		// Polled once per frame until UISelect, UIContinue or any touch.
		while(!player.GetButtonDown("UISelect") && !player.GetButtonDown("UIContinue") && Input.touchCount <= 0) {
			yield return null;
		}

		Hullabaloo.AutoPlay("Select");
		msg.Hide();



		TWK.PressToContinue = 0;
		// The flow message is sent only after the press and after the message is hidden.
		FlowPump.Message(flowMsg);
	}

	/// <summary>
	/// Fills up to six lap slots from the player's record. Each split compares a lap with the
	/// previous one: slower is red with "+", otherwise green with "-". Example: 6250 then 6100
	/// shows "-0:01.50". Slots after the last completed lap are hidden.
	/// </summary>
	protected virtual void PopulateLapTimes(EventCompleteMessage message) {
		GameObject lapsUI = message.gameObject.FindInChildren("Player_Lap_Times");
		lapsUI.SetActive(true);
		message.animator.SetBool("ShowLapTimes", true);

		var postrace = RacingContextManager.inst.SinglePlayer.vehicle.raceRecord;

		int last = 0;
		for (int i = 0; i < postrace.LapsCompleted; i++) {
			int time = postrace.GetLapTime(i);
			GameObject slotUI = lapsUI.FindInChildren("Player_Lap_Time_Slot" + (i + 1));
			slotUI.transform.GetChild(0).gameObject.SetActive(true);
			slotUI.SetChildText("Time", FormatTime(time));

			if (i > 0) {
				string color = (time > last) ? "<color=#FF0900>+" : "<color=#00FF00>-";
				slotUI.SetChildText("Split", color + FormatTime(Mathf.Abs(time - last)));
			} else {
				slotUI.SetChildText("Split", "--:--.--");
			}

			last = time;
		}
		for (int i = postrace.LapsCompleted; i < 6; i++) {
			GameObject slotUI = lapsUI.FindInChildren("Player_Lap_Time_Slot" + (i + 1));
			slotUI.transform.GetChild(0).gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// Time is in hundredths: 6000 per minute, 100 per second. 12345 gives "2:03.45".
	/// </summary>
	private string FormatTime(int time) {
		return (time / 6000).ToString()
		+ ":" + (time % 6000 / 100).ToString("d2")
		+ "." + (time % 100).ToString("d2");
	}


	public void RecordRacePositions() {

		// Full race distance, which RaceOver receives for each unfinished car.
		float raceDistance = Environment.inst.trackLength * CONT.WorldEvent.Laps;

		// Walks cars in carsInRaceOrder, so unfinished cars reach RaceOver from front to back.
		foreach (Vehicle v in PositionTracker.inst.carsInRaceOrder) {
			if (!v.raceRecord.finishedRace) {
				RaceOutcome.inst.RaceOver(v, raceDistance);
			}
		}
	}

	protected virtual void QuitRace() {
		// The flag is cleared before the flow message is sent.
		TWK.QuitRace = 0;
		FlowPump.Message("QuitRace");
	}

	public virtual void ConfigTraits(TeamTraits traits, int gridPos) {
	}

	/// <summary>
	/// Random.Range(0, 2) is an integer range excluding 2, so each branch has even odds. neg is
	/// meant to be 0 or less. With neg -0.1 and pos 0.2, value shifts by up to -0.1 or +0.2.
	/// </summary>
	void RandomBoostOrPenalty(ref float value, float neg, float pos) {
		if (Random.Range(0, 2) == 0) {
			value += Random.Range(0f, pos);
		} else {
			value += Random.Range(neg, 0f);
		} 
	}

	protected void ApplyRandomBoostsAndPenalties(float neg, float pos) {
		// Applies to teams 0-8, so teamsInRace needs at least nine entries. Top speed gets half
		// the range.
		for (int i = 0; i < 9; i++) {
			DrivingProfile bt = TWK.RaceData.teamsInRace[i].traits.tempBoosts;
			RandomBoostOrPenalty(ref bt.acceleration, neg, pos);
			RandomBoostOrPenalty(ref bt.braking, neg, pos);
			RandomBoostOrPenalty(ref bt.cornering, neg, pos);
			RandomBoostOrPenalty(ref bt.topSpeed, neg * 0.5f, pos * 0.5f);
		}
	}


	protected IEnumerator DoPitWallNews() {
		yield return ReadySteady.WaitForIt("R_PitWallNewsReady");
		yield return PitWallNews.inst.pitWallNewsWaterfall.Check();
	}



	protected void EnableRewind() {
		Rewind.inst.enabled = true;
		Rewind.inst.Reset();
	}

	/// <summary>
	/// Waits one frame first, because GetButtonDown is true only on the press frame, and the press
	/// that started this coroutine must not end it. The loop also exits when another method sets
	/// PressToContinue to 0, as BeginCountdown does.
	/// </summary>
	protected IEnumerator WaitForPlayerPressToBeginRace() {
		yield return null;
		var player = ReInput.players.GetPlayer(0);
		UISettings.uiWantsMouse = false;
		TWK.PressToContinue = 1;
		while (!player.GetButtonDown("UISelect") && !player.GetButtonDown("UIContinue") && Input.touchCount <= 0 && TWK.PressToContinue != 0)  {
			yield return null;
		}
		Hullabaloo.AutoPlay("Select");
	}

	

	protected void PreactivateHUD() {
		foreach (var rc in RacingContextManager.inst.activeRacingContexts) {
			var huda = rc.hudCanvas.GetComponent<Animator>();
			// Returns on the first context without an animator, so later contexts are not
			// triggered either.
			if (huda == null) {
				Debug.LogError("Could not find hud canvas animator.", rc);
				return;
			}
			huda.SetTrigger("Grid_ACTIVE");
		}
		
	}

	protected void ActivateHuds() {
		foreach (var rc in RacingContextManager.inst.activeRacingContexts) {
			var huda = rc.hudCanvas.GetComponent<Animator>();
			// Same early return as PreactivateHUD: later contexts get no trigger.
			if (huda == null) {
				Debug.LogError("Could not find hud canvas animator.", rc);
				return;
			}
			huda.SetTrigger("HUD_ACTIVE");
		}
		
	}

	protected void BeginCountdown(bool useRaceLights = true) {
		// FindObjectsOfType returns only active vehicles, so inactive cars keep their driver info
		// shown.
		Vehicle[] carList = GameObject.FindObjectsOfType<Vehicle>();
		RacingContextManager.inst.PrepCamerasForRaceStart();
		// Clearing this also ends any running WaitForPlayerPressToBeginRace loop.
		TWK.PressToContinue = 0;
		if (useRaceLights) {
			ReadySteady.Go("R_BeginCountdown");
		}
		ReadySteady.Go("R_ActivateFollowCam");
		TWK.CameraState = "Race";
		foreach (Vehicle item in carList) {
			item.driverInfo.gameObject.SetActive(false);
		}
		foreach (var rc in RacingContextManager.inst.activeRacingContexts) {
			rc.raceCamera.CameraSwapTidy();
		}
		StartCoroutine(ShowQuickStartHint());
	}

	/// <summary>
	/// Runs only while FirstTimeHintQuickStart is nonzero and there is no pre-race drive. It waits
	/// two frames, then pauses time until the flag leaves 1. yield return null still advances while
	/// timeScale is 0.
	/// </summary>
	private IEnumerator ShowQuickStartHint() {
		if (TWK.FirstTimeHintQuickStart == 0) {
			yield break;
		}
		if (CONT.WorldEvent.preRacingDrive == 1) {
			yield break;
		}
		GameObject.Find("RaceMenus").FindInChildren("QuickStartHint").SetActive(true);
		yield return null;
		yield return null;
		Time.timeScale = 0;
		while(TWK.FirstTimeHintQuickStart == 1) {
			yield return null;
		}
		Time.timeScale = 1;
	}




	public Transform GetUITransform(string raceTypeName) {
		// Returns null if HUDCanvas has no child of that name. WonGO and LostGO throw when the
		// child is missing.
		return RacingContextManager.inst.SinglePlayer.hudCamera.transform.Find("HUDCanvas/" + raceTypeName);
	}
	public GameObject WonGO(Transform uiTrans) {
		return uiTrans.Find("Won").gameObject;
	}
	public GameObject LostGO(Transform uiTrans) {
		return uiTrans.Find("Lost").gameObject;
	}




	/// <summary>
	/// winnerPos is the single player's finishing position. The first pass sums the relationship
	/// deltas of every other record. The second gives each other driver its position offset from
	/// the player, plus that sum. Example: player 3rd, rival 5th gives an offset of 2; rival 1st
	/// gives -2.
	/// </summary>
	protected void ApplyInRaceRelationshipChanges() { 
		int winnerPos = RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.position;
		float deltas = 0;
		foreach (var result in RaceOutcome.inst.records) {
			if (result.position != winnerPos)
				deltas += result.teamData.driver.inRaceRelationshipDelta;
		}
		foreach (var result in RaceOutcome.inst.records) {
			if (result.position != winnerPos)
				result.vehicle.control.team.driver.ApplyRaceToRelationship(result.position - winnerPos, deltas);
		}
	}

	protected IEnumerator ShowGrid() {
		SetGridContexts();
		// When PreRace_Grid isn't found, the coroutine ends at once without waiting for a press.
		GameObject grid = MyExtensions.FindEvenInactiveBreadthFirst("PreRace_Grid");
		if (grid != null) {
			grid.SetActive(true);
			yield return WaitForPlayerPressToBeginRace();
			grid.SetActive(false);
		}
	}

	protected void SetGridContexts() {
		for (int n = 0; n < vehiclesInGridOrder.Length; n++) {
			if (vehiclesInGridOrder[n]) {
				// Boxes GridDriver1..10 and GridTeam1..10; empty slots get the invisible driver
				// and its team data.
				Context.Box("GridDriver" + (n + 1), vehiclesInGridOrder[n].control.team.driver);
				Context.Box("GridTeam" + (n + 1), vehiclesInGridOrder[n].control.team);
			} else {
				Context.Box("GridDriver" + (n + 1), CastList.inst.invisibleDriver);
				Context.Box("GridTeam" + (n + 1), CastList.inst.invisibleDriver.teamData);
			}
		}
	}

	/// <summary>
	/// Swaps only the two cars' poses, not the array entries, so vehiclesInGridOrder stays indexed
	/// by the original slots. A null slot throws.
	/// </summary>
	protected void SwapCarGridPositions(int a, int b) {
		Vehicle alpha = vehiclesInGridOrder[a];
		Vehicle beta = vehiclesInGridOrder[b];
		Vector3 pos = alpha.transform.position;
		Quaternion q = alpha.transform.rotation;
		alpha.transform.position = alpha.rigid.position  = beta.transform.position;
		alpha.transform.rotation = alpha.rigid.rotation = beta.transform.rotation;
		beta.transform.position = beta.rigid.position = pos;
		beta.transform.rotation = beta.rigid.rotation = q;
	}

	protected bool SomeoneStillPitting() {
		foreach (var rc in RacingContextManager.inst.activeRacingContexts) {
			// True while any active context's pit camera is active in the hierarchy.
			if (rc.pitCamera.gameObject.activeInHierarchy) {
				return true;
			}
		}
		return false;
	}
	
}
