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
}
