public class F_Racing : Flow {
	public F_Racing() {
		RaceOutcome.inst.Reset();
		// An empty race type activates nothing and returns false.
		TrySetRaceType(CONT.WorldEvent.raceType); // Force the race to happen even if it's displayed as circuit 0 or whatever
	}

	public bool TrySetRaceType(string name) {
		UnityEngine.Debug.LogWarning("Attempting to set race type["+name+"]");

		// Make sure we start the correct race scene
		if(name.Length > 0) {
			UnityEngine.GameObject gameModeObject = null;
			// If there is no PlugNPlay in the scene, this throws.
			UnityEngine.Transform objTrans = UnityEngine.Object.FindObjectOfType<PlugNPlay>(true).transform.Find(name);
			if(objTrans != null)
				gameModeObject = objTrans.gameObject;
			if(gameModeObject == null) {
				UnityEngine.Debug.LogWarning("PNP: Could not find race race type["+name+"]");
			} else {
				UnityEngine.Debug.LogWarning("Starting race type ["+name+"]");
				gameModeObject.SetActive(true);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Shared teardown for restart, quit and race end. Only a completed race counts toward
	/// CareerRaces.
	/// </summary>
	public void EndRaceCommon(bool raceComplete = false) {
		if(raceComplete)
			TWK.CareerRaces ++;
		// Research runs by races: each finished race brings it one closer.
		if(raceComplete)
			UpgradeTree.inst.ResearchTick();

		TWK.FuelConsumptionEnabled = 0;
		TWK.TyreWearEnabled = 0;
		Feedback.inst.RaceEnd();
		string name = TWK.TeamName;
		
		// Store results
		CONT.WorldEvent.MemorialiseResults();
		
		// Throw out the previous race mode
		TWK.RaceState = "None";
		TWK.ControlState = "None";
		WorldEventsLibrary.Inst.SaveCareerData();
	}

	public override Flow Message(Packet pack) {
		switch(pack.name) {
		case "RestartRace":
			// A restart does not count as a completed race. It reloads the active scene with the
			// same world event.
			EndRaceCommon();

			// Shut down current race mode and start new one
			Hullabaloo.DampGame(0, 0.1f);
			NoiseHandle.ReleaseNonPersistentSources();
			HBMusic.inst.Decay();

			ReadySteady.Reset();
			CONT.WorldEvent.MakeCurrent(false);
			TWK.IsRestart = 1;
			
			return new F_BeginRaceSegue().Scene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex, false, false, true);

		case "QuitRace":
			ReadySteady.Reset();
			EndRaceCommon();
			return EnterFlow.QuitRaceEarly();

		case "EndRaceCheckpoint":
		case "EndRaceTimeTrial":
			// The event is marked completed before the common teardown stores and saves the
			// results.
			CONT.WorldEvent.RaceCompleted();
			EndRaceCommon(raceComplete: true);

			// No weekend debrief happens. What little feedback there is is provided by various goals dialogues in the world. 
			return new F_FinanceInRaceScene();
			
		case "EndRaceMirror":
		case "EndRaceGP":
		case "EndRaceElimination":
		case "EndRaceHeadToHead":
		case "EndRaceMultiplayer":
			CONT.WorldEvent.RaceCompleted();
			EndRaceCommon(raceComplete: true);

			return new F_ResultsInRaceScene();
		
		default:
			return base.Message(pack);
		}
	}
}
