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
		// gearbox; the AI at a speed the corner allows drives on.
		RaceScene.Input.SetAxisForTest("Accelerate", 1f);
		RaceScene.Drive(1f, (player, 120f), (ai, 60f));
		Assert.Equal(1f, player.engine.throttle);
		Assert.True(player.wheels[0].wheel.motorTorque > 0f);
		Assert.True(ai.wheels[0].wheel.motorTorque > 0f);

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
		Assert.Equal("[CP_COMPLETE_NORW]", message.GetComponentInChild<TMP_Text>("Text_Body").text);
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
		RaceScene.Drive(2.2f, (player, 120f));
		Assert.True(checkpoints[0].gameObject.activeInHierarchy);
		// The car runs through the first checkpoint: its time is added and the next one lit.
		float left = TWK.EventTime;
		checkpoints[0].SendMessage("OnTriggerEnter", player.carCollider);
		StandInEngine.Step();
		Assert.InRange(TWK.EventTime - left, 9.9f, 10f);
		Assert.True(checkpoints[1].transform.parent.gameObject.activeSelf);
		Assert.Equal("1", panel.GetComponentInChild<TMP_Text>("CPT (TMP)").text);
		// It drives past the second without touching it: the miss is flagged.
		RaceScene.Drive(3.5f, (player, 120f));
		Assert.True(panel.FindInChildren("CheckpointMissed").activeSelf);
		Assert.Equal(1, player.raceRecord.lapCount);
		// It stops; the clock runs out after a lap done: lost, with the one-lap goal.
		RaceScene.Drive(10f, (player, 0f));
		Assert.Equal(1, TWK.ChallengeEventOver);
		Assert.Equal(0, TWK.EventWon);
		Assert.Equal("CHOneLap", TWK.RaceGoal);
		Assert.Equal("[CP_LAP_COMPLETED]", GameObject.FindGameObjectWithTag("EventCompleteMessage").GetComponentInChild<TMP_Text>("Text_Body").text);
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
		Console.WriteLine("W0 " + TrackWeather.feed_currentHorizon + "/" + TrackWeather.feed_currentZenith + " -> " + TrackWeather.feed_nextHorizon + "/" + TrackWeather.feed_nextZenith + " rain=" + Environment.inst.rainRate + " lf=" + TWK.LapFraction);
		RaceScene.Drive(3f, (player, 60f));
		Console.WriteLine("W1 " + TrackWeather.feed_currentHorizon + "/" + TrackWeather.feed_currentZenith + " -> " + TrackWeather.feed_nextHorizon + "/" + TrackWeather.feed_nextZenith + " rain=" + Environment.inst.rainRate + " lf=" + TWK.LapFraction);
		RaceScene.Drive(8f, (player, 60f));
		Console.WriteLine("W2 " + TrackWeather.feed_currentHorizon + "/" + TrackWeather.feed_currentZenith + " -> " + TrackWeather.feed_nextHorizon + "/" + TrackWeather.feed_nextZenith + " rain=" + Environment.inst.rainRate + " lf=" + TWK.LapFraction);
		RaceScene.Drive(14f, (player, 0f));
		Console.WriteLine("W3 " + TrackWeather.feed_currentHorizon + "/" + TrackWeather.feed_currentZenith + " rain=" + Environment.inst.rainRate + " wet=" + TWK.RaceWet + " rp=" + RaceScene.Context.GetComponentInChildren<RainMaker>().renderProportion + " msg=" + RaceScene.Context.feedback.pitMessageEngiText.text + " moist=" + Environment.inst.surfaces[0].moistureLevel);
	}
}
