/*
 * Flow states for the race itself: reaching the grid, the intro camera, the live race, the podium
 * and the post-race interview. A race reaches F_RaceIntroCamera either from the pits or through
 * PlugNPlay's auto race, and moves to F_InRace once TWK.RaceState reads "Racing". End-of-race
 * messages close the race through EndRaceCommon and pick the finance or results screen by race
 * kind. Restarts reload the active scene through F_SkipToIntroCamSegue.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;



public class F_SkipToIntroCam : Flow
{
	public F_SkipToIntroCam()
	{
		// The pit-stop and worst-impact goal counters are zeroed before the auto race begins.
		CONT.Goals.PitstopCount = 0;
		CONT.Goals.WorstImpact = 0;

        UnityEngine.Object.FindObjectOfType<PlugNPlay>().AutoRace();
	}

	public override Flow Message(Packet pack)
	{
		switch (pack.name) {
		case "PNPRaceReady":
			return new F_RaceIntroCamera ();
		}
		return base.Message(pack);
	}
}

public class F_PreRacePits : Flow
{
	public F_PreRacePits()
	{
		TWK.PreRacePit = 1;
	}

	public override Flow Message(Packet pack)
	{
		switch (pack.name) {
		case "LeftPitForGrid":
			TWK.PreRacePit = 0;
			return new F_RaceIntroCamera ();
		}
		return base.Message(pack);
	}
}

public class F_RaceIntroCamera : Flow
{
	public F_RaceIntroCamera()
	{
		TWK.RaceState = "IntroCam";
		TWK.ControlState = "None";
	}

	/// <summary>
	/// Polls TWK.RaceState on every pump and switches to F_InRace once it reads Racing.
	/// </summary>
	public override Flow Pump()
	{
		if (TWK.RaceState == "Racing")
            return new F_InRace();
		return base.Pump ();
	}

	public override Flow Message(Packet pack)
	{
		switch (pack.name) {
		case "RestartRace":
			Hullabaloo.DampGame(0.0f, 0.1f);
			HBMusic.inst.Decay();
			// Reloads the current scene by build index, with controls shown on the loading screen.
			return (new F_SkipToIntroCamSegue ()).Scene (SceneManager.GetActiveScene ().buildIndex, false, false, true);
		case "QuitRace":
			return EnterFlow.QuitRaceEarly ();
		}
		return base.Message(pack);
	}
}

public class F_InRace : Flow
{
	public F_InRace()
	{
        TWK.TotalRaceImpactDamage = 0f;
        TWK.RaceHudVisible = 1;

		// Resets each team's last-race fields: tyre strategy "M", race time -1 and lap count 0.
		foreach (TeamData team in TWK.RaceData.teamsInRace)
        {
            team.lastTyreStrat = "M";
            team.lastRaceTime = -1f;
            team.lastLapCount = 0;
        }

        Feedback.inst.RaceStart();
	}

	/// <summary>
	/// Stays in this state until an end, restart or quit message arrives.
	/// </summary>
	public override Flow Pump()
	{
		return this;
	}

	/// <summary>
	/// Shared close-out for every exit. Career race count and research advance only for a completed
	/// race. Fuel use and tyre wear are switched off, and event results are memorialised and saved
	/// in every case.
	/// </summary>
	public void EndRaceCommon(bool raceComplete = false)
	{
		if (raceComplete)
			TWK.CareerRaces++;
		// Research runs by races: each finished race brings it one closer.
		if (raceComplete)
			UpgradeTree.inst.ResearchTick();

		TWK.FuelConsumptionEnabled = 0;
		TWK.TyreWearEnabled = 0;
        Feedback.inst.RaceEnd();
		WorldEventsLibrary.Inst.GetProgress (CONT.WorldEvent.keyId).MemorialiseResults ();
		WorldEventsLibrary.Inst.SaveCareerData ();
	}

	public override Flow Message(Packet pack)
	{
		switch (pack.name) {
		case "RestartRace":
			EndRaceCommon ();

			Hullabaloo.DampGame(0.0f, 0.1f);
			HBMusic.inst.Decay();

			return (new F_SkipToIntroCamSegue ()).Scene (SceneManager.GetActiveScene ().buildIndex, false, false, true);
		case "QuitRace":
			EndRaceCommon ();
			return EnterFlow.QuitRaceEarly ();
		// Checkpoint and time-trial races go straight to finance; the other listed race ends show
		// the results screen first.
		case "EndRaceCheckpoint":
		case "EndRaceTimeTrial":
			EndRaceCommon (true);
			return new F_FinanceInRaceScene ();
		case "EndRaceMirror":
		case "EndRaceGP":
		case "EndRaceElimination":
		case "EndRaceHeadToHead":
		case "EndRaceMultiplayer":
			EndRaceCommon (true);
			return new F_ResultsInRaceScene ();
		}
		return base.Message(pack);
	}
}

public class F_PodiumSequence : Flow
{
	public enum PodiumStyle
	{
		Default,
		Rival
	}

	PodiumSequence activeSequence;

	public F_PodiumSequence(PodiumStyle pStyle)
	{
		Feedback.inst.Hide ();

		TWK.RaceHudVisible = 0;

        PodiumGroup podiumGroup = UnityEngine.Object.FindObjectOfType<PodiumGroup>();

		// The style picks which podium object in the scene runs: the standard one or the rival
		// one.
		switch (pStyle) {
		case PodiumStyle.Default: KickOffPodiumSequence (podiumGroup.podium);               break;
		case PodiumStyle.Rival:   KickOffPodiumSequence (podiumGroup.podium_rival);         break;
		}
	}

	void KickOffPodiumSequence(PodiumSequence ps)
	{
        Debug.Log("KickOffPodiumSequence[" + ps.gameObject.name + "]");
		activeSequence = ps;
        ps.gameObject.SetActive(true);
		ps.StartCoroutine (ps.EndOfRace ());
	}

	public override Flow Message(Packet pack)
	{
		switch (pack.name) {
		case "PodiumContinue":
			activeSequence.HideOverlay ();
            if (CONT.WorldEvent.RaceType == "Multiplayer")
            {
                // In multiplayer, the last championship race (progress + 1 equals length) goes to
                // the championship podium, and earlier races load build index 2 through the
                // multiplayer end segue. All other race types go to finance.
                if (CONT.Multiplayer.championshipLength == CONT.Multiplayer.championshipProgress + 1)
                {
                    activeSequence.gameObject.SetActive(false);
                    return new F_ChampionshipPodium();
                }
                return new F_MultiplayerEnd_Segue(true).Scene(2, false, false, false);
            }
            return new F_FinanceInRaceScene();
		}
		return base.Message(pack);
	}
}

public class F_DoInterview : Flow
{
	public F_DoInterview()
	{
		RaceData rd = TWK.RaceData;

		Feedback.inst.Show ();

		// The angriest rival is the driver whose reaction score is lowest and also below the
		// starting contact-controversy value. If no driver scores below it, AngriestRival stays
		// null.
		float worstRelationship = TWK.InRaceContactControversy;
		TeamData worstRelationshipTeam = TWK.PlayerTeamData;
		TeamData controversyTeam = null;
		float totalScore = 0.0f;
		int playerResult = RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.position;

		foreach (RaceOutcome.RaceRecord rr in RaceOutcome.inst.records) {
            RacingDriver driver = rr.teamData.driver;
			if (driver != CastList.inst.thePlayer)
            {
				// Each reaction takes the position gap to the player. For example, 5th behind a
				// player in 2nd passes 3.
				float score = driver.PostRaceReaction (rr.position - playerResult);
				totalScore += score;

				if (score < worstRelationship) {
					Debug.Log ("Driver " + driver.fullNameHidden + " (" + driver.teamData.teamName + ") angry with us: " + score);
					controversyTeam = driver.teamData;
					worstRelationship = score;
				}
			}
		}

		TWK.AngriestRival = controversyTeam;
		TWK.LastPlayerResult = worstRelationshipTeam.lastResult;

		Interview i = MonoBehaviour.FindObjectOfType<Interview> ();
		StartCoroutine (i.CheckInterviewWaterfall ());
	}

	public override Flow Message(Packet pack)
	{
		switch (pack.name) {
		case "InterviewOver":
			return new F_ExitThroughGiftShop_Segue ().Scene (2, false, false, false);
		}
		return base.Message(pack);
	}
}
