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
		// The player starts from the pits (a strategy is chosen there) and the rest from the grid.
		RaceHudScene.StartFromPits();
		Vehicle player = RaceScene.Player;
		Assert.Equal("Racing", TWK.RaceState);
		Assert.Equal(10, PositionTracker.inst.carsOnTrack.Count);
		RaceScene.Drive(10f, (player, 120f));
		Assert.Equal(1, TWK.ChallengeEventOver);
		Assert.Equal("1", RaceHudScene.Message.GetComponentInChild<TMPro.TMP_Text>("Text_PosA").text);
		Assert.Equal(3, TWK.EventWon);
		Assert.Equal("GPFirst", TWK.RaceGoal);
		Assert.Equal("Victory!", RaceHudScene.Body.text);
		Assert.Equal(new List<string> { "EndRaceGP" }, RaceHudScene.Continue());
	}

	[Fact]
	public void AnEliminationKnocksOutTheLastCarEachTimeTheClockRunsOut()
	{
		StartGame();
		EliminationTimer timer = BuildElimination();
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
		Assert.Equal("All your rivals eliminated, without a single rewind!", RaceHudScene.Body.text);
		Assert.Equal(new List<string> { "EndRaceElimination" }, RaceHudScene.Continue());
	}

	[Fact]
	public void ARewindToBeforeAKnockoutStartsThatRivalsEngineAgain()
	{
		StartGame();
		BuildElimination();
		RaceHudScene.Start();
		Vehicle player = RaceScene.Player;
		Vehicle[] order = PositionTracker.inst.carsInRaceOrder;
		Vehicle first = order[5], second = order[4];
		// The clock runs out twice: the last car is knocked out, then the one before it.
		RaceScene.Drive(4.5f, (player, 120f));
		Assert.True(first.engine.broken && second.engine.broken);
		// The rewind, held, takes the race back a second, to before the second knockout.
		RaceScene.Press("Rewind");
		RaceScene.Input.SetAxisForTest("RewindAxis", -1f);
		StandInEngine.Steps(10);
		RaceScene.Input.SetAxisForTest("RewindAxis", 0f);
		RaceScene.Press("Rewind");
		// The second car's engine runs again; the first stays out, still on the track.
		Assert.False(second.engine.broken);
		Assert.Equal(0f, second.engine.damage);
		Assert.True(first.engine.broken);
		Assert.True(first.gameObject.activeSelf);
	}

	// The elimination race's HUD panel holds its clock and its knockout messages.
	static EliminationTimer BuildElimination()
	{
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
		return timer;
	}

	[Fact]
	public void AMirrorRaceNeedsAPodium()
	{
		StartGame();
		RaceHudScene.Build<WorldEvent_Mirror, RaceType_Mirror>("Mirror", 1);
		RaceHudScene.StartFromPits();
		Vehicle player = RaceScene.Player;
		Assert.Same(player, RaceHudScene.Rival(5));
		// Three rivals ahead of the player at the line: fourth is no podium, and lost.
		RaceHudScene.Grid((player, 0f), (RaceHudScene.Rival(0), 60f), (RaceHudScene.Rival(1), 50f), (RaceHudScene.Rival(2), 40f), (RaceHudScene.Rival(3), -30f), (RaceHudScene.Rival(4), -40f));
		RaceScene.Drive(10f, (player, 120f), (RaceHudScene.Rival(0), 120f), (RaceHudScene.Rival(1), 120f), (RaceHudScene.Rival(2), 120f));
		Assert.Equal(1, TWK.ChallengeEventOver);
		Assert.Equal(4, player.raceRecord.position);
		Assert.Equal(0, TWK.EventWon);
		Assert.Equal("No podium this time.", RaceHudScene.Body.text);
		Assert.Equal(new List<string> { "EndRaceMirror" }, RaceHudScene.Continue());
	}

	[Fact]
	public void AHeadToHeadIsLostWhenTheRivalFinishesFirst()
	{
		StartGame();
		TWK.EndRivalRaceEarly = 1;
		RaceType_HeadToHead h2h = RaceHudScene.Build<WorldEvent_HeadToHead, RaceType_HeadToHead>("HeadToHead", 1, setup: e => e.rivalIndex = 2);
		h2h.locatorPlayer = RaceHudScene.Child(h2h.gameObject, "LocatorPlayer");
		h2h.locatorRival = RaceHudScene.Child(h2h.gameObject, "LocatorRival");
		RaceHudScene.Start();
		Vehicle player = RaceScene.Player, rival = RaceHudScene.Rival(0);
		Assert.Equal(2, PositionTracker.inst.carsOnTrack.Count);
		Assert.Equal(60f, player.fuelTank.contents);
		// The rival crosses the line first: with the early end on, the event is lost at once.
		RaceHudScene.Grid((player, 0f), (rival, 30f));
		RaceScene.Drive(10f, (player, 100f), (rival, 120f));
		Assert.Equal(1, TWK.ChallengeEventOver);
		Assert.Equal(0, TWK.EventWon);
		Assert.Equal("RIComplete", TWK.RaceGoal);
		Assert.EndsWith(" beat you this time.", RaceHudScene.Body.text);
		Assert.Equal(new List<string> { "EndRaceHeadToHead" }, RaceHudScene.Continue());
	}
}
