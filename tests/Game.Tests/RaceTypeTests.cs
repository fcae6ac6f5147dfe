using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Job: the race types. Each starts from its flow, scores by its own rules and ends with its
// message to the flow.
public class RaceTypeTests : GameFixture
{
	[Fact]
	public void AGrandPrixStartsFromThePitsAndScoresThePlayersPlace()
	{
		StartGame();
		RaceType_NormalRace gp = RaceHudScene.Build<WorldEvent_GP, RaceType_NormalRace>("NormalRace", 1);
		FlowPump.inst.current = new F_Racing();
		StandInEngine.Steps(5);
		Vehicle player = RaceScene.Player;
		// The player starts from the pits: a strategy is chosen there and the car leaves for the grid.
		RaceScene.Coast(8f, player);
		Assert.True(RaceScene.Context.pitMinigame.carStopped);
		RaceScene.Context.pitMinigame.ChooseStrat("1S");
		RaceScene.Coast(2f, player);
		RaceScene.Press("UISelect");
		for (int i = 0; i < 600 && TWK.RaceState != "Racing"; i++)
			StandInEngine.Step();
		Assert.Equal("Racing", TWK.RaceState);
		Assert.Equal(10, PositionTracker.inst.carsOnTrack.Count);
		System.Console.WriteLine("GP " + Current + " pos " + player.racePosition + " y " + player.trackCounter.racePosition.y);
		RaceScene.Drive(10f, (player, 120f));
		System.Console.WriteLine("GP " + Current + " pos " + player.racePosition + " y " + player.trackCounter.racePosition.y + " over " + TWK.ChallengeEventOver);
		Assert.Equal(1, TWK.ChallengeEventOver);
		Assert.Equal(3, TWK.EventWon);
		Assert.Equal("GPFirst", TWK.RaceGoal);
		Assert.Equal("[EVENT_END_VICTORY]", RaceHudScene.Body.text);
		Assert.Equal(new List<string> { "EndRaceGP" }, RaceHudScene.Continue());
	}

	[Fact]
	public void AnEliminationKnocksOutTheLastCarEachTimeTheClockRunsOut()
	{
		StartGame();
		EliminationTimer timer = null;
		RaceType_Elimination el = RaceHudScene.Build<WorldEvent_Elimination, RaceType_Elimination>("Elimination", 0, hud: panel =>
		{
			timer = RaceHudScene.Wire(RaceHudScene.Child(panel.gameObject, "ELIMINATION TIMER", false).AddComponent<EliminationTimer>());
			GameObject general = RaceHudScene.Child(panel.gameObject, "General", false);
			RaceHudScene.Text(general, "TEXTMsg (TMP)");
			RaceHudScene.Text(general, "TEXTMsg LAST (TMP)");
		});
		el.eliminationRoot = RaceHudScene.Child(el.gameObject, "Root", false);
		el.killOffTime = 2f;
		RaceHudScene.Start();
		Vehicle player = RaceScene.Player;
		Assert.Equal(6, PositionTracker.inst.carsOnTrack.Count);
		// The clock shows once the player crosses the line, and counts down from the kill-off time.
		RaceScene.Drive(0.5f, (player, 120f));
		Assert.True(timer.gameObject.activeSelf);
		Assert.InRange(TWK.EventTime, 1f, 1.9f);
		Assert.Equal("01.", timer.countdownText.text);
		// Each time it runs out the last car is knocked out; the player, ahead, wins when one rival is left.
		Vehicle[] order = PositionTracker.inst.carsInRaceOrder;
		Vehicle last = order[order.Length - 1];
		RaceScene.Drive(2f, (player, 120f));
		Assert.True(last.engine.broken);
		Assert.Equal(0, TWK.ChallengeEventOver);
		RaceScene.Drive(8f, (player, 120f));
		Assert.Equal(1, TWK.ChallengeEventOver);
		Assert.Equal(3, TWK.EventWon);
		Assert.Equal("ELWinNoRewind", TWK.RaceGoal);
		Assert.Equal("[EL_RIVALS_ELIMINATED_NORW]", RaceHudScene.Body.text);
		Assert.Equal(new List<string> { "EndRaceElimination" }, RaceHudScene.Continue());
	}
}
