using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs: trophies and the ends of seasons. The trophy table shows the event's goals and the
// trophies won over the finance screen and gives it back; the trophy room marks what is won, new
// or locked, parks each league's winning car and zooms from trophy to trophy; the header's
// counters climb to the trophies won and show the balance. A season won ends on the podium, whose
// winner's car is parked there and kept, then promotion: to the next league with its new car, a
// call, and the hub's reveal of the league. Winning the top league shows the victory credits once.
public class TrophyTests : MenuFixture
{
	void Trophies(params string[] ids)
	{
		Object.FindObjectOfType<TrophyCabinet>().trophies.AddRange(ids.Select(id => new TrophyCabinet.TrophyData { id = id, title = "[TROPHY_" + id + "]", progress = id == "BuxCount" ? 0f : -1f }));
	}

	/// <summary>
	/// A saved career whose grand prix in Italy has just finished, the player first, closing the
	/// season, with the points to lead it unless beaten.
	/// </summary>
	void SeasonOver(bool beaten = false)
	{
		StartSavedCareer(() =>
		{
			CONT.TierF5.seasonProgress = CONT.TierF5.displayedProgress = 8;
			TeamData[] teams = GameObject.Find("RaceDataF5").GetComponent<RaceData>().teamsInRace;
			teams[9].championshipPoints = 100;
			teams[2].championshipPoints = beaten ? 120 : 90;
			CONT.TierF5.rivalProgress = 1f;
		});
		MenuScreens.LeaguePrefabData();
		Trophies("FinishSeason", "F4");
		WorldEventsLibrary.GetWorldEvent("Italy.F5.NormalRace").MakeCurrent(true);
		PostRaceScene.Build(1);
		FlowPump.inst.current = new F_Finance_WaitInRaceScene(PostRaceScene.Finance, false);
	}

	[Fact]
	public void TheTrophyTableShowsTheEventsGoalsOverFinanceAndGivesItBack()
	{
		StartSavedCareer();
		WorldEventsLibrary.GetWorldEvent("Italy.F5.NormalRace").MakeCurrent(true);
		CONT.WorldEvent.CompleteGoal("GPThird");
		PostRaceScene.Build(3);
		FlowPump.inst.current = new F_Finance_WaitInRaceScene(PostRaceScene.Finance, false);
		FlowPump.Message("ViewTrophyTable");
		Assert.IsType<F_ViewTrophyTable>(Current);
		Assert.False(PostRaceScene.Finance.myCanvas.enabled);
		Assert.Equal(5, TWK.TrophyTab);
		GameObject menu = GameObject.Find("TrophiesMenu");
		Assert.True(menu.transform.Find("F5/Slot_Trophies_Italy/Active_Slot").gameObject.activeSelf);
		Assert.False(menu.transform.Find("F5/Slot_Trophies_Italy/Standard_Slot").gameObject.activeSelf);
		Assert.True(menu.GetComponentInChildren<Canvas>().enabled);
		Assert.Equal("3/5", menu.transform.Find("Text_Trophy_Total_Value").GetComponent<TMP_Text>().text);
		RewardsRow[] rows = menu.GetComponentsInChildren<RewardsRow>();
		Assert.Equal(new[] { "100", "100", "100", "100", "100" }, rows.Select(r => r.bux.text));
		// The first place's five trophies are still to win; third place's three are won.
		Assert.All(rows[0].completedTrophy, t => Assert.Equal(0f, t.GetComponent<Image>().color.a));
		Assert.All(rows[2].completedTrophy, t => Assert.Equal(1f, t.GetComponent<Image>().color.a));
		Assert.False(rows[0].GetComponent<Animator>().enabled);
		Assert.True(rows[2].GetComponent<Animator>().enabled);

		FlowPump.Message("Continue");
		Assert.False(menu.GetComponentInChildren<Canvas>(true).gameObject.activeSelf);
		Assert.IsType<F_Finance_WaitInRaceScene>(Current);
		Assert.True(PostRaceScene.Finance.myCanvas.enabled);
	}

	[Fact]
	public void TheTrophyRoomMarksWhatIsWonAndZoomsFromTrophyToTrophy()
	{
		StartSavedCareer(() => TWK.Bux = 2500);
		Trophies("FinishSeason", "BuxCount", "RinseF5");
		TrophyCabinet.Award("RinseF5");
		TrophyCabinet.Inspect("RinseF5");
		TrophyCabinet.Award("FinishSeason");
		CONT.TierF5.winningBodyShell = 2;
		GameObject g = Object.FindObjectOfType<TrophyRoomDisplay>(true).gameObject;
		TrophyRoomDisplay room = g.GetComponent<TrophyRoomDisplay>();
		g.SetActive(true);
		Assert.Same(room.newAwardMaterial, Renderer(g, "FinishSeason").sharedMaterial);
		Assert.Same(room.lockedMaterial, Renderer(g, "BuxCount").sharedMaterial);
		Assert.Same(room.inspectedMaterial, Renderer(g, "RinseF5").sharedMaterial);
		Assert.Equal(0.25f, room.shelves[0].locations[1].progress);
		Assert.True(g.transform.Find("Car5").gameObject.activeSelf);
		Assert.False(g.transform.Find("Car1").gameObject.activeSelf);
		Assert.Equal(2, ((SlotCarAppearance)ContextBox.Get("WinningCar5").unboxed).bodyShell);

		// Zooming in goes to the last trophy won, which is then seen.
		room.ToggleZoom();
		Assert.Equal(1, TWK.TrophyRoomZoom);
		Assert.Equal("[TROPHY_FinishSeason]".Loc(), room.title.text);
		Assert.True(TrophyCabinet.Inspected("FinishSeason"));
		Assert.False(room.progressBar.activeSelf);
		StandInEngine.Steps(120);
		Assert.True((room.trophyCam.transform.position - g.transform.Find("FinishSeason/Cam").position).magnitude < 0.1f);
		// Left of the first wraps round to the last; the one left is now marked as seen.
		room.NavLeftRight(-1);
		Assert.Equal("[TROPHY_RinseF5]".Loc(), room.title.text);
		Assert.Same(room.inspectedMaterial, Renderer(g, "FinishSeason").sharedMaterial);
		room.NavLeftRight(-1);
		Assert.True(room.progressBar.activeSelf);
		Assert.Equal(0.25f, room.progressBar.transform.Find("Fill").GetComponent<Image>().fillAmount);
		Assert.Equal(25, TWK.AchievementPercentage);
		room.NavUpDown(1);
		Assert.Equal(1, TWK.HOFShelf);
	}

	static MeshRenderer Renderer(GameObject room, string id)
	{
		return room.transform.Find(id).GetComponent<MeshRenderer>();
	}

	[Fact]
	public void TheHeaderCounterClimbsToTheTrophiesWonAndASetCompleteIsAwarded()
	{
		StartSavedCareer();
		Trophies("RinseF5");
		GameObject counter = Header().transform.Find("Header_Trophies").gameObject;
		CONT.TierF5.trophiesComplete = 30;
		CONT.TierF5.trophiesTotal = 40;
		TWK.UpdateTrophy = 1;
		StandInEngine.Step();
		Assert.Equal(3, TWK.TrophyDisplay);
		StandInEngine.Steps(80);
		Assert.Equal(30, TWK.TrophyDisplay);
		Assert.False(counter.GetComponent<Animator>().GetBool("Enlarge"));
		Assert.False(TrophyCabinet.Awarded("RinseF5"));
		CONT.TierF5.trophiesComplete = 40;
		StandInEngine.Steps(20);
		Assert.Equal(40, TWK.TrophyDisplay);
		Assert.True(TrophyCabinet.Awarded("RinseF5"));
		// Fewer trophies than shown (a career loaded anew) count down, enlarged.
		CONT.TierF5.trophiesComplete = 10;
		StandInEngine.Step();
		Assert.True(counter.GetComponent<Animator>().GetBool("Enlarge"));
		Assert.Equal(37, TWK.TrophyDisplay);
	}

	[Fact]
	public void TheNextScreensHeaderShowsTheBalanceAndTheTrophiesAsTheyStand()
	{
		StartSavedCareer(() => TWK.Bux = 1000);
		CONT.TierF5.trophiesComplete = 30;
		TWK.UpdateTrophy = 1;
		GameObject header = Header();
		StandInEngine.Steps(80);
		// A race's trophies are on their way (its finance screen lowers the flag) as the next header comes up.
		TWK.UpdateTrophy = 0;
		Object.Destroy(header);
		StandInEngine.Step();
		Header();
		StandInEngine.Steps(80);
		Assert.Equal(1000, TWK.BuxDisplay);
		Assert.Equal(30, TWK.TrophyDisplay);
	}

	/// <summary>
	/// The menu screens' header with its bux and trophy counters, as the scene holds it.
	/// </summary>
	static GameObject Header()
	{
		GameObject header = new GameObject("Header");
		header.SetActive(false);
		GameObject bux = Child(header, "Header_Bux");
		bux.AddComponent<BuxUpdater>().animator = bux.AddComponent<Animator>();
		GameObject trophies = Child(header, "Header_Trophies");
		trophies.AddComponent<TrophyUpdater>().animator = trophies.AddComponent<Animator>();
		header.SetActive(true);
		return header;
	}

	[Fact]
	public void ASeasonWonEndsOnThePodiumWithTheWinnersCarThenPromotion()
	{
		SeasonOver();
		FlowPump.Message("MenuPop");
		Assert.IsType<F_SeasonEndPodium>(Current);
		Screen_ChampionshipPodium podium = Object.FindObjectOfType<Screen_ChampionshipPodium>();
		Assert.Same(TWK.PlayerTeamData.driver, ContextBox.Get("Champ1").unboxed);
		Assert.Same(TWK.RaceData.teamsInRace[2].driver, ContextBox.Get("Champ2").unboxed);
		Assert.Equal(new[] { 1f, 0f }, new[] { TWK.PlayerTeamData.driver.happiness, TWK.RaceData.teamsInRace[2].driver.happiness });
		Assert.Equal(4, podium.introAnim.GetInteger("MP_NumberOfPodiums"));
		Assert.Equal("1", TWK.WinnerTrophy);
		Vehicle car = PostRaceScene.PlayerCar;
		Assert.Equal(podium.carLocator.position, car.transform.position);
		Assert.True(car.rigid.isKinematic);
		Assert.False(car.control.enabled);
		Assert.False(car.control.helmet.activeSelf);
		Assert.All(car.wheels, w => Assert.Equal(float.MaxValue, w.wheel.brakeTorque));

		CONT.Tier.installedBodyShell = 1;
		FlowPump.Message("PodiumContinue");
		Assert.True(TrophyCabinet.Awarded("FinishSeason"));
		Assert.Equal(1, CONT.TierF5.winningBodyShell);
		Assert.Equal(100, TWK.PlayerTeamData.championshipPoints);
		Assert.IsType<F_ExitThroughGiftShop_Segue>(Current);
		StandInEngine.Steps(80);
		Assert.IsType<F_ShowPromotion>(Current);
		Assert.Equal("Screen_Promotion", Top().name);
		Assert.Equal(4, Top().GetComponent<Animator>().GetInteger("PromotionTier"));
		Assert.Equal(3, ((SlotCarAppearance)ContextBox.Get("NewCar").unboxed).bodyShell);
		Assert.Equal(1, ((SlotCarAppearance)ContextBox.Get("OldCar").unboxed).bodyShell);
	}

	[Fact]
	public void ASeasonLostIsReplayedWithTheRivalsHeldBack()
	{
		SeasonOver(beaten: true);
		FlowPump.Message("MenuPop");
		Assert.Same(TWK.RaceData.teamsInRace[2].driver, ContextBox.Get("Champ1").unboxed);
		Assert.NotEqual(Object.FindObjectOfType<Screen_ChampionshipPodium>().carLocator.position, PostRaceScene.PlayerCar.transform.position);
		FlowPump.Message("PodiumContinue");
		Assert.Equal("NO WIN", TWK.SeasonOutcome);
		Assert.Equal(0.4f, CONT.TierF5.rivalProgress, 3);
		Assert.Equal(0, TWK.PlayerTeamData.championshipPoints);
		Assert.Equal(-1, CONT.TierF5.winningBodyShell);
		StandInEngine.Steps(80);
		Assert.IsType<F_ExitThroughGiftShop>(Current);
	}

	[Fact]
	public void PromotionMovesToTheNextLeagueWithItsNewCarThenCallsAndTheHubRevealsIt()
	{
		SeasonOver();
		FlowPump.Message("MenuPop");
		FlowPump.Message("PodiumContinue");
		StandInEngine.Steps(80);
		FlowPump.Message("SeasonPromote");
		Assert.IsType<F_CongratulatoryPhonecall>(Current);
		Assert.Equal("Congratulations on a great season!", Top().transform.Find("Text_Body").GetComponent<TMP_Text>().text);
		Assert.Equal("F4", TWK.League);
		Assert.Same(CONT.TierF4, CONT.Tier);
		Assert.Equal(4, TWK.MaxLeagueUnlocked);
		Assert.True(TrophyCabinet.Awarded("F4"));
		Assert.Equal(0, GameObject.Find("RaceDataF5").GetComponent<RaceData>().teamsInRace[9].championshipPoints);
		Assert.Equal(2, CONT.TierF5.displayedSeason);
		Assert.Equal(3, CONT.Tier.installedBodyShell);
		Assert.True(UpgradeTree.inst.cosmeticShells[3].owned);
		Assert.Equal(new[] { 19, 20 }, new[] { CONT.Tier.carColA, CONT.Tier.carColB });
		PlayerFile.Load();
		Assert.Contains("|League|S|F4|", PlayerFile.GetString("Career1Tweaks"));

		TWK.CallOutcome = 1;
		StandInEngine.Step();
		Assert.IsType<F_RaceEventsScreen>(Current);
		Assert.Equal("Screen_Race_Events", Top().name);
		Assert.Equal(1, TWK.BlockInput);
		GameObject reveal = GameObject.Find("Buttons_Tier_Select_DUMMIES").transform.Find("Parent/Button_RaceTier 4").gameObject;
		Assert.True(reveal.activeInHierarchy);
		StandInEngine.Steps(130);
		Assert.True(reveal.GetComponent<Animator>().GetCurrentAnimatorStateInfo(1).IsName("Unlocked"));
		Assert.False(reveal.activeInHierarchy);
		Assert.Equal(0, TWK.BlockInput);
		// The new season's card waits to be closed.
		Assert.Equal(1, TWK.NewSeasonCard);
		Assert.Equal(3, ((SlotCarAppearance)ContextBox.Get("EraPrev1").unboxed).bodyShell);
		TWK.NewSeasonCard = 0;
		StandInEngine.Step();
		Assert.Equal(1, TWK.FirstTimeTierUnlocked);
	}

	[Fact]
	public void WinningTheTopLeagueShowsTheVictoryCreditsOnce()
	{
		StartSavedCareer();
		MenuScreens.LeaguePrefabData();
		F_ShowPromotion.StartLeague("F1");
		CONT.Tier.seasonProgress = 8;
		TWK.PlayerTeamData.championshipPoints = 100;
		FlowPump.inst.current = new F_ExitThroughGiftShop_Segue().Scene(2, false, false, false);
		StandInEngine.Steps(80);
		Assert.IsType<F_ShowVictoryCredits>(Current);
		Assert.Equal("Screen_All_Tiers_Won", Top().name);
		FlowPump.Message("Continue");
		Assert.IsType<F_ExitThroughGiftShop>(Current);
		Assert.Equal(new[] { "Screen_PreRace_Upgrades" }, MenuStack.inst.stack.Select(s => s.name));

		TWK.ShownVictoryCredits = 1;
		FlowPump.inst.current = new F_ExitThroughGiftShop_Segue().Scene(2, false, false, false);
		StandInEngine.Steps(80);
		Assert.IsType<F_ExitThroughGiftShop>(Current);
	}
}
