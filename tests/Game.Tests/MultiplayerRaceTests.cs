using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Job: the multiplayer race: two players on one screen each race their own laps; when the first
// finishes, the other gets the end-race period to finish too, and the race ends with its message
// to the flow, the winner named, and each player's wear and wing damage written back to the
// multiplayer event for the next race of the series.
public class MultiplayerRaceTests : GameFixture
{
	[Fact]
	public void TwoPlayersRaceTheirLapsAndTheRaceEndsWhenBothHaveFinished()
	{
		StartGame();
		MultiplayerRaceScene.Build(1);
		// Wear carried over from the last race of the series.
		CONT.Multiplayer.engineWear[1] = 20f;
		CONT.Multiplayer.frontWingDamage[1] = 30f;
		MultiplayerRaceScene.Start();
		RacingContext p1 = RaceScene.Context, p2 = MultiplayerRaceScene.Two;
		Vehicle one = p1.vehicle, two = p2.vehicle;
		Assert.Equal("Racing", TWK.RaceState);
		// Each player's context is the event's, its car on the two-car grid with its own initials,
		// pit start delay and carried-over wear.
		Assert.Equal(new[] { p1, p2, null, null }, CONT.Multiplayer.racingContexts);
		Assert.Equal(2, RaceType_Base.vehiclesInGridOrder.Length);
		Assert.Contains(two, RaceType_Base.vehiclesInGridOrder);
		Assert.Equal("P2X", p2.tla);
		Assert.Equal(Color.green, p2.carColAColor);
		Assert.Equal(0.5f, p2.pitMinigame.extraDelay);
		Assert.Equal(20f, p2.engineWear);
		Assert.Equal(30f, two.frontWing.damage);
		Assert.Equal(20f, two.fuelTank.contents);
		// The first player takes the line and is handed to the AI; the other, still out, is shown the
		// end-race timer.
		RaceHudScene.Grid((one, 0f), (two, -10f));
		GameObject timer1 = p1.multiplayerHUD.FindInChildren("END RACE TIMER"), timer2 = p2.multiplayerHUD.FindInChildren("END RACE TIMER");
		RaceScene.Drive(7f, (one, 120f), (two, 100f));
		Assert.True(one.raceRecord.finishedRace);
		Assert.Equal(new[] { 1, 0 }, new[] { one.raceRecord.lapCount, two.raceRecord.lapCount });
		Assert.True(one.control.selfDrive);
		Assert.False(two.control.selfDrive);
		Assert.True(timer2.activeSelf);
		Assert.False(timer1.activeSelf);
		Assert.Equal(0, TWK.ChallengeEventOver);
		// The second finishes inside the period: the race is over, the timers go, the winner is named.
		RaceScene.Drive(2f, (two, 100f));
		Assert.True(two.raceRecord.finishedRace);
		Assert.Equal(1, TWK.ChallengeEventOver);
		Assert.False(timer2.activeSelf);
		Assert.Equal(new[] { 1, 2 }, new[] { one.raceRecord.position, two.raceRecord.position });
		Assert.Equal("The winner was P1X!", RaceHudScene.Body.text);
		Assert.True(CONT.Multiplayer.engineWear[1] >= 20f);
		Assert.Equal(30f, CONT.Multiplayer.frontWingDamage[1]);
		Assert.Equal(new List<string> { "EndRaceMultiplayer" }, RaceHudScene.Continue());
	}

	[Fact]
	public void ThePlayerStillOutIsCutOffThirtySecondsAfterTheFirstFinishes()
	{
		StartGame();
		MultiplayerRaceScene.Build(1);
		MultiplayerRaceScene.Start();
		Vehicle one = RaceScene.Player, two = MultiplayerRaceScene.Two.vehicle;
		// The first player finishes; the second stands still.
		RaceHudScene.Grid((one, 0f), (two, -10f));
		RaceScene.Drive(7f, (one, 120f));
		Assert.True(one.raceRecord.finishedRace);
		StandInEngine.Steps(28 * 4, 0.25f);
		Assert.Equal(0, TWK.ChallengeEventOver);
		Assert.False(two.control.selfDrive);
		// At 30 seconds it is handed to the AI and placed behind the winner by how far it got.
		StandInEngine.Steps(2 * 4, 0.25f);
		Assert.Equal(1, TWK.ChallengeEventOver);
		Assert.True(two.control.selfDrive);
		Assert.Equal(2, two.raceRecord.position);
		Assert.Equal(new List<string> { "EndRaceMultiplayer" }, RaceHudScene.Continue());
	}

	[Fact]
	public void WithComputerCarsTheLowestScorerStartsInFrontAndTheComputerKeepsItsOrder()
	{
		StartGame();
		MultiplayerRaceScene.Build(1, 2f);
		// Points by grid slot before the race: the computer's eight from 10 down to 3, the second
		// player (slot 8) at 25, the first (slot 9) at 0.
		for (int i = 0; i < 8; i++)
			CONT.Multiplayer.cumulativePoints[i] = 10 - i;
		CONT.Multiplayer.cumulativePoints[8] = 25;
		MultiplayerRaceScene.Start();
		Vehicle[] grid = RaceType_Base.vehiclesInGridOrder;
		Assert.Equal(10, grid.Length);
		Assert.Same(RaceScene.Player, grid[0]);
		Assert.Same(MultiplayerRaceScene.Two.vehicle, grid[9]);
		for (int i = 0; i < 8; i++)
			Assert.Same(TWK.RaceData.teamsInRace[i].raceRecord.vehicle, grid[i + 1]);
		Assert.Equal("Racing", TWK.RaceState);
	}
}
