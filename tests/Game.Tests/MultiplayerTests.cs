using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Job: multiplayer. From game mode, the players screen takes up to four players, each picking a
// team and era and getting ready; player one goes on to the options (opponents, number of races,
// location), whose continue races the multiplayer event on the chosen track. The race's end
// records the drivers' results, scores the run, shows the podium and comes back to the options for
// the run's next race, with the standings and the leaderboard of the track.
public class MultiplayerTests : HubFixture
{
	void EnterMultiplayer()
	{
		StartSavedCareer();
		UpgradeTree tree = UpgradeScene.BuildTree();
		MultiplayerScene.BuildPersistent();
		MultiplayerScene.GiveTeamsCars(tree);
		RaceEndScene.BuildFeedback();
		OnSceneLoad(scene =>
		{
			if (scene.buildIndex == 2) MultiplayerScene.Build();
			if (scene.name == "Italy_Circuit") RaceEndScene.Build("Multiplayer");
		});
		// No player one remembered; custom races (the library holds no championship).
		TWK.LastMultiplayerP1Team = -1;
		TWK.ChampOrCustom = 1;
		FlowPump.Message("GoToMenu_Screen_Multiplayer");
		Assert.IsType<F_ProfileToMultiplayerScreenSegue>(Current);
		StandInEngine.Steps(40);
		Assert.IsType<F_MultiplayerScreen>(Current);
		Assert.Equal("Screen_Multiplayer", Top().name);
		StandInEngine.Step();
	}

	static MPlayerSlot Slot(int player)
	{
		return Top().transform.Find("Player_" + (player + 1)).GetComponent<MPlayerSlot>();
	}

	static TeamData F5(int team)
	{
		return RaceDataLibrary.inst.tiers[4].teamsInRace[team];
	}

	/// <summary>
	/// Player two joins and gets ready; player one goes on to the options.
	/// </summary>
	static void TwoPlayersToTheOptions()
	{
		Slot(1).Join();
		Slot(1).Ready();
		Slot(0).Ready();
		Assert.IsType<F_MultiplayerOptionsScreen>(Current);
		Assert.Equal("Screen_Multiplayer_Options", Top().name);
		StandInEngine.Step();
	}

	[Fact]
	public void PlayersJoinPickTheirTeamsAndGetReadyBeforePlayerOneGoesOn()
	{
		EnterMultiplayer();
		// Player one is in, on the league's first team; the other cards wait for a player.
		Assert.Same(F5(0), CONT.Multiplayer.playerTeamData[0]);
		Assert.False(Slot(0).joinDialog.activeSelf);
		Assert.True(Slot(0).optionsBox.activeSelf);
		Assert.True(Slot(1).joinDialog.activeSelf);
		Assert.False(Slot(1).transform.Find("Car_Preview").gameObject.activeSelf);

		// Player two joins on the next free team; stepping back passes player one's team.
		Slot(1).Join();
		Assert.Same(F5(1), CONT.Multiplayer.playerTeamData[1]);
		Assert.Equal(2, CONT.Multiplayer.playerCount);
		Slot(1).PreviousTeam();
		Assert.Same(F5(8), CONT.Multiplayer.playerTeamData[1]);
		Slot(1).NextTeam();
		Assert.Same(F5(1), CONT.Multiplayer.playerTeamData[1]);
		// An era up is F4, the highest one ready; no further.
		Slot(1).NextEra();
		Slot(1).NextEra();
		Assert.Same(RaceDataLibrary.inst.tiers[3].teamsInRace[0], CONT.Multiplayer.playerTeamData[1]);
		Assert.Equal("F4", CONT.Multiplayer.driverEra[1]);
		Slot(1).PreviousEra();
		Assert.Same(F5(1), CONT.Multiplayer.playerTeamData[1]);
		for (int i = 0; i < 7; i++)
			Slot(1).HandicapUp();
		Assert.Equal(5, CONT.Multiplayer.driverHCap[1]);
		Slot(1).IncrementInitial(0);
		Slot(1).DecrementInitial(2);
		Assert.Equal("O2Y", CONT.Multiplayer.driverTLA[1]);
		Assert.Equal("O", Slot(1).initials[0].text);

		// Player one can't go on while player two isn't ready; once ready, player two's choices
		// hold; unready, then out.
		Slot(0).Ready();
		Assert.IsType<F_MultiplayerScreen>(Current);
		Slot(1).Ready();
		Slot(1).NextTeam();
		Assert.Same(F5(1), CONT.Multiplayer.playerTeamData[1]);
		Slot(1).UnreadyOrLeave();
		Assert.Equal(0, CONT.Multiplayer.driverReady[1]);
		Slot(1).UnreadyOrLeave();
		Assert.Null(CONT.Multiplayer.playerTeamData[1]);
		Assert.Equal(1, CONT.Multiplayer.playerCount);

		// Two players: each gets a colour of their own.
		TwoPlayersToTheOptions();
		Assert.Equal(0, TWK.MultiplayerCars);
		Color[] colours = CONT.Multiplayer.driverColours;
		Assert.NotEqual(Color.clear, colours[0]);
		Assert.NotEqual(Color.clear, colours[1]);
		Assert.NotEqual(colours[0], colours[1]);
		Assert.Equal(Color.clear, colours[2]);

		FlowPump.Message("MenuPop");
		Assert.IsType<F_MultiplayerScreen>(Current);
		Assert.Equal("Screen_Multiplayer", Top().name);
		Assert.Equal(1, TWK.MultiplayerCars);
		FlowPump.Message("MenuPop");
		Assert.IsType<F_GameModeInCareer>(Current);
	}

	[Fact]
	public void TheOptionsSetTheRunWhoseRaceEndsInTheRecordsThePodiumAndTheNextRace()
	{
		EnterMultiplayer();
		TwoPlayersToTheOptions();
		GameObject screen = Top();
		Screen_MultiplayerOptions options = screen.GetComponent<Screen_MultiplayerOptions>();
		// A head to head, of four races, on the Italian track (the random pick comes between).
		options.OpenOpponentDialog();
		options.NudgeOpponents(-1);
		options.ConfirmOpponentDialog();
		Assert.Equal(0f, CONT.Multiplayer.aICars);
		options.OpenRaceCountDialog();
		options.NudgeRaceCount(1);
		options.ConfirmRaceCountDialog();
		Assert.Equal(4, CONT.Multiplayer.championshipLength);
		options.CycleLocation(1);
		Assert.Equal(1, TWK.MPRandomSelected);
		options.CycleLocation(1);
		Assert.Equal(0, TWK.MPRandomSelected);
		Assert.Equal(Locale.Get("[LOC_ITALY]"), screen.transform.Find("Text_Location").GetComponent<TMP_Text>().text);
		Assert.True(screen.transform.Find("Minimap/Map_Content/Img_Map/Minimaps/Italy_Circuit").gameObject.activeSelf);
		Assert.Equal(0, TWK.MPShowStandings);

		screen.transform.Find("Button_Continue").GetComponent<Button>().onClick.Invoke();
		Assert.IsType<F_BeginRaceSegue>(Current);
		StandInEngine.Steps(40);
		Assert.Equal("Italy_Circuit", SceneManager.GetActiveScene().name);
		Assert.IsType<F_Racing>(Current);
		Assert.Same(CONT.Multiplayer, CONT.WorldEvent);
		Assert.True(RaceEndScene.RaceType("Multiplayer").activeSelf);

		// Player two wins.
		TeamData one = CONT.Multiplayer.playerTeamData[0], two = CONT.Multiplayer.playerTeamData[1];
		RaceEndScene.CarsFinish(CONT.Multiplayer.raceData, new[] { two, one }, one, two);
		FlowPump.Message("EndRaceMultiplayer");
		Assert.IsType<F_ResultsInRaceScene>(Current);
		Assert.Equal(25, CONT.Multiplayer.cumulativePoints[8]);
		Assert.Equal(18, CONT.Multiplayer.cumulativePoints[9]);
		Transform winner = GameObject.FindGameObjectWithTag("RaceResults").GetComponent<Screen_ResultsInRace>().table.GetChild(0).Find("MP");
		Assert.Equal("P2X", winner.Find("Text_DRIVER").GetComponent<TMP_Text>().text);
		Assert.Equal("2", winner.Find("Text_MP_Player_Number").GetComponent<TMP_Text>().text);
		// The drivers' records: a race each, a win for player two, their laps.
		TLARecord.TrackRecord record = TLADatabase.inst.GetRecordsForTrack("Italy_Circuit", 5).Single(r => r.tla == "P2X");
		Assert.Equal(1, record.numRaces);
		Assert.Equal(1, record.numWins);
		Assert.Equal(30f, record.bestLap);
		Assert.Contains("\"encoded\":\"P2XP1X\",\"count\":1", PlayerFile.GetString("TLAVictories"));

		// Two players alone: the head to head podium, then the run's next race.
		FlowPump.Message("Continue");
		Assert.IsType<F_PodiumSequence>(Current);
		StandInEngine.Steps(60);
		PodiumGroup podiums = Object.FindObjectOfType<PodiumGroup>();
		Assert.True(podiums.podium_rival.gameObject.activeSelf);
		Assert.Equal("PodiumCam", TWK.CameraState);
		FlowPump.Message("PodiumContinue");
		Assert.IsType<F_MultiplayerEnd_Segue>(Current);
		StandInEngine.Steps(40);
		Assert.IsType<F_MultiplayerOptionsScreen>(Current);
		Assert.Equal("Screen_Multiplayer_Options", Top().name);
		Assert.Equal(1, CONT.Multiplayer.championshipProgress);
		Assert.Equal(1, TWK.MPShowStandings);
		Transform standings = Top().transform.Find("Standings");
		Assert.Equal(new[] { "P2X", "P1X" }, Enumerable.Range(0, standings.childCount).Select(i => standings.GetChild(i).Find("Text_Name").GetComponent<TMP_Text>().text));
		Assert.Equal("25", standings.GetChild(0).Find("Text_Points").GetComponent<TMP_Text>().text);

		// The track's leaderboard, by races then by wins.
		FlowPump.Message("GoToMenu_Screen_Multiplayer_Leaderboard");
		Assert.IsType<F_MultiplayerLeaderboards>(Current);
		GameObject board = Top();
		Assert.Equal("Screen_Multiplayer_Leaderboard", board.name);
		Transform table = board.transform.Find("Table");
		Assert.Equal(4, table.childCount);
		board.GetComponent<Screen_MultiplayerLeaderboard>().ChangeColumn(1);
		StandInEngine.Step();
		Assert.Equal("P2X", table.GetChild(2).Find("Text_TLA").GetComponent<TMP_Text>().text);
		Assert.False(board.transform.Find("Text_No_Data").gameObject.activeSelf);
		FlowPump.Message("MenuPop");
		Assert.IsType<F_MultiplayerOptionsScreen>(Current);
	}

	[Fact]
	public void PlayersInTheFirstAndThirdSlotsRaceTheirOwnTeamsOnAFullGridAndTopTheStandings()
	{
		EnterMultiplayer();
		Slot(2).Join();
		Slot(2).Ready();
		Slot(0).Ready();
		Assert.IsType<F_MultiplayerOptionsScreen>(Current);
		StandInEngine.Step();
		Top().transform.Find("Button_Continue").GetComponent<Button>().onClick.Invoke();
		StandInEngine.Steps(40);
		Assert.IsType<F_Racing>(Current);
		// The two players and eight computer teams: no place left empty, none taken twice.
		TeamData one = CONT.Multiplayer.playerTeamData[0], three = CONT.Multiplayer.playerTeamData[2];
		TeamData[] grid = CONT.Multiplayer.raceData.teamsInRace;
		Assert.DoesNotContain(null, grid);
		Assert.Equal(10, grid.Distinct().Count());
		Assert.Contains(one, grid);
		Assert.Contains(three, grid);

		// Player three wins, player one is second, the computer teams follow.
		RaceEndScene.CarsFinish(CONT.Multiplayer.raceData, new[] { three, one }.Concat(grid.Except(new[] { three, one })).ToList(), one, null, three);
		FlowPump.Message("EndRaceMultiplayer");
		FlowPump.Message("Continue");
		StandInEngine.Steps(60);
		FlowPump.Message("PodiumContinue");
		StandInEngine.Steps(40);
		Assert.IsType<F_MultiplayerOptionsScreen>(Current);
		Transform standings = Top().transform.Find("Standings");
		Assert.Equal(new[] { "P3X 25", "P1X 18" }, Enumerable.Range(0, 2).Select(i => standings.GetChild(i).Find("Text_Name").GetComponent<TMP_Text>().text + " " + standings.GetChild(i).Find("Text_Points").GetComponent<TMP_Text>().text));
	}
}
