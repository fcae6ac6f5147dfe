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
}
