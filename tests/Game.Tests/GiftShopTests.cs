using System.IO;
using UnityEngine;
using Xunit;

// Job: leaving a race through the gift shop. The segue resets the race bonuses, wears the car's
// reliability by three quarters of its decay (not below the minimum), saves, and back in the menu
// scene opens the upgrade screen on the post-race tab; the store opens over it and closes back to
// it, and leaving it goes to the hub. A caught match-fixer goes straight to the hub.
public class GiftShopTests : MenuFixture
{
	[Fact]
	public void TheRaceEndsInTheUpgradeScreenWithTheCarWornAndSavedThenTheHub()
	{
		StartSavedCareer();
		CONT.Tier.reliability = 90;
		CONT.Tier.reliabilityDecay = 20;
		CONT.Tier.minReliability = 80;
		CONT.Tier.bonusSpeed = 3;
		TWK.PostRaceUpgradeTab = 2;
		Time.timeScale = 0.5f;
		FlowPump.inst.current = new F_ExitThroughGiftShop_Segue().Scene(2, false, false, false);
		Assert.Equal(80, CONT.Tier.reliability);
		Assert.Equal(0, CONT.Tier.bonusSpeed);
		PlayerFile.Load();
		Assert.Equal("80", PlayerFile.GetString("Career1TierF5_Reliability"));
		StandInEngine.Steps(80);

		Assert.IsType<F_ExitThroughGiftShop>(Current);
		Assert.Equal("Screen_PreRace_Upgrades", Top().name);
		Assert.Equal(2, TWK.UpgradeTab);
		Assert.Equal(1, TWK.ShowUpgradeContinue);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Feedback.inst.overlayCam.enabled);

		FlowPump.Message("GoToMenu_Screen_Store");
		Assert.IsType<F_Store>(Current);
		Assert.Equal("Screen_Store", Top().name);
		FlowPump.Message("MenuPop");
		Assert.IsType<F_ExitThroughGiftShop>(Current);
		Assert.Equal("Screen_PreRace_Upgrades", Top().name);

		FlowPump.Message("GoToMenu_Screen_Home");
		Assert.IsType<F_RaceEventsWaterfall>(Current);
		Assert.Equal("Screen_Race_Events", Top().name);
		Assert.Single(MenuStack.inst.stack);
		// Repairing all before the next race now pays for the 20 reliability lost.
		Assert.Equal(120, TWK.RepairAllCost);
	}

	[Fact]
	public void ACaughtMatchFixerIsPunishedThenGoesToTheHub()
	{
		StartSavedCareer();
		TWK.InterviewFallout = "CAUGHT_MATCHFIXING";
		TWK.RequestFalloutPerk = "SomePerk";
		TWK.PlayerTeamData.championshipPoints = 4;
		CastList.inst.hiredEngineer.happiness = 1f;
		FlowPump.inst.current = new F_ExitThroughGiftShop_Segue().Scene(2, false, false, false);
		StandInEngine.Steps(80);
		// The fallout, not the request's: the staff sour, the points go (no more than there are), saved.
		Assert.IsType<F_CaughtRaceFixing>(Current);
		Assert.Equal("You were caught race fixing and lose 4 points.", Top().GetChildTextObject("Text_Body_HALF").text);
		Assert.Equal(-2f, CastList.inst.hiredEngineer.happiness);
		Assert.Equal("", TWK.RequestFalloutPerk);
		PlayerFile.Load();
		Assert.StartsWith("0|", PlayerFile.GetString("Career1RaceDataF5PlayerTeamA"));
		FlowPump.Message("MenuPop");
		Assert.IsType<F_RaceEventsScreen>(Current);
		Assert.Equal("Screen_Race_Events", Top().name);
	}
}

// Job: the early-access limit. Promotion out of the top league that is ready ends the career with
// a phone call from a hired member of staff; the career is clamped below it and saved, and the
// end of the call goes to the hub. The used-scenes log lists the tracks of the leagues that are
// ready and the front-end scenes.
public class EarlyAccessTests : MenuFixture
{
	[Fact]
	public void PromotionOutOfTheTopReadyLeagueEndsTheCareerWithACall()
	{
		// A career in F4 whose season card has been shown.
		StartSavedCareer(() => { TWK.League = "F4"; TWK.MaxLeagueUnlocked = 4; CONT.TierF4.displayedSeason = 1; });
		Assert.Same(CONT.TierF4, CONT.Tier);
		MenuScreens.LeaguePrefabData();
		FlowPump.inst.current = new F_ShowPromotion();
		Assert.Equal("Screen_Promotion", Top().name);
		FlowPump.Message("SeasonPromote");
		Assert.IsType<F_EarlyAccessCareerComplete>(Current);
		Assert.Equal("F4", TWK.League);
		Assert.Equal(3, TWK.MaxLeagueUnlocked);
		GameObject call = Top();
		Assert.Equal("Dialog_PhoneCall", call.name);
		Assert.Equal("You have reached the end of the Early Access career. Thanks for playing!", call.transform.Find("Text_Body").GetComponent<TMPro.TMP_Text>().text);
		Assert.IsAssignableFrom<StaffCharacter>(ContextBox.Get("Caller").unboxed);
		PlayerFile.Load();
		Assert.Contains("|MaxLeagueUnlocked|I|3|", PlayerFile.GetString("Career1Tweaks"));

		StandInEngine.Steps(5);
		Assert.IsType<F_EarlyAccessCareerComplete>(Current);
		TWK.CallOutcome = 1;
		StandInEngine.Step();
		Assert.IsType<F_RaceEventsScreen>(Current);
		Assert.Equal("Screen_Race_Events", Top().name);
	}

	[Fact]
	public void TheUsedScenesLogListsTheReadyLeaguesTracks()
	{
		StartSavedCareer();
		new DC_LogUsedTracks().Execute(new[] { "LogUsedTracks" });
		Assert.Equal(new[] { "Italy_Circuit", "NSGP_Title", "NSGP_Profile", "NSGP_UI", "" }, File.ReadAllText("USEDSCENES.txt").Split('\n'));
		EarlyAccessManager.topLeagueReady = 6;
		try
		{
			EarlyAccessManager.LogNeededScenes();
			Assert.DoesNotContain("Italy_Circuit", File.ReadAllText("USEDSCENES.txt"));
		}
		finally
		{
			EarlyAccessManager.topLeagueReady = 4;
		}
	}
}
