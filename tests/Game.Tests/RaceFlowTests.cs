using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using Xunit;

// Job: the race flows. The race flow starts the event's race type in the track's PlugNPlay; a
// restart reloads the track with the same event, a quit goes back to the hub without counting the
// race, and the end of a grand prix (its results table) or of a time trial (straight to the
// finance screen, which pays the goal) counts it.
public class RaceFlowTests : HubFixture
{
	GameObject raceType;

	/// <summary>
	/// From game mode, the event made current and the race entered as the pre-race does; the
	/// track's scene holds what the flows look up.
	/// </summary>
	void StartRace(string keyId)
	{
		OnSceneLoad(scene => { if (scene.buildIndex == 3) RaceEndScene.Build("TimeTrial", "NormalRace"); });
		MultiplayerScene.BuildPersistent();
		RaceEndScene.BuildFeedback();
		// The league's curves for the rivals' pace after each race (flat).
		CONT.Tier.rivalProgressionCurve = CONT.Tier.seasonProgressionModifier = new AnimationCurve();
		WorldEventsLibrary.GetWorldEvent(keyId).MakeCurrent(true);
		FlowPump.inst.current = EnterFlow.EnterRaceScene();
		StandInEngine.Steps(40);
		raceType = RaceEndScene.RaceType(CONT.WorldEvent.raceType);
		Assert.IsType<F_Racing>(Current);
		Assert.True(raceType.activeSelf);
	}

	/// <summary>
	/// The player's car crosses the line in playerPlace, among the league's teams.
	/// </summary>
	static void CarsFinish(int playerPlace)
	{
		List<TeamData> order = TWK.RaceData.teamsInRace.Where(t => t != TWK.PlayerTeamData).ToList();
		order.Insert(playerPlace - 1, TWK.PlayerTeamData);
		RaceEndScene.CarsFinish(TWK.RaceData, order, TWK.PlayerTeamData);
	}

	[Fact]
	public void ARestartReloadsTheTrackAndAQuitGoesBackToTheHubWithoutCountingTheRace()
	{
		StartSavedCareer();
		StartRace("Italy.F5.NormalRace");
		RaceOutcome.inst.records.Add(new RaceOutcome.RaceRecord());
		GameObject firstRaceType = raceType;
		int races = TWK.CareerRaces;

		FlowPump.Message("RestartRace");
		Assert.IsType<F_BeginRaceSegue>(Current);
		Assert.Equal(1, TWK.IsRestart);
		StandInEngine.Steps(40);
		Assert.IsType<F_Racing>(Current);
		Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
		// The track's own objects are new, its race type on again, the last results cleared.
		Assert.True(firstRaceType == null);
		Assert.True(RaceEndScene.RaceType("NormalRace").activeSelf);
		Assert.Empty(RaceOutcome.inst.records);
		Assert.Equal("Italy.F5.NormalRace", CONT.WorldEvent.keyId);

		TWK.RaceState = "Racing";
		FlowPump.Message("QuitRace");
		Assert.IsType<F_ProfileToRaceEventsScreenSegue>(Current);
		Assert.Equal("None", TWK.RaceState);
		StandInEngine.Steps(40);
		Assert.IsType<F_RaceEventsScreen>(Current);
		Assert.Equal("Screen_Race_Events", Top().name);
		Assert.Equal(races, TWK.CareerRaces);
		Assert.Equal(0, CONT.Tier.seasonProgress);
	}

	[Fact]
	public void AGrandPrixThatEndsScoresTheRaceAndShowsItsResults()
	{
		StartSavedCareer();
		StartRace("Italy.F5.NormalRace");
		CarsFinish(2);
		int races = TWK.CareerRaces;
		UpgradeNode research = new GameObject("Part").AddComponent<UpgradeNode>();
		research.researchTimer = 1;
		research.isBaseComponent = true;
		UpgradeTree.inst.componentUpgradeTrees.Add(research);

		FlowPump.Message("EndRaceGP");
		Assert.IsType<F_ResultsInRaceScene>(Current);
		Assert.Equal(races + 1, TWK.CareerRaces);
		// The finished race completes the research that had one race to go.
		Assert.Equal(0, research.researchTimer);
		Assert.Equal(1, research.notchesOwned);
		Assert.Equal(1, CONT.Tier.seasonProgress);
		Assert.Equal(18, TWK.PlayerTeamData.championshipPoints);
		Assert.Equal("None", TWK.RaceState);
		// The results are kept with the event, and in the career's data.
		WEProgress progress = WorldEventsLibrary.Inst.GetProgress("Italy.F5.NormalRace");
		Assert.Equal(10, progress.lastRaceRecord.Count);
		Assert.Equal("PlayerTeam", progress.lastRaceRecord[1].team);
		Assert.Contains("Participated", progress.completedGoals);
		Assert.Contains("\"lastPlayerResult\":2", CareerData.LoadString("WorldEvents", ""));

		// The table: ten rows in finishing order, the player's on its own face, second.
		Screen_ResultsInRace results = GameObject.FindGameObjectWithTag("RaceResults").GetComponent<Screen_ResultsInRace>();
		Assert.True(results.myCanvas.gameObject.activeSelf);
		Assert.Equal(10, results.table.childCount);
		Transform player = results.table.GetChild(1).Find("Player");
		Assert.True(player.gameObject.activeSelf);
		Assert.Equal("2", player.Find("POS_WithTab/Text_PodiumSlot_PosA").GetComponent<TMP_Text>().text);
		Assert.Equal(TWK.PlayerTeamData.shortName, player.Find("Text_TEAM").GetComponent<TMP_Text>().text);
		Assert.True(results.table.GetChild(0).Find("AI").gameObject.activeSelf);
	}

	[Fact]
	public void ATimeTrialThatEndsGoesStraightToTheFinanceScreenWhichPaysTheGoal()
	{
		StartSavedCareer();
		// The Italian F5 location also holds a time trial.
		WorldEvent_TimeTrial trial = WorldEventsLibrary.Inst.transform.Find("Italy/F5").gameObject.AddComponent<WorldEvent_TimeTrial>();
		trial.trackName = "Italy_Circuit";
		trial.tier = 5;
		WorldEventsLibrary.Inst.goals = WorldEventsLibrary.Inst.goals.Append(new EventGoal { id = "TTLowerWindow", trophies = 3, buxByTier = new[] { 0, 500, 400, 300, 200, 100 } }).ToArray();
		WorldEventsLibrary.libBuilt = false;
		WorldEventsLibrary.Inst.BuildLib();
		StartRace("Italy.F5.TimeTrial");
		CarsFinish(1);
		TWK.RaceGoal = "TTLowerWindow";
		int bux = TWK.Bux, races = TWK.CareerRaces;

		FlowPump.Message("EndRaceTimeTrial");
		Assert.IsType<F_FinanceInRaceScene>(Current);
		Assert.Equal(races + 1, TWK.CareerRaces);
		Screen_Finance finance = GameObject.FindGameObjectWithTag("RaceFinance").GetComponent<Screen_Finance>();
		Assert.True(finance.myCanvas.enabled);
		Assert.True(finance.transform.Find("TICK").gameObject.activeSelf);
		Assert.False(finance.transform.Find("POS").gameObject.activeSelf);

		// The rewards count up, then the screen waits for the player.
		StandInEngine.Steps(600);
		Assert.IsType<F_Finance_WaitInRaceScene>(Current);
		Assert.True(finance.continueButton.interactable);
		Assert.Contains("TTLowerWindow", WorldEventsLibrary.Inst.GetProgress(trial).completedGoals);
		Assert.Equal(100, TWK.RaceReward);
		Assert.Equal(bux + 100, TWK.Bux);
		Assert.Equal("3/5", finance.transform.Find("Text_Trophy_Value").GetComponent<TMP_Text>().text);
	}
}
