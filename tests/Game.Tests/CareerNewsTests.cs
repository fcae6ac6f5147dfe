using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static CareerNewsScene;

// Job: the post-race interview. F_DoInterview finds the angriest rival and runs the interview
// waterfall: the question and answers show, only an answer given while the question is open
// counts, and the message that ends the interview ("InterviewOver") moves the career on.
public class InterviewTests : GameFixture
{
	[Fact]
	public void TheAngriestRivalIsInterviewedAboutAndTheAnswerEndsIt()
	{
		StartGame();
		Career();
		Interview interview = RaceScene(Drop<AngryRivalDroplet>("AngryRival"), 3);
		TeamData rival = TWK.RaceData.teamsInRace[4];
		rival.driver.inRaceRelationshipDelta = -5f;
		StandInEngine.Step();
		interview.AnswerDilemma(1);

		FlowPump.inst.current = new F_DoInterview();
		StandInEngine.Steps(3);
		Assert.Same(rival, TWK.AngriestRival);
		Assert.Equal(3, TWK.LastPlayerResult);
		Assert.Equal("Driver Dispute", interview.interviewTitle.text);
		Assert.Equal("Driver Number44 is angry that you beat them.", interview.interviewText.text);
		Assert.Equal("They can say what they like.", interview.opt2Text.GetComponentInChildren<TMP_Text>().text);
		Assert.True(interview.cameraObject.activeSelf);
		Assert.False(RacingContextManager.inst.SinglePlayer.mainCamera.enabled);
		Assert.Equal(1, TWK.ShowInterviewOppLogo);
		Assert.Equal(-1, TWK.InterviewAnswer);

		interview.opt2Text.GetComponent<Button>().onClick.Invoke();
		StandInEngine.Step();
		Assert.False(interview.opt1Text.GetComponent<Button>().interactable);
		Assert.Equal(1, TWK.BlockInput);
		Assert.IsType<F_DoInterview>(Current);
		Wait(1.1f);
		Assert.Equal("PLACATED_RIVAL", TWK.InterviewFallout);
		Assert.Equal(rival.driverId, TWK.InterviewFalloutRival1);
		Assert.IsType<F_ExitThroughGiftShop_Segue>(Current);
	}
}

// Job: after a race the droplets run in their chain's order, a droplet that fires cooling down
// so that the next race falls through to the next; each kind shows its news, question, dilemma
// or call, and the player's choice changes the career.
public class CareerDropletTests : GameFixture
{
	Interview interview;

	void AfterRace(int place)
	{
		TWK.CareerRaces++;
		Results(place);
		TWK.NewsTitleString = TWK.NewsString = "";
		interview.StartCoroutine(interview.CheckInterviewWaterfall());
		StandInEngine.Step();
	}

	void Answer(int option)
	{
		(option == 1 ? interview.opt1Text : interview.opt2Text).GetComponent<Button>().onClick.Invoke();
		Wait(1.1f);
	}

	string Text(GameObject g) { return g.GetComponentInChildren<TMP_Text>().text; }

	void PreRace(PreRaceWaterfall pre)
	{
		TWK.CareerRaces++;
		pre.StartCoroutine(pre.CheckWaterfall());
		StandInEngine.Step();
	}

	[Fact]
	public void NewsAndSponsorsReactToTheResult()
	{
		StartGame();
		Career();
		interview = RaceScene(Drop<SponsorReactionNewsDroplet>("SponsorNews", null,
			Drop<PressReactionDroplet>("PressNews", null, Drop<OtherTierNewsDroplet>("OtherTierNews"))), 2);
		string[] news = new string[4];
		int[] places = { 2, 9, 5, 5 };
		for (int race = 0; race < 4; race++)
		{
			AfterRace(places[race]);
			news[race] = TWK.NewsTitleString + " " + TWK.NewsString.Get();
		}
		Assert.Equal("[SPONSOR_PLEASED_TITLE] Your sponsors are delighted with your 2nd place finish.", news[0]);
		Assert.Matches(@"^\[(NEWS_BAD_RESULT|PRESS_POOR_RESULT)_TITLE\] .*9th", news[1]);
		Assert.Matches(@"^\[OTHER_TIER_NEWS_TITLE\] Driver Number\d+ and Driver Number\d+ are", news[2]);
		Assert.NotEqual("F5", TWK.OtherLeague);
		// Everything has fired and cools down for five races: no news.
		Assert.Equal(" ", news[3]);
	}

	[Fact]
	public void InterviewAnswersCostMoneyAndBlameOrCreditStaff()
	{
		StartGame();
		Career();
		TWK.LowRaceDamage = 1;
		TWK.HighRaceDamage = 5;
		ActivePassiveBranchDroplet branch = Drop<ActivePassiveBranchDroplet>("ActiveOrPassive",
			Drop<CharityDroplet>("Charity", null, Drop<PoorResultDroplet>("PoorResult", null, Drop<RaceDamageDroplet>("RaceDamage"))));
		branch.validRaceTypes.Add("NormalRace");
		branch.rollRange = 1;
		interview = RaceScene(branch, 8);

		AfterRace(8);
		Assert.Equal("Charity Appeal", interview.interviewTitle.text);
		Assert.Equal("Donate 600 Bux", Text(interview.opt1Text));
		Answer(1);
		Assert.Equal(400, TWK.Bux);
		Assert.Equal("CHARITABLE", TWK.InterviewFallout);

		// Too poor for charity now, and it cools down anyway: the poor result is blamed on staff.
		AfterRace(8);
		Assert.Equal("A Poor Result", interview.interviewTitle.text);
		Answer(2);
		Assert.Matches(@"^\[PICK_(ENGINEER|PITCREW|COMMERCIAL)\]BAD$", TWK.InterviewFallout);
		// The one blamed is the one on the second button: "{0} The engineer" and so on.
		Assert.EndsWith(TWK.InterviewFallout.Replace("BAD", "").Get().Substring(3), Text(interview.opt2Text));

		AfterRace(2);
		Assert.Equal("A Clean Race", interview.interviewTitle.text);
		Answer(1);
		Assert.Matches(@"^\[PICK_(ME|ENGINEER|PITCREW)\]GOOD$", TWK.InterviewFallout);

		// No interview after a race type the branch does not take.
		CONT.WorldEvent.raceType = "TimeTrial";
		AfterRace(1);
		Assert.Equal("", TWK.InterviewFallout);
		Assert.Equal("A Clean Race", interview.interviewTitle.text);
	}

	[Fact]
	public void RivalInterviewsNameTheRivalsTheAnswerIsAbout()
	{
		StartGame();
		Career();
		interview = RaceScene(Drop<PickRivalDroplet>("PickRival", null, Drop<TussleDroplet>("Tussle")), 2);
		// Interviews only follow the race types they are set up for.
		CONT.WorldEvent.raceType = "TimeTrial";
		AfterRace(2);
		Assert.Equal("", interview.interviewTitle.text);

		CONT.WorldEvent.raceType = "NormalRace";
		AfterRace(2);
		Assert.Equal("Who's Better?", interview.interviewTitle.text);
		Assert.Equal(1, TWK.ShowInterviewOpp2Logo);
		string named = Text(interview.opt1Text);
		Answer(1);
		Assert.Equal("RIVAL BETTER", TWK.InterviewFallout);
		Assert.Equal(named, TWK.RaceData.teamsInRace.First(t => t.driverId == TWK.InterviewFalloutRival1).driver["FullName"]);
		Assert.NotEqual(TWK.InterviewFalloutRival1, TWK.InterviewFalloutRival2);

		// The next race: a wheel-to-wheel fight with the team that jockeyed most, which the player won.
		TWK.CareerRaces++;
		Results(2);
		TeamData rival = TWK.RaceData.teamsInRace[6];
		rival.raceRecord.jockeyCount = 7;
		interview.StartCoroutine(interview.CheckInterviewWaterfall());
		StandInEngine.Step();
		Assert.Equal("You came out on top in a tussle with Driver Number46.", interview.interviewText.text);
		Answer(2);
		Assert.Equal("TUSSLE WON NASTY", TWK.InterviewFallout);
		Assert.Equal(rival.driverId, TWK.InterviewFalloutRival1);
	}

	[Fact]
	public void ADilemmaFavoursTheChosenStaffOverTheOther()
	{
		StartGame();
		Career();
		TWK.DilemmaUp = 1f;
		TWK.DilemmaDown = -1f;
		DilemmaDroplet dilemma = Drop<DilemmaDroplet>("Dilemma");
		MenuScene(dilemma);
		dilemma.dilemmaScreen = Screen("Screen_Dilemma");
		StaffCharacter[] staff = { CastList.inst.hiredEngineer, CastList.inst.hiredCommercial, CastList.inst.hiredPitCrew };
		float[] before = staff.Select(s => s.happiness).ToArray();

		FlowPump.inst.current = new F_PreRaceWaterfall(null);
		StandInEngine.Step();
		Assert.Equal("Screen_Dilemma", Top);
		Assert.Matches(@"^The (car|sponsors|pit crew) (needs|want)", dilemma.dilemmaScreen.GetChildTextObject("DilemmaOpt1").text);
		StaffCharacter favoured = (StaffCharacter)ContextBox.Get("Dilemma1").unboxed;
		StaffCharacter punished = (StaffCharacter)ContextBox.Get("Dilemma2").unboxed;
		dilemma.ChooseOutcome(1);
		dilemma.ChooseOutcome(2);
		Wait(2.1f);
		Assert.Equal(before[System.Array.IndexOf(staff, favoured)] + 1f, favoured.happiness);
		Assert.Equal(before[System.Array.IndexOf(staff, punished)] - 1f, punished.happiness);
		Assert.IsType<F_BeginRaceSegue>(Current);
	}

	[Fact]
	public void ADilemmaNeedsTwoStaff()
	{
		StartGame();
		Career();
		DilemmaDroplet dilemma = Drop<DilemmaDroplet>("Dilemma");
		PreRaceWaterfall pre = MenuScene(dilemma);
		dilemma.dilemmaScreen = Screen("Screen_Dilemma");
		CastList.inst.StaffQuit(CastList.inst.hiredEngineer);
		CastList.inst.StaffQuit(CastList.inst.hiredPitCrew);
		PreRace(pre);
		Assert.Equal("Screen_Race_Events", Top);
	}

	[Fact]
	public void PhoneCallsBringTheSeasonResultAndPrompts()
	{
		StartGame();
		Career();
		UpgradeNode chassis = new GameObject("Chassis").AddComponent<UpgradeNode>();
		chassis.notches.Add(new UpgradeNotch());
		UpgradeTree.inst.componentUpgradeTrees.Add(chassis);
		UpgradePromptDroplet upgrade = Drop<UpgradePromptDroplet>("UpgradePrompt");
		OnboardingDroplet onboarding = Drop<OnboardingDroplet>("Onboarding", upgrade, upgrade);
		SeasonOutcomeDroplet season = Drop<SeasonOutcomeDroplet>("SeasonOutcome", onboarding, onboarding);
		PreRaceWaterfall pre = MenuScene(season);
		season.callScreen = Screen("Dialog_PhoneCall");
		float engineerBefore = CastList.inst.hiredEngineer.happiness;
		TWK.SeasonOutcome = "REPEAT WIN";

		PreRace(pre);
		Assert.Equal("Dialog_PhoneCall", Top);
		Assert.Equal("Another great season, well done!", season.callScreen.GetChildTextObject("Text_Body").text);
		Call(1);
		Assert.Equal(engineerBefore + 2f, CastList.inst.hiredEngineer.happiness);
		Assert.Same(CastList.inst.hiredCommercial, ContextBox.Get("Caller").unboxed);
		Assert.StartsWith("Sponsors pay us", season.callScreen.GetChildTextObject("Text_Body").text);
		Call(1);
		Assert.Same(CastList.inst.hiredEngineer, ContextBox.Get("Caller").unboxed);
		Assert.StartsWith("There's an upgrade ready", season.callScreen.GetChildTextObject("Text_Body").text);
		Call(1);
		Assert.Equal(1, TWK.PromptVisitUpgrades);
		Assert.Equal("Screen_Race_Events", Top);

		// The next race: no season news, the onboarding is saved as done and the prompt cools down.
		PreRace(pre);
		Assert.Equal("Screen_Race_Events", Top);
	}

	[Fact]
	public void StaffLeaveAreReplacedAndAskForMoney()
	{
		StartGame();
		Career();
		TWK.EngineerQuitChance = 100;
		TWK.RepairAcceptBoost = 1f;
		TWK.StaffRequestRejectBoost = -1f;
		CONT.Tier.mechFailSeq = "NYNNNNNN";
		Perks.Perk perk = new GameObject("GridPosSponsorPerk").AddComponent<Perks.GridPosSponsorPerk>();
		perk.staffType = CastList.CharType.Commercial;
		CONT.Tier.activePerks[0] = perk;
		StaffLeavingDroplet leaving = Drop<StaffLeavingDroplet>("StaffLeaving");
		NewStaffDroplet hiring = Drop<NewStaffDroplet>("NewStaff");
		RepairRequestDroplet repair = Drop<RepairRequestDroplet>("RepairRequest");
		StaffRequestDroplet request = Drop<StaffRequestDroplet>("StaffRequest");
		leaving.passStreams.Add(hiring);
		leaving.failStreams.Add(repair);
		repair.failStreams.Add(request);
		PreRaceWaterfall pre = MenuScene(leaving);
		leaving.callScreen = hiring.callScreen = repair.requestScreen = request.requestScreen = Screen("Dialog_PhoneCall");
		StaffCharacter leaver = CastList.inst.hiredEngineer;
		leaver.happiness = -4f;
		leaver.quitRisk = true;

		PreRace(pre);
		Assert.Equal("I'm not happy here, boss. I'm leaving the team.", repair.requestScreen.GetChildTextObject("Text_Body").text);
		Call(1);
		Assert.Equal(0, CastList.inst.hiredEngineer.id);
		Assert.Equal("[STAFF_LEAVE_FALLOUT]", TWK.PhoneCallFallout);
		Assert.Equal("Thanks for hiring me! I won't let you down.", repair.requestScreen.GetChildTextObject("Text_Body").text);
		Call(1);
		Assert.NotEqual(0, CastList.inst.hiredEngineer.id);
		Assert.NotSame(leaver, CastList.inst.hiredEngineer);

		// The next race of the season the new engineer asks to fix a part that may fail; paying fixes it.
		CONT.Tier.seasonProgress = 1;
		PreRace(pre);
		Assert.Matches(@"ha(s|ve) a \d+% chance", repair.requestScreen.GetChildTextObject("Text_Body").text);
		int cost = int.Parse(TWK.PhoneOpt1.Split(' ')[1]);
		float engineerBefore = CastList.inst.hiredEngineer.happiness;
		Call(1);
		Assert.Equal(1000 - cost, TWK.Bux);
		Assert.Equal("", TWK.ComponentToFail);
		Assert.Equal(engineerBefore + 1f, CastList.inst.hiredEngineer.happiness);

		// Then the commercial manager asks for money for a perk; refusing sets off its fallout.
		float commercialBefore = CastList.inst.hiredCommercial.happiness;
		CONT.Tier.seasonProgress = 2;
		TWK.Bux = 2000;
		PreRace(pre);
		Assert.Equal("Dialog_PhoneCall", Top);
		Call(2);
		Assert.Equal(2000, TWK.Bux);
		Assert.Equal("GridPosSponsorPerk", TWK.RequestFalloutPerk);
		Assert.Equal(commercialBefore - 1f, CastList.inst.hiredCommercial.happiness);
	}

	[Fact]
	public void ASabotagePrankDoneInAnEarlierSeasonIsNotPlayedAgain()
	{
		StartGame();
		Career();
		StringWriter log = CaptureLog();
		TWK.DoneSabotagePrank = 1;
		CONT.Tier.mechFailSeq = "RNNNNNNN";
		RepairRequestDroplet repair = Drop<RepairRequestDroplet>("RepairRequest");
		MenuScene(repair);
		repair.requestScreen = Screen("Dialog_PhoneCall");

		FlowPump.inst.current = new F_PreRaceWaterfall(null);
		StandInEngine.Step();
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.Equal("Screen_Race_Events", Top);
		Assert.IsType<F_BeginRaceSegue>(Current);
	}

	[Fact]
	public void TheLeadNewsTellsATitleClinchedAndInTheNextSeasonALeadLost()
	{
		StartGame();
		Career();
		// The league's curves for the rivals' pace after each race (flat).
		CONT.Tier.rivalProgressionCurve = CONT.Tier.seasonProgressionModifier = new AnimationCurve();
		CONT.Tier.seasonProgress = 7;
		TWK.PlayerTeamData.championshipPoints = 100;
		interview = RaceScene(Drop<GainLoseLeadDroplet>("LeadNews"), 1);
		int[] places = { 1, 1, 1, 1, 9 };
		string[] news = new string[places.Length];
		for (int race = 0; race < places.Length; race++)
		{
			// The season's podium resets the standings after its last race.
			if (race == 1) TWK.RaceData.ResetSeason();
			interview.interviewText.text = "";
			TWK.CareerRaces++;
			Results(places[race]);
			CONT.WorldEvent.RaceCompleted();
			interview.StartCoroutine(interview.CheckInterviewWaterfall());
			StandInEngine.Step();
			news[race] = interview.interviewText.text;
			if (news[race] != "") Answer(1);
		}
		Assert.Equal(new[] { "Your lead is too big to catch: the title is all but won.", "", "", "",
			"You have lost the lead of the championship." }, news);
	}

	[Fact]
	public void AShadyDealPaysOffAndGetsTheDriverAskedAboutMatchFixing()
	{
		StartGame();
		Career();
		Perks.Perk connections = new GameObject("ShadyConnections").AddComponent<Perks.ShadyConnectionsPerk>();
		connections.value = 100;
		connections.Apply();
		ShadyCharacterDroplet offer = Drop<ShadyCharacterDroplet>("ShadyCharacter");
		PreRaceWaterfall pre = MenuScene(offer);
		offer.callScreen = Screen("Dialog_PhoneCall");

		PreRace(pre);
		Assert.Same(CastList.inst.shady, ContextBox.Get("Caller").unboxed);
		string body = offer.callScreen.GetChildTextObject("Text_Body").text;
		Call(1);
		if (TWK.ShadyOutcome == "NOBBLE")
		{
			Assert.StartsWith("For a fee", body);
			Assert.Equal(400, TWK.Bux);
			return;
		}
		Assert.Equal("FIXPODIUM", TWK.ShadyOutcome);
		Assert.StartsWith("Keep Driver Number40 off the podium", body);

		// The race went as agreed: the shady character pays, and the press asks questions.
		TWK.ShadyOutcome = "FIXPODIUM_SUCCESS";
		MatchFixingDroplet press = Drop<MatchFixingDroplet>("MatchFixing");
		press.percentage = 100;
		ShadyResultDroplet result = Drop<ShadyResultDroplet>("ShadyResult", press);
		result.callScreen = offer.callScreen;
		interview = RaceScene(result, 2);
		AfterRace(2);
		Assert.Equal("Pleasure doing business with you. Here's your money.", offer.callScreen.GetChildTextObject("Text_Body").text);
		Call(1);
		Assert.Equal(2200, TWK.Bux);
		Assert.Equal("Match Fixing?", interview.interviewTitle.text);
		Answer(2);
		Assert.Equal("CAUGHT_MATCHFIXING", TWK.InterviewFallout);
	}
}

// Job: pit wall news and tweets. Before the race the pit wall waterfall tells the fallout of a
// call, in the alternative its script picks (and the script's effect on the career), until the
// player dismisses it; tweets rise one at a time.
public class PitWallNewsTests : GameFixture
{
	[Fact]
	public void TheFalloutOfACallIsToldOnThePitWall()
	{
		StartGame();
		Career();
		PitWallNews panel = PitWall(Drop<FalloutDroplet>("Fallout"));
		StaffCharacter leaver = CastList.inst.hiredEngineer;
		leaver.happiness = -2f;
		TWK.PhoneCallFallout = "[STAFF_LEAVE_FALLOUT]";
		TWK.PhoneFalloutCaller = leaver.fullNameHidden;
		panel.StartCoroutine(panel.pitWallNewsWaterfall.Check());
		StandInEngine.Steps(2);
		Assert.Equal("Engineer Number1 has stormed out of the team, and is still fuming.", panel.newsText.text);
		Assert.Equal(-3f, leaver.happiness);
		Assert.Equal("PitWallNews", TWK.CameraState);

		panel.DismissNews();
		StandInEngine.Steps(5);
		Assert.Null(ContextBox.Get("NewsOpp1").unboxed);
		Assert.Equal("", TWK.PhoneCallFallout);

		// A calmer leaver gets the plain text; a fallout with no text is dropped unseen.
		leaver.happiness = 0f;
		Assert.All(Enumerable.Range(0, 8), i => Assert.Equal(0, StringScript.Prep("[STAFF_LEAVE_FALLOUT]")));
		TWK.PhoneCallFallout = "[NO_SUCH_FALLOUT]";
		panel.StartCoroutine(panel.pitWallNewsWaterfall.Check());
		StandInEngine.Step();
		Assert.Equal("", TWK.PhoneCallFallout);
		Assert.StartsWith("Engineer Number1 has stormed", panel.newsText.text);
	}

	[Fact]
	public void TweetsRiseOneAtATime()
	{
		StartGame();
		Career();
		Feedback feedback = Feedback(new GameObject("Feedback"));
		// The faces that the cast's prefab gives them.
		CastList.inst.hiredEngineer.appearanceCode = CastList.inst.hiredPitCrew.appearanceCode = "M,Skin,1";
		feedback.QueueTweet(CastList.inst.hiredEngineer, "[NEWS_GOOD_RESULT]{1st}", "Happy");
		feedback.QueueTweet(CastList.inst.hiredPitCrew, "[WELCOME_STAFF]", "Happy");
		StandInEngine.Step();
		Transform shown = feedback.tweetHook.GetChild(0);
		Assert.NotNull(shown.GetComponent<Tweet>());
		Assert.Equal("A great drive to finish 1st!", shown.gameObject.GetChildTextObject("Message").text);
		Assert.Equal("Engineer Number1", shown.gameObject.GetChildTextObject("Name").text);
		Assert.Equal(1, feedback.tweetHook.childCount);
		Wait(4.1f);
		Assert.Equal(1, feedback.tweetHook.childCount);
		Assert.Equal("Welcome aboard!", feedback.tweetHook.GetChild(0).gameObject.GetChildTextObject("Message").text);
		Wait(4.1f);
		Assert.False(feedback.TweetsPending());
	}
}

// Job: perks. The perk screen's relay activates the pressed perk's display: an owned perk goes
// into the chosen slot (a sponsor perk puts its logo on the car) and shows as active, pressing it
// again takes it out, and a locked perk stays out.
public class PerkActivationTests : GameFixture
{
	[Fact]
	public void TheRelaySlotsAnOwnedPerkAndTheDisplayShowsIt()
	{
		StartGame();
		Career();
		Perks.SponsorPerk sponsor = new GameObject("SponsorPerk").AddComponent<Perks.SponsorPerk>();
		sponsor.owned = true;
		sponsor.sponsorIndex = 3;
		sponsor.staffType = CastList.CharType.Commercial;
		Perks.Perk locked = new GameObject("NotorietyPerk").AddComponent<Perks.NotorietyPerk>();
		locked.staffType = CastList.CharType.Engineer;
		Perks.PerkActivationRelay relay = PerkList(sponsor, locked);
		Animator shown = relay.transform.GetChild(0).GetComponent<Animator>();
		Assert.Equal((int)Perks.PerkDisplay.State.Owned, shown.GetInteger("State"));
		CONT.Tier.sponsorA = -1;
		TWK.SelectedPerkSlot = 2;

		relay.ActivatePerk(0);
		StandInEngine.Step();
		Assert.Same(sponsor, CONT.Tier.activePerks[2]);
		Assert.Equal(-1, TWK.SelectedPerkSlot);
		Assert.Equal(3, CONT.Tier.sponsorA);
		Assert.Equal(1, TWK.PromptVisitSponsors);
		Assert.Equal((int)Perks.PerkDisplay.State.Active, shown.GetInteger("State"));

		TWK.SelectedPerkSlot = 3;
		relay.ActivatePerk(1);
		relay.ActivatePerk(0);
		StandInEngine.Step();
		Assert.DoesNotContain(sponsor, CONT.Tier.activePerks);
		Assert.DoesNotContain(locked, CONT.Tier.activePerks);
		Assert.Equal("Enable", relay.transform.GetChild(0).gameObject.GetChildTextObject("ApplyText").text);
		Assert.Equal((int)Perks.PerkDisplay.State.Owned, shown.GetInteger("State"));
	}
}
