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
