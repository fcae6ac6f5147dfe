using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Job: the pre-race. From the hub, continue makes the selected grand prix current and asks for
// confirmation; entering the race runs the pre-race waterfall, then offers a repair when the car
// is worn (repair all if the bux allow it, or ignore) and loads the track's scene, where the race
// flow starts the event's race type. The car screen (through the race roster) enters it too.
public class PreRaceTests : HubFixture
{
	GameObject normalRace;

	void EnterHubOfWornCar(int bux, string lastEvent = "", float reliability = 60)
	{
		// The car was worn down by the races before.
		StartSavedCareer(() =>
		{
			CONT.TierF5.reliability = reliability;
			TWK.Bux = bux;
			TWK.LastEventKeyId = lastEvent;
		});
		// The track's scene holds its PlugNPlay with the race types, off until one is chosen.
		OnSceneLoad(scene =>
		{
			if (scene.buildIndex != 3) return;
			GameObject pnp = new GameObject("PlugNPlay");
			pnp.SetActive(false);
			pnp.AddComponent<PlugNPlay>();
			normalRace = Child(pnp, "NormalRace", false);
		});
		UpgradeScene.BuildTree();
		EnterHub();
	}

	void PressContinueAndEnterRace()
	{
		Top().GetComponent<ScreenRaceEvents>().continueButton.onClick.Invoke();
		Assert.IsType<F_PreRaceConfirm>(Current);
		Assert.Equal("Dialog_Race_Confirmation", Top().name);
		Assert.Equal("Italy.F5.NormalRace", CONT.WorldEvent.keyId);
		Assert.Equal("Italy.F5.NormalRace", TWK.LastEventKeyId);
		FlowPump.Message("EnterRace");
		Assert.IsType<F_PreRaceWaterfall>(Current);
		Assert.Equal("Screen_Race_Events", Top().name);
		StandInEngine.Steps(5);
	}

	void AssertRaceStartsOnTheTrack()
	{
		Assert.IsType<F_BeginRaceSegue>(Current);
		StandInEngine.Steps(40);
		Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
		Assert.IsType<F_Racing>(Current);
		Assert.True(normalRace.activeSelf);
	}

	[Fact]
	public void AWornCarIsRepairedWhenTheBuxAllowItThenTheTrackLoads()
	{
		EnterHubOfWornCar(10);
		PressContinueAndEnterRace();
		Assert.Equal("F_LastChanceRepair", Current.GetType().Name);
		Assert.Equal("Dialog_Comp_Warning", Top().name);
		// The F5 par cost of a bar (600 in the host's data) for the 40 reliability lost.
		Assert.Equal(240, TWK.RepairAllCost);

		// Too few bux: nothing is charged and the warning stays.
		FlowPump.Message("RepairAll");
		Assert.Equal("F_LastChanceRepair", Current.GetType().Name);
		Assert.Equal(10, TWK.Bux);
		Assert.Equal(60, CONT.Tier.reliability);

		TWK.Bux = 500;
		FlowPump.Message("RepairAll");
		Assert.Equal(260, TWK.Bux);
		Assert.Equal(100, CONT.Tier.reliability);
		Assert.Equal(0, TWK.RepairAllCost);
		// The charge and the repair are saved together.
		PlayerFile.Load();
		Assert.Equal("100", PlayerFile.GetString("Career1TierF5_Reliability"));
		Assert.Contains("|Bux|I|260|", PlayerFile.GetString("Career1Tweaks"));
		Assert.Equal("Screen_Race_Events", Top().name);
		AssertRaceStartsOnTheTrack();
	}

	[Fact]
	public void IgnoringTheWarningRacesTheWornCar()
	{
		EnterHubOfWornCar(500, reliability: 80);
		PressContinueAndEnterRace();
		Assert.Equal("Dialog_Comp_Warning", Top().name);
		// A less worn car costs less.
		Assert.Equal(120, TWK.RepairAllCost);
		FlowPump.Message("Ignore");
		Assert.Equal(500, TWK.Bux);
		Assert.Equal(80, CONT.Tier.reliability);
		AssertRaceStartsOnTheTrack();
	}

	[Fact]
	public void BackingOutOfTheConfirmationReturnsToTheHub()
	{
		EnterHubOfWornCar(500);
		Top().GetComponent<ScreenRaceEvents>().continueButton.onClick.Invoke();
		Assert.IsType<F_PreRaceConfirm>(Current);
		// The dialog closes itself (its back button) without a message.
		Top().SetActive(false);
		StandInEngine.Step();
		Assert.IsType<F_RaceEventsScreen>(Current);
		Assert.Equal("Screen_Race_Events", Top().name);
	}

	[Fact]
	public void TheCarScreenSetsTheTracksStrategyAndEntersARepairedCarStraightIntoTheRace()
	{
		// The grand prix was made current before (continue) and saved with the career.
		EnterHubOfWornCar(500, "Italy.F5.NormalRace", 100);
		Assert.Equal(0, TWK.RepairAllCost);
		FlowPump.Message("GoToMenu_Screen_Race_Roster");
		Assert.Equal("Screen_Race_Roster", Top().name);
		FlowPump.Message("GoToMenu_Screen_PreRace_Car");
		Assert.Equal("Screen_PreRace_Car", Top().name);
		// The track's chosen strategy for F5, the two-stop, sets the pit plan, fuel and tyres.
		Assert.Equal("2_Stop", TWK.PitStrategy);
		Assert.Equal(50f, TWK.FuelTankStartingContents);
		Assert.Equal("Hard_Wheels", TWK.RaceTyres);

		FlowPump.Message("EnterRace");
		Assert.IsType<F_PreRaceWaterfall>(Current);
		StandInEngine.Steps(5);
		AssertRaceStartsOnTheTrack();
	}
}
