using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// Job: the career hub. From game mode, race events goes through the segue to the hub: the world
// events library is built, the globe selects the league's location and the events list shows its
// grand prix; the header's league button opens the league view, whose championship and results
// panels fill from the race data of the saved career.
public class CareerHubTests : HubFixture
{
	[Fact]
	public void TheHubListsTheLeaguesEventsAndTheLeagueViewFillsFromTheRaceData()
	{
		// A saved career one race into its F5 season: points in the table and the race's result.
		StartSavedCareer(() =>
		{
			RaceData f5 = GameObject.Find("RaceDataF5").GetComponent<RaceData>();
			f5.teamsInRace[3].championshipPoints = 25;
			f5.teamsInRace[9].championshipPoints = 18;
			WEProgress race = WorldEventsLibrary.Inst.GetProgress("Italy.F5.NormalRace");
			race.lastRaceRecord.Add(new WEProgress.TeamRecord { team = "Team53", lastTyreStrat = "S3H" });
			race.lastRaceRecord.Add(new WEProgress.TeamRecord { team = "PlayerTeam", lastTyreStrat = "M2M" });
			race.lastPlayerResult = 2;
			CONT.TierF5.seasonProgress = 1;
			TWK.LastEventKeyId = "Italy.F5.NormalRace";
		});
		Assert.IsType<F_GameModeInCareer>(Current);

		FlowPump.Message("GoToMenu_Screen_Race_Events");
		Assert.IsType<F_ProfileToRaceEventsScreenSegue>(Current);
		StandInEngine.Steps(40);
		Assert.IsType<F_RaceEventsScreen>(Current);
		Assert.Equal("Screen_Race_Events", Top().name);
		Assert.Equal(new[] { "Italy.F5.NormalRace" }, WorldEventsLibrary.Inst.gpEventsPerTier["F5"]);
		Assert.Equal("Italy", CONT.CurrentLocation.locName);
		Assert.Equal("Italy_Circuit", CONT.ActiveTrackData.name);
		// The season strip shows the league's one location, the current race; F5's tier button is on.
		ScreenRaceEvents hub = Top().GetComponent<ScreenRaceEvents>();
		Transform season = hub.raceEventTag.transform.Find("Tag_Content/Img_Footer/Season Progress/Content");
		Assert.Equal(1, season.childCount);
		Assert.Equal("Marker_Italy", season.GetChild(0).name);
		Assert.True(hub.buttonsTierSelect.transform.Find("Parent/Content/Hor group/Button_RaceTier 5").GetComponent<Animator>().GetBool("ForceSelect"));
		// The grand prix gives a card and its expanded twin; the expanded one is selected, unlocked,
		// and tells the place the player finished.
		RaceEventsListCard[] cards = RaceEventsList.Inst.content.GetComponentsInChildren<RaceEventsListCard>(true);
		Assert.Equal(2, cards.Length);
		Assert.All(cards, c => Assert.IsType<WorldEvent_GP>(c.worldEvent));
		RaceEventsListCard shown = cards.Single(c => c.gameObject.activeSelf);
		Assert.Same(cards[0].expandedCard, shown);
		Assert.False(shown.locked);
		Assert.Equal("Finished 2nd", shown.transform.Find("Text_Completed").GetComponent<TMP_Text>().text);
		Assert.Equal("Grand Prix", shown.eventTitle.text);
		Assert.Equal("0/5", shown.trophyEarned.text);
		Assert.Equal(new[] { "100", "100", "100", "100", "100" }, shown.rewardRows.Select(r => r.bux.text));

		FlowPump.Message("GoToMenu_Screen_League");
		Assert.IsType<F_ViewLeague>(Current);
		GameObject league = Top();
		Assert.Equal("Screen_League", league.name);
		// The championship: all ten teams by points, the leader first and the player second.
		Transform table = league.GetComponent<Screen_LeagueView>().panel.transform;
		Assert.Equal(10, table.childCount);
		Assert.Equal("Team53", table.GetChild(0).name);
		Assert.Equal("25 pts", Text(table.GetChild(0), "UID_Points"));
		Assert.Equal("PlayerTeam", table.GetChild(1).name);
		Assert.True(table.GetChild(1).Find("UID_Highlight").gameObject.activeSelf);
		// The results of the league's grand prix, in finishing order from 1st, with the tyre stints run.
		Transform results = league.GetComponent<Screen_ResultsView>().panel.transform;
		Assert.Equal(new[] { "Team53", "PlayerTeam" }, Enumerable.Range(0, results.childCount).Select(i => results.GetChild(i).name));
		Assert.Equal("The Racer", Text(results.GetChild(1), "UID_DriverName"));
		Assert.Equal("1st", Text(results.GetChild(0), "UID_Position"));
		Assert.Equal("2nd", Text(results.GetChild(1), "UID_Position"));
		Transform stints = results.GetChild(0).Find("Pit_Strat_1");
		Assert.Equal(new[] { "S", "3", "H" }, new[] { "Text_Tyre_0", "Text_Laps_Tyre_1", "Text_Tyre_1" }.Select(t => Text(stints, t)));

		FlowPump.Message("MenuPop");
		Assert.IsType<F_RaceEventsScreen>(Current);
		Assert.Equal("Screen_Race_Events", Top().name);
	}

	static string Text(Transform row, string name)
	{
		return row.Find(name).GetComponent<TMP_Text>().text;
	}
}
