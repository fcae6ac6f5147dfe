/*
 * Runs the flow states that follow a race, inside the race scene and on the way out of it. The
 * results screen leads, by race type, to a season leaderboard, a podium sequence or straight to
 * finance, and the podium in turn hands on to finance. F_FinanceInRaceScene resets the shared TWK
 * reward fields and works out rewards; its StepByStep coroutine then pays them out with animation
 * and posts a "MoveOn" message that swaps in the wait state. The wait state routes to the perk
 * offer, a season-end podium or the interview. Each handler returns the flow to run next, or
 * itself to stay.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using Rewired;



class F_NotImplemented : Flow
{
	public F_NotImplemented() {}
}

/// <summary>
/// Holds until Feedback reports no pending tweets, then loads build index 2 through the gift-shop
/// segue with no forced multiplayer loading screen, no continue prompt and no controls shown.
/// </summary>
public class F_PostRaceWaitForTweets : Flow
{
    public override Flow Pump()
    {
        if (Feedback.inst.TweetsPending())
            return this;
        else
            return new F_ExitThroughGiftShop_Segue().Scene (2, false, false, false);
    }
}

public class F_PostRaceSegue : F_Segue
{
	/// <summary>
	/// Scene() can only be called on an instance that already exists, so this reset, audio damping
	/// and switch to the UI music track happen before the loading screen shows.
	/// </summary>
	public F_PostRaceSegue()
	{
		ReadySteady.Reset ("");
		Debug.Log ("Quitting race scene.");
		Hullabaloo.DampGame (0.1f, 0.1f);
		HBMusic.inst.Segue ("MusicUI");
	}

	protected override Flow MoveOn()
	{
		Debug.Log ("Moving on after segue");
        // The finance count-up sets timeScale to 2 while UIContinue is held, so the speed is set
        // back to normal before the next flow starts.
        Time.timeScale = 1;
        return new F_RaceEventsWaterfall (false);
	}
}


public class F_ResultsInRaceScene : Flow
{
	Screen_ResultsInRace screen;

	public F_ResultsInRaceScene()
	{
		UISettings.uiWantsMouse = true;

		// Needs an object tagged RaceResults in the scene; if none is found, raceResults is null
		// and the GetComponent call throws.
		GameObject raceResults = GameObject.FindGameObjectWithTag ("RaceResults");
        Debug.Log("Found tagged object " + raceResults);
		screen = raceResults.GetComponent<Screen_ResultsInRace> ();
        Debug.Log("Screen is " + screen);
		screen.Enter ();
        Debug.Log("Entered Screen");

        // Multiplayer races are recorded. Inside a championship, a progress equal to length minus
        // one marks its last race (for example progress 3 of length 4), and then the championship
        // is recorded too.
        if (CONT.WorldEvent.RaceType == "Multiplayer")
        {
            Debug.Log("Trying to record data...");
            TLADatabase.inst.RecordRace();
            if (CONT.Championship && CONT.Multiplayer.championshipProgress == CONT.Multiplayer.championshipLength - 1)
            {
                TLADatabase.inst.RecordChampionship();
            }
            Debug.Log("Done recording data");
        }
    }

	public override Flow Message(Packet pack)
	{
		switch (pack.name) {
		case "Continue":
			screen.Leave ();
            // A two-player multiplayer race with no AI cars gets the rival podium. Any other
            // multiplayer race breaks out and falls through to the default podium below. Unknown
            // race types skip the podium and go straight to finance.
            switch (CONT.WorldEvent.RaceType)
            {
                case "Multiplayer":
                    if (CONT.Multiplayer.playerCount == 2 && CONT.Multiplayer.aICars == 0f)
                        return new F_PodiumSequence (F_PodiumSequence.PodiumStyle.Rival);
                    break;
                case "NormalRace":
                    return new F_SeasonLeaderboardInRaceScene();
                case "Mirror":
                    return new F_PodiumSequence(F_PodiumSequence.PodiumStyle.Default);
                case "HeadToHead":
                    return new F_PodiumSequence(F_PodiumSequence.PodiumStyle.Rival);
                default:
                    return new F_FinanceInRaceScene();
            }
            return new F_PodiumSequence (F_PodiumSequence.PodiumStyle.Default);
		}
		return base.Message (pack);
	}
}

public class F_SeasonLeaderboardInRaceScene : Flow
{
    /// <summary>
    /// The tagged leaderboard object is kept so that Continue can deactivate it.
    /// </summary>
    GameObject scrn;

    public F_SeasonLeaderboardInRaceScene()
    {
        scrn = GameObject.FindGameObjectWithTag("SeasonLeaderboard");

        // The component and its canvas object are switched on separately.
        Screen_SeasonLeaderboard sl = scrn.GetComponent<Screen_SeasonLeaderboard>();
        sl.enabled = true;
        sl.canvas.gameObject.SetActive(true);
    }

    public override Flow Message(Packet pack)
    {
        switch (pack.name)
        {
            case "Continue":
                scrn.SetActive(false);
                return new F_PodiumSequence(F_PodiumSequence.PodiumStyle.Default);
        }
        return base.Message(pack);
    }
}

/// <summary>
/// Pays out the race's money and trophies step by step. The constructor resets the TWK display
/// fields and works out the reward and the trophy target; StepByStep then plays each payout in turn
/// and posts MoveOn when it is done.
/// </summary>
public class F_FinanceInRaceScene : F_CountUp
{
	Screen_Finance screen;
	/// <summary>
	/// startTrophies is the trophy count before this race. targetTrophies is the count the
	/// animation climbs to, and it only rises above the start when the goal's trophy value is
	/// higher.
	/// </summary>
	int startTrophies;
	int targetTrophies;
	GameObject[] completedTrophy;

    public static GameObject debugTrophyRef;

	/// <summary>
	/// Set once the trophy loop has counted TrophiesToPerk down to zero; it is passed to the wait
	/// state to choose the perk offer.
	/// </summary>
	bool offerLevelUp;

	public F_FinanceInRaceScene()
	{
        // Copies each finisher's position into its team's lastResult; F_DoInterview later reads
        // the player's lastResult.
        foreach (RaceOutcome.RaceRecord rr in RaceOutcome.inst.records)
        {
            rr.teamData.lastResult = rr.position;
        }

        screen = GameObject.FindGameObjectWithTag ("RaceFinance").GetComponent<Screen_Finance> ();
		int placement = TWK.PlayerTeamData.raceRecord.position;

		UISettings.uiWantsMouse = true;

        UpgradeTree.inst.RefreshTweaks();

        TWK.ComponentToFail = "";
        TWK.ComponentFailChance = 0;

        TWK.SponsorReward = 0;    
        TWK.PodiumBonus = 0;      
        TWK.PromotionBonus = 0;
        TWK.RaceRewardDisplay = 0;
        TWK.IncomeTotal = 0;

        TWK.RepairReductionDisplay = 0;
        TWK.SponsorRewardDisplay = 0;


        // Trophies still needed for the next perk, with one perk every five. For example, 7
        // complete gives 7 % 5 = 2, so 3 to go; 10 complete gives 5 rather than 0.
        TWK.TrophiesToPerk = 5 - CONT.Tier.trophiesComplete % 5;


        TWK.SponsorReward = 0;

        // Sponsor reward is the sum over active perks, skipping entries that test false.
        foreach (Perks.Perk p in CONT.Tier.activePerks)
        {
            if (p)
                TWK.SponsorReward += p.GetReward();
        }

        TWK.RacePlacementOrdinal = "" + placement + MyExtensions.Ordinal (placement);

        WEProgress we = WorldEventsLibrary.Inst.GetProgress(CONT.WorldEvent);
        Debug.Log("F_Finance reached with goal [" + TWK.RaceGoal + "] (completed " + JsonHelper.ToJSON(we.completedGoals) + ")");

        // Outside normal races, a goal already completed for this event is cleared. It then pays
        // nothing, and the screen is entered without a goal.
        if (we != null)
        {
            if (CONT.WorldEvent.raceType != "NormalRace" && we.completedGoals.Contains(TWK.RaceGoal))
            {
                Debug.Log("F_Finance clearing goal [" + TWK.RaceGoal + "], already complete");
                TWK.RaceGoal = "";
            }
        }

        screen.Enter (placement, TWK.RaceGoal.Length > 0);

		EventGoal rg = null;
		if (TWK.RaceGoal.Length > 0)
			rg = WorldEventsLibrary.GetGoalById(TWK.RaceGoal);

		// RaceReward stays 0 when there is no known goal, and a negative pending reward is clamped
		// to 0.
		TWK.RaceReward = 0;
		if (rg != null)
        {
            TWK.RaceReward = CONT.WorldEvent.GetPendingRewardsUpTo(TWK.RaceGoal);
        }

        if (TWK.RaceReward < 0)
            TWK.RaceReward = 0;

        int maxTrophies = CONT.WorldEvent.MaxTrophies();
        int currentTrophies = CONT.WorldEvent.CurrentTrophies();
		int levelUpTrophies = CONT.WorldEvent.CurrentLevelUp ();
		startTrophies = currentTrophies;
		targetTrophies = startTrophies;

		Debug.Log ("F_Finance for [" + TWK.RaceGoal + "] bux reward [" + TWK.RaceReward + "]");

		// The target is the larger of the current count and the goal's trophies. For example, 2
		// current and a goal worth 3 gives one trophy to animate.
		if (rg != null && rg.trophies > targetTrophies)
			targetTrophies = rg.trophies;

		Debug.Log ("F_Finance for [" + TWK.RaceGoal + "] trophies currentTrophies(" + currentTrophies + ") maxTrophies(" + maxTrophies + ") targetTrophies(" + targetTrophies + ")");

		GameObject root = screen.gameObject;
		string localKey = CONT.WorldEvent.EventTitle ();
		root.SetChildText ("Text_Event_Title", Locale.Get (localKey));

		if (rg != null)
			root.SetChildText ("Text_Trophy_Goal", Locale.Get(rg.desc));
		else
			root.SetChildText ("Text_Trophy_Goal", Locale.Get("[EVENT_AWARD_NONE]"));

		Debug.Log ("maxTrophies[" + maxTrophies + "]");

		root.SetChildText ("Text_Trophy_Value", "" + currentTrophies + "/" + maxTrophies);

		// Only a race that raises the trophy count bumps the win-trophy goal counter.
		if (startTrophies < targetTrophies)
			CONT.Goals.IncWinTrophies ();        

		// A race with neither goal cash nor sponsor cash counts toward racesSinceCash.
		if (TWK.RaceReward == 0 && TWK.SponsorReward == 0)
			CONT.Tier.racesSinceCash++;

		// The constructor returns before any payout happens; the coroutine runs the payouts over
		// later frames.
		StartCoroutine (StepByStep (root, maxTrophies));
	}

    /// <summary>
    /// Counts down with scaled deltaTime, so holding UIContinue, which sets timeScale to 2, halves
    /// each wait.
    /// </summary>
    System.Collections.IEnumerator WaitStep(float duration)
    {
        while (duration > 0)
        {
            duration -= Time.deltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// Doubles game speed while player 0 holds UIContinue. It loops forever on the screen's
    /// component until StepByStep calls screen.StopAllCoroutines.
    /// </summary>
    System.Collections.IEnumerator SpeedUp()
    {
        while (true)
        {
            yield return null;

            if (ReInput.players.GetPlayer(0).GetButton("UIContinue"))
            {
                Time.timeScale = 2f;
            }
            else
            {
                Time.timeScale = 1f;
            }
        }
    }

    System.Collections.IEnumerator StepByStep(GameObject root, int maxTrophies)
    {
        // Nothing plays until the first-time rewards hint flag is back at 0.
        yield return new WaitUntil(()=> { return TWK.FirstTimeHintPostRaceRewards == 0; });

        screen.StartCoroutine(SpeedUp());

		// An event that is already at full trophies shows its complete state straight away.
		if (startTrophies == maxTrophies)
        {
			screen.allTrophiesText.text = "" + maxTrophies + "/" + maxTrophies;
			screen.statusAnim.SetTrigger ("Event_Complete_Repeat");
		}

		yield return WaitStep (1.5f);

		int placement = TWK.PlayerTeamData.raceRecord.position;

		int totalReward = TWK.RaceReward;
		// Repair deduction is zeroed, so only StaffDeduction reduces the payout. A reward of 100
		// with staff 30 gives 70; staff 120 gives 0. The count-up that follows shows the full
		// RaceReward, not the applied sum.
		TWK.RepairDeduction = 0;
		int appliedReward = Mathf.Max (0, totalReward - (TWK.StaffDeduction + TWK.RepairDeduction));

		screen.LaunchBux (appliedReward);
		TWK.Bux += appliedReward;

        yield return CountUp (TWK._RaceRewardDisplay, TWK.RaceReward);

		int sponsorRewards = TWK.SponsorReward;
		if (sponsorRewards > 0)
        {
			TWK.Bux += sponsorRewards;            
			screen.LaunchSponsorBux (sponsorRewards);
			yield return CountUp (TWK._SponsorRewardDisplay, sponsorRewards);
		}

		yield return WaitStep (0.2f);

		// A personal best adds the event's award to Bux and zeroes its display field. It then
		// waits for the first-time personal-best hint before counting the award up.
		if (TWK.NewPersonalBest == 1)
        {
			screen.entranceAnim.SetLayerWeight (2, 1);
			screen.entranceAnim.SetBool ("PersonalBest", true);

			int pbBux = CONT.WorldEvent.personalBestAward;
			TWK.Bux += pbBux;
			TWK.ResultPersonalBestAward = 0;

			yield return new WaitUntil (()=> { return TWK.FirstTimeHintPersonalBest == 0; });

			screen.LaunchPBBux (pbBux);
			yield return CountUp (TWK._ResultPersonalBestAward, pbBux);

			yield return WaitStep (1);
			screen.entranceAnim.SetBool ("PersonalBest", false);
			yield return WaitStep (1);
		}

		GameObject checkMark = root.FindInChildren ("Img_Trophy_BG");

		TWK.UpdateTrophy = 0;
		// Runs one step per trophy gained, from start + 1 to target inclusive. Each step also
		// counts TrophiesToPerk down, stopping at 0.
		for (int trophy = startTrophies + 1; trophy <= targetTrophies; trophy++) {
			yield return WaitStep (0.5f);
            root.SetChildText ("Text_Trophy_Value", "" + trophy + "/" + maxTrophies);
            screen.LaunchTrophy ();                       

            if (TWK.TrophiesToPerk > 0)
                TWK.TrophiesToPerk--;
		}

        if (TWK.TrophiesToPerk == 0)
        {
			offerLevelUp = true;
        }

		// The full-event animation plays only when this race is the one that reached the maximum.
		if (startTrophies < maxTrophies && targetTrophies == maxTrophies) {
			screen.allTrophiesText.text = "" + maxTrophies + "/" + maxTrophies;
			screen.statusAnim.SetTrigger ("Event_Complete");
			yield return new WaitForSeconds (1f);
		}

		// Stops SpeedUp and any other coroutine on the screen, and restores normal speed before
		// the trophy button becomes usable.
		screen.StopAllCoroutines ();
		Time.timeScale = 1f;
        screen.trophyButton.interactable = true;
        if (offerLevelUp)
        {
            screen.perkUnlockedAnim.SetTrigger("PerkUnlocked");
        }

		// The match-fix succeeds only if the player placed exactly 10th. The podium fix succeeds
		// when the target team finished outside the top three.
		if (TWK.ShadyOutcome == "MATCHFIX") {
			if (placement == 10)
				TWK.ShadyOutcome = "MATCHFIX_SUCCESS";
			else
				TWK.ShadyOutcome = "MATCHFIX_FAILURE";
        }

		if (TWK.ShadyOutcome == "FIXPODIUM") {
			if (TWK.RaceData.teamsInRace [TWK.ShadyTarget].raceRecord.position > 3)
				TWK.ShadyOutcome = "FIXPODIUM_SUCCESS";
			else
				TWK.ShadyOutcome = "FIXPODIUM_FAILURE";
        }

		// The goal is marked complete only after its reward has been paid.
		if (TWK.RaceGoal.Length > 0)        
            CONT.WorldEvent.CompleteGoal(TWK.RaceGoal);
        

		TWK.UpdateBux = 1;
		WorldEventsLibrary.RefreshTweaks ();

        // Control passes back through the message path, and Message below answers MoveOn with the
        // wait state.
        FlowPump.Message("MoveOn");
	}

	public override Flow Message (Packet pack)
	{
        if(pack.name == "MoveOn")
            return new F_Finance_WaitInRaceScene(screen, offerLevelUp);
        return base.Message(pack);
	}
}

public class F_Finance_WaitInRaceScene : Flow
{
	Screen_Finance screen;
    bool offerLevelUp;

    public F_Finance_WaitInRaceScene(Screen_Finance screen, bool offerLevelUp)
    {
        this.screen = screen;

        // Continue becomes usable here, once the payout sequence has ended.
        screen.continueButton.interactable = true;
        this.offerLevelUp = offerLevelUp;
    }

	public override Flow Message(Packet pack)
	{
		switch (pack.name) 
        {
            case "ViewTrophyTable":
                screen.Leave();
                // Passes itself so the trophy table can come back here, and Resume then re-enters
                // the screen.
                return new F_ViewTrophyTable(this);
			case "MenuPop":
				screen.Leave ();
                // Leaving resets the perk counter to 5, whichever branch follows.
                TWK.TrophiesToPerk = 5;
                if (offerLevelUp)
                {
                    TWK.PostRaceUpgradeTab = 1;
                    // PromptVisitUpgrades is 1 when the cheapest upgrade costs less than current
                    // Bux.
                    TWK.PromptVisitUpgrades = CONT.Upgrades.CheapestUpgradeCost() < TWK.Bux ? 1 : 0;
                    return new F_OfferPerkDilemma ();
                }
                else
                {
                    CONT.Upgrades.RefreshCosts();
                    // Costs are refreshed first. The upgrade tab flag is then 1 when the cheapest
                    // upgrade costs more than Bux.
                    TWK.PostRaceUpgradeTab = CONT.Upgrades.CheapestUpgradeCost() > TWK.Bux ? 1 : 0;
                    TWK.PostRaceStaffTab = -1;

                    // A normal race that ends a season goes to the season-end podium. For example,
                    // progress 6 with length 6 gives 6 % 6 = 0. Progress 0 is excluded.
                    if (CONT.WorldEvent.RaceType == "NormalRace" && CONT.Tier.seasonProgress % CONT.Tier.seasonLength == 0 && CONT.Tier.seasonProgress > 0)
                    {                        
                        return new F_SeasonEndPodium ();                                                              
                    }
                    else    
                        return new F_DoInterview ();
                }
            }
		return base.Message(pack);
	}

    public override Flow Pump()
    {
        return base.Pump();
    }

    public override Flow Resume(Packet pack)
    {
        screen.Reenter();
        return base.Resume(pack);
    }
}
