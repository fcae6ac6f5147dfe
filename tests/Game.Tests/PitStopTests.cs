using UnityEngine;
using Xunit;

// Job: the pit stop. The car enters the pit lane, the pit minigame brings it to its box, the crew
// refuels and carries out the repairs chosen, the car leaves and is driven back onto the track.
public class PitStopTests : GameFixture
{
	[Fact]
	public void APitStopRefuelsRepairsAndRejoins()
	{
		StartGame();
		RaceScene.Build();
		RaceScene.Start();
		Vehicle player = RaceScene.Player;
		RacingContext rc = RaceScene.Context;
		PitMinigame pit = rc.pitMinigame;
		// A race with pitting, a car short of fuel with a worn engine.
		TWK.PittingEnabled = 1;
		player.fuelTank.contents = 20f;
		rc.engineWear = 90f;
		RaceScene.Drive(3f, (player, 60f));
		PittingTrigger.inst.SendMessage("OnTriggerEnter", player.carCollider);
		Assert.True(pit.playingMinigame);
		Assert.Equal(1, player.raceRecord.pitCount);
		Assert.False(Rewind.inst.enabled);
		// The pit camera takes over and the car is brought from the lane's entry to its box.
		StandInEngine.Steps(60);
		Assert.True(rc.pitCamera.gameObject.activeSelf);
		Assert.False(rc.mainCamera.enabled);
		Assert.Equal(pit.enterPitPoint.transform.position, player.transform.position);
		RaceScene.Coast(8f, player);
		Assert.True(pit.carStopped);
		Assert.Equal(2, rc.PitLightState);

		// Fuel goes in while held; wet tyres and an engine repair are chosen; soft tyres as well
		// are refused while a tyre change runs.
		RaceScene.Input.SetAxisForTest("Fuel", 1f);
		RepairChoice wet = pit.transform.Find("TyreWet").GetComponent<RepairChoice>();
		RepairChoice engine = pit.transform.Find("EngineNone").GetComponent<RepairChoice>();
		wet.OnPointerClick(null);
		engine.OnPointerClick(null);
		pit.transform.Find("TyreSoft").GetComponent<RepairChoice>().OnPointerClick(null);
		RaceScene.Coast(1f, player);
		Assert.InRange(player.fuelTank.contents, 29f, 31f);
		Assert.Equal(2, rc.RepairsActive);
		Assert.Equal(1, rc.PitLightState);
		// Leaving is refused while the crew works.
		RaceScene.Input.SetButtonForTest("LeavePit", true);
		RaceScene.Coast(0.5f, player);
		Assert.True(pit.carStopped);
		RaceScene.Coast(1.5f, player);
		Assert.False(pit.carStopped);
		Assert.All(player.wheels, t => Assert.Equal("F5_Wet_Wheels", t.tyreTypeName));
		Assert.EndsWith("W", player.raceRecord.lastTyreStrat);
		Assert.True(rc.engineWear < 1f);
		Assert.False(engine.available);
		RaceScene.Input.SetButtonForTest("LeavePit", false);
		RaceScene.Input.SetAxisForTest("Fuel", 0f);

		// Out of the box, the car comes out at the lane's exit on the AI, which hands it back once
		// it is on the track.
		RaceScene.Coast(0.6f, player);
		Assert.True(player.control.selfDrive);
		Assert.False(rc.pitCamera.gameObject.activeSelf);
		RaceScene.Drive(3.5f, (player, 45f));
		Assert.Equal(CarControl.PitStage.None, player.control.pitStage);
		Assert.False(player.control.selfDrive);
		Assert.False(pit.playingMinigame);
		Assert.True(Rewind.inst.enabled);
	}
}

// Job: the pit stop before the race. From its garage the player picks a strategy: the crew fits its
// tyres and fuel, and the car leaves for the grid, which the race's flow hears.
public class PreRacePitTests : GameFixture
{
	[Fact]
	public void AStrategyIsFittedAndTheCarLeavesForTheGrid()
	{
		StartGame();
		RaceScene.Build();
		FlowPump.inst.current = new F_Racing();
		StandInEngine.Steps(5);
		Vehicle player = RaceScene.Player;
		PitMinigame pit = RaceScene.Context.pitMinigame;
		Vector3 grid = player.transform.position;
		FlowPump.inst.current = new F_PreRacePits();
		PittingTrigger.inst.StartFromPitsWithStrategy(player);
		// The car is brought into its box and the panel offers the one-stop strategy on softs that
		// suits a short dry race.
		RaceScene.Coast(8f, player);
		Assert.True(pit.carStopped);
		Assert.True(pit.strategyCanvas.activeSelf);
		Assert.True(pit.strategyCanvas.FindInChildren("1S").activeSelf);
		Assert.False(pit.strategyCanvas.FindInChildren("2S").activeSelf);
		Assert.Equal(1, TWK.PreRacePit);
		// Picked: soft tyres on, fuel for the first stint (a lap), and away to the grid.
		pit.ChooseStrat("1S");
		Assert.All(player.wheels, t => Assert.Equal("F5_Soft_Wheels", t.tyreTypeName));
		Assert.Equal(CONT.ActiveTrackData.fuelPerLapByTier[5], player.fuelTank.contents);
		RaceScene.Coast(2f, player);
		Assert.IsType<F_RaceIntroCamera>(Current);
		Assert.Equal(0, TWK.PreRacePit);
		Assert.Equal(grid, player.transform.position);
		Assert.False(pit.playingMinigame);
		// The race then starts from the grid, and its flow follows.
		RaceScene.Press("UISelect");
		StandInEngine.Steps(200);
		Assert.IsType<F_InRace>(Current);
	}
}

// The AI's pit stop: a rival with a broken part, in the window before the pit lane, takes its
// garage, is held there while a car blocks the exit, comes out repaired and frees the garage; one
// held there too long is put back in the race.
public class AIPitStopTests : GameFixture
{
	/// <summary>
	/// A rival with a broken engine in the window before the pit lane takes its garage and, driven
	/// up to it, parks in it and waits for the crew.
	/// </summary>
	Vehicle RivalWaitingInItsGarage(out CarControl control, out PitGarage garage)
	{
		StartGame();
		RaceScene.Build(aiCars: true);
		RaceScene.Start();
		TWK.PittingEnabled = 1;
		Vehicle ai = RaceType_Base.vehiclesInGridOrder[0];
		control = ai.control;
		ai.engine.broken = true;
		RaceScene.Place(ai, ai.trackCounter.racePosition.y = 150f, 40f);
		StandInEngine.Steps(3);
		garage = control.pitGarage;
		Assert.Equal(CarControl.PitStage.Approach, control.pitStage);
		Assert.Equal(ai.control.team.pitGarageIndex, garage.index);
		Assert.True(garage.busy && control.pitting);
		ai.transform.position = garage.transform.position + Vector3.right;
		StandInEngine.Steps(45);
		Assert.Equal(CarControl.PitStage.Wait, control.pitStage);
		Assert.Equal(garage.transform.position, ai.transform.position);
		return ai;
	}

	[Fact]
	public void ARivalStopsInItsGarageAndLeavesRepaired()
	{
		Vehicle ai = RivalWaitingInItsGarage(out CarControl control, out PitGarage garage);
		// A car across the exit holds it past its time (half a second to park, then half its pit time: 2.5 s).
		garage.SendMessage("OnTriggerEnter", RaceScene.Player.carCollider);
		StandInEngine.Steps(140);
		Assert.Equal(CarControl.PitStage.Wait, control.pitStage);
		Assert.True(ai.engine.broken);
		// Once clear, it leaves at once, repaired on fresh dry tyres and fuel to the end, freeing the garage.
		garage.SendMessage("OnTriggerExit", RaceScene.Player.carCollider);
		StandInEngine.Steps(3);
		Assert.Equal(CarControl.PitStage.Leave, control.pitStage);
		Assert.False(ai.engine.broken);
		Assert.False(garage.busy);
		Assert.EndsWith("1M", control.team.lastTyreStrat);
		Assert.Equal(CONT.ActiveTrackData.fuelPerLapByTier[5], ai.fuelTank.contents);
		// Down the lane and back on the track, it races on.
		RaceScene.Drive(4f, (ai, 60f));
		Assert.Equal(CarControl.PitStage.None, control.pitStage);
		Assert.False(control.pitting);
	}

	[Fact]
	public void ARivalHeldInItsGarageTooLongIsPutBackInTheRace()
	{
		Vehicle ai = RivalWaitingInItsGarage(out CarControl control, out PitGarage garage);
		// Another rival stays across the exit while the player drives off, out of the way: past
		// the 5 s progress check the stuck car is put back on the track, driving, its garage free.
		garage.SendMessage("OnTriggerEnter", RaceType_Base.vehiclesInGridOrder[2].carCollider);
		RaceScene.Drive(2f, (RaceScene.Player, 60f));
		StandInEngine.Steps(300);
		Assert.Equal(CarControl.PitStage.None, control.pitStage);
		Assert.False(control.scriptedMove);
		Assert.Equal(1f, ai.engine.throttle);
		Assert.False(garage.busy);
	}
}
