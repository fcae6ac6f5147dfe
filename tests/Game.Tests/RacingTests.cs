using System;
using TMPro;
using UnityEngine;
using Xunit;

// Job: racing. A checkpoint race starts from its flow; the player's car is driven through its
// controls and the AI's by its driver; laps, lap times and places are counted; the race ends with
// its records and its message to the flow.
public class RacingTests : GameFixture
{
	[Fact]
	public void ARaceCountsLapsAndEndsWithItsRecordsAndMessage()
	{
		StartGame();
		RaceScene.Build(aiCars: true);
		RaceScene.Start();
		Vehicle player = RaceScene.Player;
		Assert.True(ReadySteady.Check("R_CanDrive"));
		Assert.Equal("Racing", TWK.RaceState);
		Assert.Equal(10, PositionTracker.inst.carsOnTrack.Count);

		// An AI car too fast for the corner ahead brakes for it.
		Vehicle ai = RaceType_Base.vehiclesInGridOrder[0];
		RaceScene.Place(ai, 10f, 100f);
		StandInEngine.Steps(3);
		Assert.InRange(ai.control.targspeed, 1f, 99f);
		Assert.True(ai.wheels[0].wheel.brakeTorque > 0f);
		// On the throttle, the player's engine opens and drives the rear wheels through the
		// gearbox, and the steering turns the front ones; the AI at a speed the corner allows
		// drives on.
		RaceScene.Input.SetAxisForTest("Accelerate", 1f);
		RaceScene.Input.SetAxisForTest("Steer", 0.5f);
		RaceScene.Drive(1f, (player, 120f), (ai, 60f));
		Assert.Equal(1f, player.engine.throttle);
		Assert.True(player.wheels[0].wheel.motorTorque > 0f);
		Assert.True(player.wheels[3].wheel.steerAngle > 0f);
		Assert.True(ai.wheels[0].wheel.motorTorque > 0f);
		RaceScene.Input.SetAxisForTest("Steer", 0f);

		RaceScene.Drive(7f, (player, 120f), (ai, 60f));
		Assert.Equal(1, player.raceRecord.lapCount);
		Assert.Equal(1, player.racePosition);
		Assert.Equal(0, TWK.ChallengeEventOver);
		RaceScene.Drive(8f, (player, 120f), (ai, 60f));

		// Two laps done: the event is won without rewinds and the player's record leads the rest.
		Assert.Equal(1, TWK.ChallengeEventOver);
		Assert.Equal(3, TWK.EventWon);
		int lap = (int)Math.Round(Environment.inst.unityTrackLength / 120f * 100f);
		Assert.InRange(player.raceRecord.GetLapTime(1), lap - 2, lap + 2);
		RaceOutcome.RaceRecord first = RaceOutcome.inst.records[0];
		Assert.Same(player.raceRecord, first);
		Assert.Equal(1, first.position);
		Assert.Equal(2, first.LapsCompleted);
		Assert.Equal(10, RaceOutcome.inst.records.Count);
		Assert.True(ai.raceRecord.position > 1 && ai.raceRecord.time > first.time);
		GameObject message = GameObject.FindGameObjectWithTag("EventCompleteMessage");
		Assert.Equal("All checkpoints reached, without a single rewind!", message.GetComponentInChild<TMP_Text>("Text_Body").text);
		Assert.Equal(MyExtensions.MinutesSecondsHundredths(player.raceRecord.GetLapTime(1) / 100f), message.FindInChildren("Player_Lap_Time_Slot2").GetComponentInChild<TMP_Text>("Time").text);

		int races = TWK.CareerRaces;
		RaceScene.Press("UISelect");
		Assert.IsType<F_FinanceInRaceScene>(Current);
		Assert.Equal(races + 1, TWK.CareerRaces);
		Assert.Equal("CHWinNoRewind", TWK.RaceGoal);
		Assert.True(RaceScene.Event.Participated());
	}
}

// The checkpoint race's rules: a checkpoint passed adds its time and lights the next, one driven
// past is flagged as missed, and a clock run out after a lap loses the event with the lap's goal.
public class CheckpointRuleTests : GameFixture
{
	[Fact]
	public void CheckpointsAddTimeAMissIsFlaggedAndTheClockEndsTheEvent()
	{
		StartGame();
		RaceScene.Build();
		RaceScene.RaceType.startingTime = 4f;
		RaceScene.Start();
		Vehicle player = RaceScene.Player;
		Checkpoint[] checkpoints = RaceScene.RaceType.checkpointRoute.GetComponentsInChildren<Checkpoint>(true);
		GameObject panel = RaceScene.Context.hudCamera.gameObject.FindInChildren("Checkpoint");
		RaceScene.Drive(3.3f, (player, 120f));
		Assert.True(checkpoints[0].gameObject.activeInHierarchy);
		// The car runs through the first checkpoint: its time is added, the next one lit, none missed.
		float left = TWK.EventTime;
		checkpoints[0].SendMessage("OnTriggerEnter", player.carCollider);
		StandInEngine.Step();
		Assert.InRange(TWK.EventTime - left, 9.9f, 10f);
		Assert.True(checkpoints[1].transform.parent.gameObject.activeSelf);
		Assert.Equal("1", panel.GetComponentInChild<TMP_Text>("CPT (TMP)").text);
		Assert.False(panel.FindInChildren("CheckpointMissed").activeSelf);
		// It drives past the second without touching it: the miss is flagged.
		RaceScene.Drive(3.5f, (player, 120f));
		Assert.True(panel.FindInChildren("CheckpointMissed").activeSelf);
		Assert.Equal(1, player.raceRecord.lapCount);
		// That was the route's last checkpoint: gone back through, the first is lit again and the miss clears.
		checkpoints[1].SendMessage("OnTriggerEnter", player.carCollider);
		StandInEngine.Step();
		Assert.False(panel.FindInChildren("CheckpointMissed").activeSelf);
		// It stops; the clock runs out after a lap done: lost, with the one-lap goal.
		RaceScene.Drive(10f, (player, 0f));
		Assert.Equal(1, TWK.ChallengeEventOver);
		Assert.Equal(0, TWK.EventWon);
		Assert.Equal("CHOneLap", TWK.RaceGoal);
		Assert.Equal("Lap completed.", GameObject.FindGameObjectWithTag("EventCompleteMessage").GetComponentInChild<TMP_Text>("Text_Body").text);
	}
}

// The weather: a forecast of rain by the first lap turns the sky (horizon first), the rain builds,
// the pit wall warns the player and the race counts as wet.
public class WeatherTests : GameFixture
{
	[Fact]
	public void ForecastRainTurnsTheSkyAndBuildsUp()
	{
		StartGame();
		RaceScene.Build(setup: () =>
		{
			TWK.StartingRainRate = 0f;
			TWK.MidWeather = (int)TrackWeather.Weather.HeavyCloud;
			TWK.RainChanceMid = 100f;
			TWK.FirstWeatherChange = 1f;
			TWK.SecondWeatherChange = 3f;
		});
		RaceScene.Start();
		Vehicle player = RaceScene.Player;
		// Until half way round the first lap, the horizon darkens and it stays dry.
		Assert.Equal(TrackWeather.Weather.HeavyCloud, TrackWeather.feed_nextHorizon);
		Assert.Equal(TrackWeather.Weather.Sunny, TrackWeather.feed_nextZenith);
		RaceScene.Drive(3f, (player, 60f));
		Assert.Equal(TrackWeather.Weather.Sunny, TrackWeather.feed_currentZenith);
		Assert.Equal(0f, Environment.inst.rainRate);
		// By the lap's end the sky is heavy overhead and the rain has begun, wetting the track.
		RaceScene.Drive(8f, (player, 60f));
		Assert.Equal(TrackWeather.Weather.HeavyCloud, TrackWeather.feed_currentHorizon);
		Assert.Equal(TrackWeather.Weather.HeavyCloud, TrackWeather.feed_currentZenith);
		Assert.InRange(Environment.inst.rainRate, 0.1f, 0.4f);
		Assert.Equal(0, TWK.RaceWet);
		// It builds to a downpour: the race is wet, the rain falls thicker, the pit wall has said so.
		RaceScene.Drive(14f, (player, 0f));
		Assert.True(Environment.inst.rainRate > 0.6f);
		Assert.Equal(Environment.inst.rainRate, Environment.inst.surfaces[0].moistureLevel, 2);
		Assert.Equal(1, TWK.RaceWet);
		Assert.True(RaceScene.Context.GetComponentInChildren<RainMaker>().renderProportion > 0f);
		Assert.Equal(Locale.Get("[PM_HEAVY_RAIN]"), RaceScene.Context.feedback.pitMessageEngiText.text);
	}
}

// Slipstream and boost: the boost held burns the charge; driving in a car's wake at speed cuts
// drag and, with the gathering perk, charges it again; a lap begun with charge unused refills it
// and the pit wall says it was forgotten.
public class SlipstreamTests : GameFixture
{
	[Fact]
	public void BoostBurnsTheChargeAndAWakeAndALapRefillIt()
	{
		StartGame();
		RaceScene.Build(aiCars: true);
		Perks.PerkRegistry.slipstreamRangeMod = Perks.PerkRegistry.slipstreamGatherMod = 1f;
		RaceScene.Start();
		Vehicle player = RaceScene.Player;
		Vehicle ai = RaceType_Base.vehiclesInGridOrder[0];
		Slipstream boost = player.slipstream;
		Assert.Equal(boost.capacity, boost.contents);
		// Held for a second, the boost burns half the charge.
		RaceScene.Input.SetButtonForTest("Boost", true);
		RaceScene.Drive(1f, (player, 60f));
		Assert.True(boost.boosting);
		Assert.Equal(1, TWK.UsedBoost);
		Assert.InRange(boost.contents, 49f, 51f);
		RaceScene.Input.SetButtonForTest("Boost", false);
		StandInEngine.Step();
		// In the wake of an AI car just ahead (its slipstream trigger touching the player's car):
		// too slow, nothing; at racing speed, drag falls and the charge builds.
		RaceScene.Place(ai, ai.trackCounter.racePosition.y = player.trackCounter.racePosition.y + 2f, 30f);
		GiveSlipstream wake = ai.GetComponentInChildren<GiveSlipstream>();
		RaceScene.EachFrame = () => wake.SendMessage("OnTriggerStay", player.carCollider);
		float left = boost.contents;
		RaceScene.Drive(0.5f, (player, 30f), (ai, 30f));
		Assert.Equal(left, boost.contents);
		RaceScene.Drive(0.5f, (player, 50f), (ai, 50f));
		Assert.InRange(boost.contents, left + 24f, left + 26f);
		Assert.True(boost.dragModifier < 0.7f);
		// Over the line with charge unused: refilled, and the pit wall says so.
		RaceScene.EachFrame = null;
		RaceScene.Drive(4f, (player, 150f));
		Assert.Equal(1, player.raceRecord.lapCount);
		Assert.Equal(boost.capacity, boost.contents);
		Assert.Equal(Locale.Get("[FORGOT_BOOST]"), RaceScene.Context.feedback.pitMessageEngiText.text);
	}
}

// Fuel: the engine burns it on the throttle; the pit wall calls the car in (and the racing line
// shown turns into the pit lane) when what is left will not last; an empty tank takes the reserve,
// then the power.
public class FuelTests : GameFixture
{
	[Fact]
	public void FuelBurnsOnTheThrottleCallsForAStopAndRunsOut()
	{
		StartGame();
		RaceScene.Build();
		RaceScene.Start();
		Vehicle player = RaceScene.Player;
		FuelTank tank = player.fuelTank;
		TWK.FuelConsumptionEnabled = 1;
		tank.contents = 3f;
		tank.reserve = 1f;
		// Coasting burns only the idle trickle; on the throttle, about a unit a second.
		RaceScene.Drive(1f, (player, 60f));
		Assert.InRange(tank.contents, 2.9f, 2.96f);
		RaceScene.Input.SetAxisForTest("Accelerate", 1f);
		RaceScene.Drive(1f, (player, 60f));
		Assert.InRange(tank.contents, 1.9f, 2f);
		float fullPower = player.wheels[0].wheel.motorTorque;
		RacingLine line = RaceScene.Context.racingLine.GetComponent<RacingLine>();
		Assert.NotNull(line.mapMesh);
		Assert.Same(line.mapMesh, line.mainMeshFilter.sharedMesh);
		// What is left will not last two laps: the pit wall calls the car in, and the racing line
		// shown takes the pit lane. Then the tank runs dry, the reserve goes in and runs dry too,
		// and the power drops to a trickle.
		RaceScene.Drive(3f, (player, 60f));
		Assert.True(RaceScene.Context.shouldPit);
		Assert.Same(line.pitMesh, line.mainMeshFilter.sharedMesh);
		Assert.Equal(Locale.Get("[PIT_FUEL]"), RaceScene.Context.feedback.pitMessageEngiText.text);
		Assert.Equal(0f, tank.contents);
		Assert.Equal(0f, tank.reserve);
		Assert.InRange(tank.fuelUsed, 3.99f, 4.01f);
		Assert.InRange(player.wheels[0].wheel.motorTorque, fullPower * 0.29f, fullPower * 0.31f);
	}
}

// Tyre wear: on the track, a loaded and slipping tyre wears, with less grip the more it wears, and
// the pit wall calls for tyres before they give out.
public class TyreWearTests : GameFixture
{
	[Fact]
	public void TyresWearOnTheTrackLoseGripAndCallForAStop()
	{
		StartGame();
		RaceScene.Build();
		RaceScene.Start();
		Vehicle player = RaceScene.Player;
		Tyre tyre = player.wheels[0];
		foreach (Tyre t in player.wheels)
			t.wheel.SetGroundHitForTest(new WheelHit { collider = RaceScene.Surface, force = 300f, sidewaysSlip = 0.1f });
		// In an event without tyre wear, nothing wears.
		float fresh = tyre.wear;
		RaceScene.Drive(0.5f, (player, 60f));
		Assert.Equal(fresh, tyre.wear);
		Assert.Equal("Track", tyre.contactTag);
		// With it, the tyres wear and lose grip; what they will need soon has the pit wall call.
		TWK.TyreWearEnabled = 1;
		RaceScene.Drive(1f, (player, 60f));
		float grip = tyre.sidewaysFriction.stiffness;
		Assert.InRange(tyre.wear - fresh, 5f, 20f);
		Assert.Equal(tyre.wear - fresh, tyre.totalWearThisRace, 3);
		Assert.False(RaceScene.Context.shouldPit);
		RaceScene.Drive(3.5f, (player, 60f));
		Assert.True(tyre.sidewaysFriction.stiffness < grip);
		Assert.True(RaceScene.Context.shouldPit);
		Assert.Equal(Locale.Get("[PIT_TYRES]"), RaceScene.Context.feedback.pitMessageEngiText.text);
	}
}

// Damage and mechanical failure: a knock is scored and wears the parts hit; a part the crew warned
// of gives trouble; a part worn past its limit is flagged, then breaks; a rival's part fails at its
// point in the race, and the player hears of it.
public class MechanicalFailureTests : GameFixture
{
	[Fact]
	public void WornPartsFailAndRivalsBreakDown()
	{
		StartGame();
		RaceScene.Build(aiCars: true, setup: () =>
		{
			TWK.ComponentFailChance = 100;
			TWK.ComponentToFail = "GEARBOX";
		});
		RaceScene.Start();
		Vehicle player = RaceScene.Player;
		RacingContext rc = RaceScene.Context;
		// The gearbox the crew warned of holds on the grid, then fails at its point in the race
		// (between a fifth of a lap and a lap and a half of the two), and the pit wall says so.
		Assert.Equal(0f, rc.gearboxWear);
		for (int i = 0; i < 900 && rc.gearboxWear < 30f; i++)
			RaceScene.Drive(1f / 60f, (player, 120f));
		StandInEngine.Step();
		Assert.InRange(player.trackCounter.racePosition.y / Environment.inst.trackLength, 0.2f, 1.5f);
		Assert.InRange(rc.gearboxWear, 60f, 100f);
		Assert.Equal(Locale.Get("[RELIABILITY_PITMESSAGE_GEARBOX]"), rc.feedback.pitMessageEngiText.text);
		// A rival knocks the player's nose hard, then lightly: both are scored, the record keeps
		// the harder, the suspension, brakes and wings take wear, and the rival's driver minds.
		Vehicle ai = RaceType_Base.vehiclesInGridOrder[0];
		foreach (float speed in new[] { 20f, 4f })
			player.SendMessage("OnCollisionEnter", new Collision
			{
				collider = ai.carCollider,
				relativeVelocity = player.transform.forward * -speed,
				contacts = new[] { new ContactPoint { point = player.transform.TransformPoint(new Vector3(0f, 0f, 2f)), normal = player.transform.forward } },
			});
		Assert.Equal(24f, player.raceRecord.ScoreImpact, 3);
		Assert.Equal(20f, player.raceRecord.WorstImpact, 3);
		Assert.True(rc.suspensionWear > 0f && rc.brakesWear > 0f);
		Assert.Equal(2f, player.frontWing.damage);
		Assert.True(ai.control.team.driver.inRaceRelationshipDelta < 0f);
		// An engine worn past its limit is flagged, and breaks under throttle within half a minute,
		// down to half its torque.
		rc.feedback.DismissAllPitMessages();
		rc.engineWear = 106f;
		RaceScene.Input.SetAxisForTest("Accelerate", 1f);
		RaceScene.Drive(0.2f, (player, 2f));
		Assert.True(player.engine.worn);
		Assert.Equal(Locale.Get("[ENGINE_CRITICAL]"), rc.feedback.pitMessageEngiText.text);
		float torque = player.engine.availableTorque;
		for (int i = 0; i < 31 && !player.engine.broken; i++)
			RaceScene.Drive(1f, (player, 2f));
		Assert.True(player.engine.broken);
		Assert.Equal(torque / 2f, player.engine.availableTorque);
		Assert.Equal(Locale.Get("[ENGINE_DESTROYED]"), rc.feedback.pitMessageEngiText.text);

		// Four rivals, never the player, are picked to risk a breakdown. A rival's engine, due to
		// fail (as its MechanicalFailure starts it in a Grand Prix), holds until the rival reaches
		// its point in the race, then goes, and the player hears.
		Assert.Equal(4, MechanicalFailure.potentialFailures.Count);
		Assert.DoesNotContain(TWK.PlayerTeamData, MechanicalFailure.potentialFailures);
		MechanicalFailure failure = ai.GetComponent<MechanicalFailure>();
		failure.StartCoroutine(failure.EngineFailure());
		StandInEngine.Steps(30);
		Assert.False(ai.engine.broken);
		RaceScene.Place(ai, ai.trackCounter.racePosition.y = 6f * Environment.inst.trackLength, 50f);
		StandInEngine.Steps(250);
		Assert.True(ai.engine.broken);
		Assert.Equal(100f, ai.engine.damage);
		Assert.Same(ai.control.team.driver, MechanicalFailure.mostNewsworthy.driver);
		Assert.Equal(Locale.Get("[RIVAL_ENGINE_FAIL]{" + ai.control.team.driver["FullName"] + "}{P1}"), rc.feedback.pitMessageEngiText.text);
	}
}

// Rewind: held, it stops the race and takes the cars back through what they recorded, using a
// charge; let go, the race goes on from there, and a win counts as one with rewinds.
public class RewindTests : GameFixture
{
	[Fact]
	public void RewindTakesTheRaceBackAndCountsAgainstTheWin()
	{
		StartGame();
		RaceScene.Build();
		RaceScene.Start();
		Vehicle player = RaceScene.Player;
		RaceScene.Drive(1f, (player, 60f));
		Vector3 earlier = player.transform.position;
		float earlierY = player.trackCounter.racePosition.y;
		RaceScene.Drive(2f, (player, 60f));
		RaceScene.Press("Rewind");
		Assert.True(Rewind.inst.backingUp);
		Assert.Equal(0f, Time.timeScale);
		// Two seconds back, a record every fifth of a second and one a step of the stick.
		RaceScene.Input.SetAxisForTest("RewindAxis", -1f);
		StandInEngine.Steps(20);
		RaceScene.Input.SetAxisForTest("RewindAxis", 0f);
		Assert.InRange(player.trackCounter.racePosition.y, earlierY - 1f, earlierY + 1f);
		Assert.InRange((earlier - player.transform.position).magnitude, 0f, 4f);
		Assert.Equal(2, Rewind.inst.charges);
		RaceScene.Press("Rewind");
		Assert.False(Rewind.inst.backingUp);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(2, TWK.Retries);
		// From there the race goes on to a win, counted as one with rewinds.
		RaceScene.Drive(12f, (player, 120f));
		Assert.Equal(2, TWK.EventWon);
		Assert.Equal("CHWinRewind", TWK.RaceGoal);
	}
}

// Respawn: a car driven the wrong way is warned, then put back on the track ahead once it has lost
// ground; the respawn button puts the car back at the furthest point it reached; a respawn point
// driven through becomes the player's.
public class RespawnTests : GameFixture
{
	[Fact]
	public void AWrongWayCarOrARespawnIsPutBackOnTheTrack()
	{
		StartGame();
		RaceScene.Build();
		RaceScene.Start();
		Vehicle player = RaceScene.Player;
		RacingContext rc = RaceScene.Context;
		RespawnPoint halfway = GameObject.Find("Respawn1").GetComponent<RespawnPoint>();
		Assert.Equal("Respawn0", rc.respawnPoint.name);
		halfway.SendMessage("OnTriggerEnter", player.carCollider);
		Assert.Same(halfway, rc.respawnPoint);
		// Driven the wrong way: warned after a grace of two seconds, put back once 40 behind its
		// furthest, five ahead of where it was, stopped and braked.
		RaceScene.Drive(2f, (player, 60f));
		float furthest = player.trackCounter.furthestPosition;
		RaceScene.EachFrame = () => player.transform.forward = -player.transform.forward;
		RaceScene.Drive(2.5f, (player, -60f));
		Assert.Equal(1, rc.ShowWrongWay);
		Assert.Equal(1, rc.ShowReset);
		for (int i = 0; i < 60 && Vector3.Dot(player.transform.forward, Waypoint.track.GetTrackDirection(player.trackCounter.racePosition.y)) < 0f; i++)
			RaceScene.Drive(1f / 60f, (player, -60f));
		RaceScene.EachFrame = null;
		float wentBackTo = player.trackCounter.racePosition.y;
		Assert.InRange(furthest - wentBackTo, 40f, 41f);
		Assert.Equal(Vector3.zero, player.rigid.velocity);
		Assert.Equal(float.PositiveInfinity, player.wheels[0].wheel.brakeTorque);
		StandInEngine.Steps(3);
		Assert.InRange(player.trackCounter.racePosition.y, wentBackTo + 4.9f, wentBackTo + 5.1f);
		Assert.Equal(0, rc.ShowReset);
		// Off the track and moving, the respawn button puts it back at the furthest point reached.
		player.transform.position += new Vector3(0f, 0f, 30f);
		player.rigid.velocity = Vector3.one * 5f;
		RaceScene.Press("Respawn");
		Assert.Equal(furthest, player.trackCounter.racePosition.y, 2);
		Assert.Equal(Vector3.zero, player.rigid.velocity);
	}
}

// The launch: as the lights go green, the revs held on the grid set the player's start (over the
// limit, a poor one that impairs the rear tyres); the quick-start perk sets its own.
public class LaunchTests : GameFixture
{
	[Theory]
	[InlineData(0f, "[POOR_START]")]
	[InlineData(0.8f, "[GREAT_START]{80}")]
	public void TheRevsAtTheGreenLightOrThePerkSetTheStart(float perk, string start)
	{
		StartGame();
		RaceHudScene.Build<WorldEvent_GP, RaceType_NormalRace>("NormalRace", 1, setup: e =>
		{
			if (perk == 0f)
				return;
			Perks.Perk quickStart = new GameObject("QuickStart").AddComponent<Perks.AutoQuickstartPerk>();
			quickStart.staffType = CastList.CharType.Engineer;
			quickStart.value = perk;
			CONT.Tier.activePerks[0] = quickStart;
		});
		RaceScene.Input.SetAxisForTest("Accelerate", 1f);
		RaceHudScene.StartFromPits();
		StandInEngine.Step();
		Vehicle player = RaceScene.Player;
		Assert.Equal(Locale.Get(start), RaceScene.Context.feedback.pitMessageEngiText.text);
		Assert.Equal(perk > 0f ? 0f : 80f, player.wheels[0].impairment);
	}
}
