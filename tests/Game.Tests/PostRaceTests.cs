using System;
using System.Linq;
using Perks;
using TMPro;
using UnityEngine;
using Xunit;

// Jobs: after the race. The results table lists the finishers (the player's row with its own
// position block, the podium tabbed) and hands a grand prix on to the season leaderboard; finance
// counts the race's reward up while the coins fly, one step a trophy gained, once the first-time
// hint is closed, and a personal best pays its award; closing it hands over to the interview and
// its news, which ends in the upgrade screen of the menu scene and then the hub, or, a set of
// trophies complete, to the offer of a perk first. A retirement's
// interview puts the blame where the player picks and goes back to the hub.
public class PostRaceTests : MenuFixture
{
	/// <summary>
	/// A saved career whose grand prix in Italy has just finished, the player in position, the
	/// race type having set the goal that position reached.
	/// </summary>
	void RaceOver(int position, string goal, Action prepare = null)
	{
		StartSavedCareer(prepare);
		WorldEventsLibrary.GetWorldEvent("Italy.F5.NormalRace").MakeCurrent(true);
		TWK.RaceGoal = goal;
		PostRaceScene.Build(position);
	}

	static string Text(GameObject g, string path)
	{
		return g.transform.Find(path).GetComponent<TMP_Text>().text;
	}

	[Fact]
	public void TheResultsListTheFinishersAndAGrandPrixGoesOnToTheLeaderboard()
	{
		RaceOver(3, "GPThird");
		RaceOutcome.inst.records[9].time = float.MaxValue;
		FlowPump.inst.current = new F_ResultsInRaceScene();
		Assert.True(PostRaceScene.Results.myCanvas.gameObject.activeSelf);
		Assert.Equal("Time", TWK.ResultsType);
		Transform table = PostRaceScene.Results.table;
		Assert.Equal(10, table.childCount);
		GameObject player = table.GetChild(2).Find("Player").gameObject;
		Assert.True(player.activeSelf);
		Assert.False(table.GetChild(2).Find("AI").gameObject.activeSelf);
		Assert.True(player.transform.Find("POS_WithTab").gameObject.activeSelf);
		Assert.False(player.transform.Find("POS_NoTab").gameObject.activeSelf);
		Assert.Equal("3", Text(player, "POS_WithTab/Text_PodiumSlot_PosA"));
		Assert.Equal(TWK.PlayerTeamData.driver["BoldName"].ToString(), Text(player, "Text_DRIVER"));
		GameObject first = table.GetChild(0).Find("AI").gameObject, fifth = table.GetChild(4).Find("AI").gameObject;
		Assert.Equal(RaceOutcome.inst.records[0].teamData.shortName, Text(first, "Text_TEAM"));
		Assert.True(first.transform.Find("Img_Pink_Tab").gameObject.activeSelf);
		Assert.False(fifth.transform.Find("Img_Pink_Tab").gameObject.activeSelf);
		Assert.Equal("5:00.00", Text(first, "Text_TIME").Substring(0, 7));
		Assert.Equal("[DNF]".Loc(), Text(table.GetChild(9).Find("AI").gameObject, "Text_TIME"));

		FlowPump.Message("Continue");
		Assert.False(PostRaceScene.Results.myCanvas.gameObject.activeSelf);
		Assert.IsType<F_SeasonLeaderboardInRaceScene>(Current);
		Screen_SeasonLeaderboard board = UnityEngine.Object.FindObjectOfType<Screen_SeasonLeaderboard>();
		Assert.True(board.enabled);
		Assert.True(board.canvas.gameObject.activeSelf);
		Assert.Equal("Points", TWK.ResultsType);
	}

	[Fact]
	public void FinanceCountsTheRewardUpWithItsCoinsAndTrophiesOnceTheHintIsClosed()
	{
		RaceOver(2, "GPSecond", () => { TWK.Bux = 1000; TWK.FirstTimeHintPostRaceRewards = 1; TWK.FirstTimeHintPersonalBest = 0; });
		TWK.NewPersonalBest = 1;
		Screen_Finance screen = PostRaceScene.Finance;
		int trophies = CONT.Tier.trophiesComplete;
		FlowPump.inst.current = new F_FinanceInRaceScene();
		GameObject root = screen.gameObject;
		Assert.Equal("2", Text(root, "Text_PosA"));
		Assert.True(root.transform.Find("POS").gameObject.activeSelf);
		Assert.False(root.transform.Find("NO_AWARD").gameObject.activeSelf);
		Assert.Equal("0/5", Text(root, "Text_Trophy_Value"));
		Assert.Equal("2nd", TWK.RacePlacementOrdinal);
		// Second place pays its goal and the three below it: 4 x 100 in F5.
		Assert.Equal(400, TWK.RaceReward);
		Assert.False(screen.trophyButton.interactable);

		StandInEngine.Steps(200);
		Assert.Equal(1000, TWK.Bux);
		TWK.FirstTimeHintPostRaceRewards = 0;
		StandInEngine.Steps(95);
		// The bux are paid at once; the display counts up while the coins fly.
		Assert.Equal(1400, TWK.Bux);
		Assert.InRange(TWK.RaceRewardDisplay, 1, 399);
		Assert.Equal(0, TWK.UpdateBux);
		Assert.Contains(screen.buxFly.GetComponentsInChildren<Transform>(true), t => t.name.StartsWith("Coin"));
		StandInEngine.Steps(40);
		Assert.True(screen.buxParticle.isPlaying);

		StandInEngine.Steps(500);
		Assert.Equal(400, TWK.RaceRewardDisplay);
		Assert.Equal("4/5", Text(root, "Text_Trophy_Value"));
		Assert.Equal(trophies + 4, TWK.FinanceScreenTrophies);
		Assert.Equal(1, TWK.TrophiesToPerk);
		Assert.True(screen.trophyButton.interactable);
		Assert.Equal(new[] { "GPSecond", "GPThird", "GPFourth", "GPFifth" }, WorldEventsLibrary.Inst.GetProgress(CONT.WorldEvent).completedGoals);
		Assert.Equal(1f, Time.timeScale);
		Assert.IsType<F_Finance_WaitInRaceScene>(Current);
		Assert.True(screen.continueButton.interactable);
		// The personal best pays the event's award on top.
		Assert.Equal(1450, TWK.Bux);
		Assert.Equal(50, TWK.ResultPersonalBestAward);
		Assert.False(screen.entranceAnim.GetBool("PersonalBest"));
	}

	[Fact]
	public void AfterFinanceTheInterviewHandsOverToTheUpgradeScreenAndTheHub()
	{
		RaceOver(4, "GPFourth", () => TWK.FirstTimeHintPostRaceRewards = 0);
		FlowPump.inst.current = new F_FinanceInRaceScene();
		StandInEngine.Steps(600);
		Assert.IsType<F_Finance_WaitInRaceScene>(Current);

		FlowPump.Message("MenuPop");
		Assert.False(PostRaceScene.Finance.myCanvas.enabled);
		Assert.IsType<F_DoInterview>(Current);
		Assert.Equal(4, TWK.LastPlayerResult);
		Assert.Equal(5, TWK.TrophiesToPerk);
		StandInEngine.Steps(5);
		Assert.IsType<F_ExitThroughGiftShop_Segue>(Current);
		StandInEngine.Steps(80);
		Assert.IsType<F_ExitThroughGiftShop>(Current);
		Assert.Null(UnityEngine.Object.FindObjectOfType<Screen_Finance>(true));
		Assert.Equal("Screen_PreRace_Upgrades", Top().name);
		FlowPump.Message("MenuPop");
		Assert.IsType<F_RaceEventsWaterfall>(Current);
		Assert.Equal("Screen_Race_Events", Top().name);
	}

	[Fact]
	public void ACompleteSetOfTrophiesOffersTheLastPerkNotOwned()
	{
		// A career late on: every perk owned but the pit crew's, and a win completes the set.
		RaceOver(1, "GPFirst", () => TWK.FirstTimeHintPostRaceRewards = 0);
		foreach (Perk p in PerkRegistry.inst.allPerks)
			p.owned = p.name != "F5QuickFuel";
		FlowPump.inst.current = new F_FinanceInRaceScene();
		StandInEngine.Steps(600);
		FlowPump.Message("MenuPop");
		Assert.IsType<F_OfferPerkDilemma>(Current);
		// Both buttons offer the one perk left; picked, it is owned, and the interview follows,
		// on to the menu scene.
		Perk fuel = PerkRegistry.inst.GetPerkByName("F5QuickFuel");
		GameObject offer = GameObject.FindGameObjectWithTag("AllTrophiesDilemma");
		Assert.True(offer.transform.Find("Canvas").gameObject.activeSelf);
		Assert.Equal(fuel.Title().Loc(), Text(offer, "Canvas/Text_Perk1_Title"));
		Assert.Equal(fuel.Title().Loc(), Text(offer, "Canvas/Text_Perk2_Title"));
		offer.GetComponent<Screen_AllTrophiesDilemma>().ChooseOutcome(1);
		StandInEngine.Steps(130);
		Assert.True(fuel.owned);
		Assert.False(offer.transform.Find("Canvas").gameObject.activeSelf);
		Assert.IsType<F_ExitThroughGiftShop_Segue>(Current);
	}

	[Fact]
	public void ARetirementsInterviewBlamesThePickedStaffAndGoesBackToTheHub()
	{
		RaceOver(10, "");
		FlowPump.inst.current = new F_RetirementInterview();
		Interview interview = Interview.inst;
		Assert.True(interview.cameraObject.activeSelf);
		Assert.Equal("[POOR_RESULT]".Loc(), interview.interviewTitle.text);
		StandInEngine.Steps(5);
		Assert.Equal(-1, TWK.InterviewAnswer);
		interview.AnswerDilemma(1);
		StandInEngine.Step();
		Assert.Equal(1, TWK.BlockInput);
		Assert.False(interview.opt2Text.GetComponent<UnityEngine.UI.Button>().interactable);
		StandInEngine.Steps(70);
		Assert.Equal(0, TWK.BlockInput);
		Assert.Contains(TWK.InterviewFallout, new[] { "[BLAME_ENGINEER]", "[BLAME_COMMERCIAL]" });
		Assert.Equal(TWK.InterviewFallout.Loc(), interview.opt1Text.GetComponent<TMP_Text>().text);

		Time.timeScale = 0.5f;
		FlowPump.Message("InterviewOver");
		Assert.IsType<F_PostRaceSegue>(Current);
		StandInEngine.Steps(80);
		Assert.IsType<F_RaceEventsWaterfall>(Current);
		Assert.Equal("Screen_Race_Events", Top().name);
		Assert.Equal(1f, Time.timeScale);
	}
}
