using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Job: the race's own helpers: respawning a stranded car, the pit lane's early exit, the pit
// advantage measure, the pit-stop wheel, the starting fuel choice and the wing setup bars.
public class RacePartsTests : GameFixture
{
	[Fact]
	public void AStrandedCarIsWarnedAndPutBackOnTheTrack()
	{
		StartGame();
		RaceScene.Build();
		RaceScene.Start();
		Vehicle player = RaceScene.Player;
		RacingContext rc = RaceScene.Context;
		RaceScene.Drive(3f, (player, 120f));
		float furthest = player.trackCounter.furthestPosition;
		// Turned round 50 grains back: after two seconds the wrong way is shown and, being over
		// 40 grains behind its best, the car is put back on the track just ahead, facing on.
		RaceScene.Place(player, furthest - 50f);
		player.transform.forward = -player.transform.forward;
		StandInEngine.Steps(60);
		Assert.Equal(0, rc.showWrongWay);
		StandInEngine.Steps(75);
		Assert.Equal(1, rc.showWrongWay);
		Assert.InRange(player.trackCounter.racePosition.y, furthest - 50f, furthest - 40f);
		Assert.True(Vector3.Dot(player.transform.forward, Waypoint.track.GetTrackDirection(player.trackCounter.racePosition.y)) > 0.9f);
		Assert.Equal(Vector3.zero, player.rigid.velocity);

		// Flipped on its roof: the car is shown disabled; the respawn button puts it back at the
		// furthest point it reached, stopped.
		player.transform.up = Vector3.down;
		StandInEngine.Steps(150);
		Assert.Equal(1, rc.showCarDisabled);
		player.rigid.velocity = Vector3.one;
		RaceScene.Press("Respawn");
		Vector3 dir;
		Assert.Equal(Waypoint.track.GetRespawnPosition(player.trackCounter.furthestPosition, out dir), player.transform.position);
		Assert.Equal(dir, player.transform.forward);
		Assert.Equal(Vector3.zero, player.rigid.velocity);
		Assert.True(furthest <= player.trackCounter.furthestPosition);
	}

	[Fact]
	public void TheEarlyExitLiftsThePitLaneSpeedLimit()
	{
		StartGame();
		RaceScene.Build();
		RaceScene.Start();
		Vehicle player = RaceScene.Player;
		LeavePitLaneEarly exit = new GameObject("LeavePitLaneEarly").AddComponent<LeavePitLaneEarly>();
		exit.gameObject.AddComponent<BoxCollider>();
		// Just before the line, limited at full throttle: the car brakes to the limit.
		RaceScene.Input.SetAxisForTest("Accelerate", 1f);
		player.fuelTank.contents = 50f;
		player.limitSpeed = true;
		RaceHudScene.Grid((player, 175f));
		RaceScene.Drive(0.2f, (player, 100f));
		Assert.True(player.limitSpeed);
		Assert.Equal(-1f, player.engine.throttle);
		// Through the early exit: the limit is gone and the throttle drives again.
		exit.SendMessage("OnTriggerEnter", player.carCollider);
		RaceScene.Drive(0.2f, (player, 100f));
		Assert.False(player.limitSpeed);
		Assert.True(player.control.motor > 0f && player.engine.throttle > 0f);
		// Anything without a car is let be.
		exit.SendMessage("OnTriggerEnter", RaceScene.Surface);
	}

	[Fact]
	public void ThePitAdvantageIsMeasuredOverBothCarsStops()
	{
		StartGame();
		RaceScene.Build(true);
		TWK.RaceData.teamsInRace[0].carTemplate.AddComponent<PitAdvantageChecker>();
		RaceScene.Start();
		Vehicle player = RaceScene.Player;
		PitAdvantageChecker checker = Object.FindObjectOfType<PitAdvantageChecker>();
		Vehicle rival = checker.GetComponent<Vehicle>();
		RaceHudScene.Grid((player, 0f), (rival, 10f));
		StandInEngine.Step();
		Assert.Equal(10f, checker.gridDeficit, 1);
		// The rival gains 20 grains before it pits; in the pits the player gains 15 back.
		RaceScene.Drive(2f, (player, 60f), (rival, 60f + 20f * Environment.inst.trackDistanceToUnityDistance / 2f));
		rival.control.pitStage = CarControl.PitStage.Approach;
		RaceScene.Drive(1f, (player, 60f), (rival, 60f));
		Assert.Equal(-20f, checker.racingAdvantageGained, 0);
		player.control.pitStage = CarControl.PitStage.Wait;
		rival.control.pitStage = CarControl.PitStage.None;
		RaceScene.Drive(1f, (player, 60f + 15f * Environment.inst.trackDistanceToUnityDistance), (rival, 60f));
		Assert.Equal(0f, checker.pitAdvantageGained);
		player.control.pitStage = CarControl.PitStage.None;
		StandInEngine.Step();
		Assert.Equal(15f, checker.pitAdvantageGained, 0);
	}
}
public class RacePartsMenuTests : GameFixture
{
	[Fact]
	public void TheStartingFuelPredictsTheLapsAndTicksTheBar()
	{
		StartGame();
		RacePartsScene.Tree(1, 15);
		TWK.FuelTankCapacity = 100f;
		TWK.FuelTankStartingContents = 50f;
		TWK.LapEstimateConsumptionFactor = 1f;
		RacePartsScene.Sound("BarTick");
		StartingFuel fuel = RacePartsScene.Panel<StartingFuel>();
		StandInEngine.Step();
		// 20 a lap at level 1, cut to 17 by a gearbox at 15: 50 is between two and three laps.
		Assert.Equal("2-3 laps", TWK.LapsHint);
		Assert.Equal(75f, TWK.FuelRelatedLapSpeedHint);
		Assert.Null(SoundScene.Playing("bartick"));
		// The stick adds fuel a frame at a time, the bar ticking, to 60.
		RaceScene.Input.SetAxisForTest("RightStickX", 1f);
		StandInEngine.Steps(10);
		Assert.NotNull(SoundScene.Playing("bartick"));
		RaceScene.Input.SetAxisForTest("RightStickX", 0f);
		StandInEngine.Step();
		Assert.Equal(60f, TWK.FuelTankStartingContents, 1);
		Assert.Equal("3 laps", TWK.LapsHint);
		Assert.Equal("60%", TWK.FuelTankPercentage);
		// The buttons never take it past the tank's bounds.
		fuel.DirectFuelChange(-100f);
		StandInEngine.Step();
		Assert.Equal(0f, TWK.FuelTankStartingContents);
		Assert.Equal("0 laps", TWK.LapsHint);
	}

	[Fact]
	public void TheWingsTradeTopSpeedForHandling()
	{
		StartGame();
		RacePartsScene.Tree(0, 0);
		TWK.FrontWing = 6;
		TWK.RearWing = 9;
		BodyShellAdjuster shell = RacePartsScene.Panel<BodyShellAdjuster>("HANDLING", "TOP SPEED");
		StandInEngine.Step();
		BarReadout handling = shell.transform.Find("HANDLING").GetComponentInChildren<BarReadout>();
		BarReadout speed = shell.transform.Find("TOP SPEED").GetComponentInChildren<BarReadout>();
		Assert.Equal(6f, handling.fillValue);
		Assert.Equal(9f, speed.fillValue);
		Assert.Equal(15f, handling.maxScaleValue);
		// More front wing, past its top: clamped at 15, more handling, less speed.
		RacePartsScene.Sound("BarTick");
		Assert.Null(SoundScene.Playing("bartick"));
		shell.UpdateFrontWingSlider(20);
		StandInEngine.Steps(2);
		Assert.Equal(15, TWK.FrontWing);
		Assert.Equal(7.8f, handling.fillValue, 3);
		Assert.Equal(7.2f, speed.fillValue, 3);
		Assert.NotNull(SoundScene.Playing("bartick"));
	}

	[Fact]
	public void ThePitWheelSpinsItsChoicesAndTheStickPicksOne()
	{
		StartGame();
		RaceScene.Build();
		RepairHub hub = RacePartsScene.Hub(RepairChoice.Category.Tyre, RepairChoice.Category.Engine, RepairChoice.Category.FrontWing, RepairChoice.Category.RearWing, RepairChoice.Category.Gearbox);
		RaceScene.Start();
		Vehicle player = RaceScene.Player;
		RacingContext rc = RaceScene.Context;
		TWK.PittingEnabled = 1;
		player.fuelTank.contents = 50f;
		rc.engineWear = 90f;
		RaceScene.Drive(3f, (player, 60f));
		PittingTrigger.inst.SendMessage("OnTriggerEnter", player.carCollider);
		StandInEngine.Steps(60);
		RaceScene.Coast(8f, player);
		Assert.True(rc.pitMinigame.carStopped);
		// Tyres, the worn engine and both wings show (the healthy gearbox does not), round the wheel.
		RepairChoice[] choices = hub.GetComponentsInChildren<RepairChoice>(true);
		Assert.Equal(new[] { true, true, true, true, false }, System.Array.ConvertAll(choices, c => c.gameObject.activeSelf));
		Assert.All(choices, c => Assert.True(!c.gameObject.activeSelf || Mathf.Abs(c.transform.localPosition.magnitude - hub.radius) < 0.01f));
		// The stick points at one: it is picked, and the select button starts its repair.
		RepairChoice engine = choices[1];
		Vector3 at = engine.transform.localPosition.normalized;
		RaceScene.Input.SetAxisForTest("UI X", at.x);
		RaceScene.Input.SetAxisForTest("UI Y", at.y);
		StandInEngine.Step();
		Assert.True(engine.selected);
		RaceScene.Press("UISelect");
		Assert.Equal(1, rc.RepairsActive);
	}
}
