using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Job: the other race types (practice, quick race, time trial, multiplayer): each starts from its
// flow, scores by its own rule and ends with its message to the flow.
public class RaceTypeMoreTests : GameFixture
{
	[Fact]
	public void APracticeRunsPastItsLapsAndEndsOnlyWhenThePlayerQuits()
	{
		StartGame();
		PositionReadout position = null;
		RaceHudScene.Build<WorldEvent_GP, RaceType_PracticeRace>("PracticeRace", 1, false, e => e.raceType = "PracticeRace", _ => position = RacePartsScene.Position());
		RacePartsScene.LeaveThePits();
		Vehicle player = RaceScene.Player;
		Assert.Equal("Racing", TWK.RaceState);
		// Rewinds are unlimited and the position is not shown.
		Assert.True(Perks.PerkRegistry.infiniteRewinds);
		Assert.False(position.gameObject.activeSelf);
		// Two laps of a one-lap event: the practice goes on.
		RaceHudScene.Heard heard = new RaceHudScene.Heard();
		FlowPump.inst.current = heard;
		RaceScene.Drive(14f, (player, 120f));
		Assert.True(RaceType_Base.CurrentLap(player) >= 2);
		Assert.Equal(0, TWK.ChallengeEventOver);
		Assert.Empty(heard.names);
		// Quitting from the pause menu ends it.
		TWK.QuitRace = 1;
		StandInEngine.Step();
		Assert.Equal(new List<string> { "QuitRace" }, heard.names);
		Assert.Equal(0, TWK.QuitRace);
	}

	[Fact]
	public void AQuickRaceFieldsRivalsByItsDifficultyAndEndsAfterItsLaps()
	{
		StartGame();
		TWK.QR_Diff = "[HARD]";
		RaceHudScene.Build<WorldEvent_GP, RaceType_QuickRace>("QuickRace", 1, false, e => e.raceType = "QuickRace");
		// The last event's race data is still set: the quick race finds its own tier's.
		TWK.RaceData = GameObject.Find("RaceDataF4").GetComponent<RaceData>();
		RaceHudScene.Heard heard = new RaceHudScene.Heard();
		new F_Racing();
		FlowPump.inst.current = heard;
		StandInEngine.Steps(3);
		// The race data of the event's tier is found; nine rivals join the player, the front one the fastest.
		Assert.Same(GameObject.Find("RaceDataF5").GetComponent<RaceData>(), TWK.RaceData);
		Assert.Equal(new List<string> { "PNPRaceReady" }, heard.names);
		Vehicle[] cars = Object.FindObjectsOfType<Vehicle>();
		Assert.Equal(10, cars.Length);
		Vehicle front = TWK.RaceData.teamsInRace[0].raceRecord.vehicle;
		Assert.Equal(1f, front.control.team.traits.profileThisRace.acceleration);
		Assert.Equal(0.8f, TWK.RaceData.teamsInRace[8].raceRecord.vehicle.control.team.traits.profileThisRace.acceleration, 3);
		// Once the player has driven the event's laps, the race ends as a GP's does, with no goal.
		Vehicle player = RaceScene.Player;
		RaceScene.Place(player, player.trackCounter.racePosition.y = player.trackCounter.furthestPosition = 0f);
		RaceScene.Drive(3f, (player, 120f));
		Assert.Empty(heard.names.FindAll(n => n == "EndRaceGP"));
		RaceScene.Drive(5f, (player, 120f));
		Assert.Equal("EndRaceGP", heard.names[1]);
		Assert.Equal("", TWK.RaceGoal);
		Assert.True(WorldEventsLibrary.GetComplete(CONT.WorldEvent));
	}

	[Fact]
	public void ATimeTrialScoresTheTimeAgainstItsTargets()
	{
		StartGame();
		TimeTrialTimer timer = null;
		RaceType_TimeTrial tt = RaceHudScene.Build<WorldEvent_TimeTrial, RaceType_TimeTrial>("TimeTrial", 1, false, hud: panel =>
		{
			timer = RaceHudScene.Wire(RaceHudScene.Child(panel.gameObject, "TIMETRIAL TIMER", false).AddComponent<TimeTrialTimer>());
			RaceHudScene.Text(RaceHudScene.Child(panel.gameObject, "General", false), "TEXTMsg (TMP)");
			GameObject targets = RaceHudScene.Child(panel.gameObject, "Targets", false);
			for (int i = 1; i <= 3; i++)
				RaceHudScene.Text(targets, "TEXT_TT_Goal_" + i + " (TMP)");
			RaceHudScene.Child(RaceHudScene.Child(panel.parent.gameObject, "TIME"), "TIME_DisableHelper");
		});
		tt.locatorPlayer = RaceScene.RaceType.locatorPlayer;
		RaceHudScene.Text(RaceScene.Context.autoDriveWarn, "Text_LEAVING PITS");
		tt.startingTime = 8f;
		RaceHudScene.Start();
		Vehicle player = RaceScene.Player;
		Assert.Equal("Racing", TWK.RaceState);
		// The clock counts up from the line, shown urgent in the last three seconds of the top target.
		RaceScene.Drive(6f, (player, 80f));
		Assert.Equal("08.00", TWK.TTTime1);
		Assert.Equal("13.00", TWK.TTTime2);
		Assert.InRange(TWK.EventTime, 5.5f, 6.1f);
		Assert.True(timer.showUrgent);
		Assert.Equal("06.", timer.countdownUrgentText.text);
		// The lap done in just over 8 seconds: past the top target, inside the second.
		RaceScene.Drive(8f, (player, 80f));
		Assert.Equal(1, TWK.ChallengeEventOver);
		Assert.InRange(TWK.EventTime, 8f, 13f);
		Assert.Equal(0, TWK.EventWon);
		Assert.Equal("TTLowerWindow", TWK.RaceGoal);
		Assert.Equal("Time trial complete.", RaceHudScene.Body.text);
		Assert.Equal("[NEWS_TT_AMATEURTIME_TITLE]", TWK.RaceEventNewsTitle);
		Assert.Equal(new List<string> { "EndRaceTimeTrial" }, RaceHudScene.Continue());
	}
}
