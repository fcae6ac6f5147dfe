/*
 * Grand prix race event. Awake sets a six-lap race with wear, fuel use and pitting.
 * GenerateListCards builds a linked normal and expanded card, then marks them locked, unlocked or
 * complete from season progress through PlayableState. RaceCompleted awards championship points
 * and advances seasonProgress, and that counter drives PlayableState next time. The five goals are
 * finishing places. Completing one place also completes every lower place, and pending rewards are
 * summed from that place down to fifth.
 */
using UnityEngine;

public class WorldEvent_GP : WorldEvent
{
	void Awake()
	{
		raceType = "NormalRace";
		tyreWear = 1;
		maxAggression = 0;
		fuelUse = 1;
		laps = 6;
		pitting = 1;
		blockLimit = 1;
		preRacingDrive = 0;
		componentWear = 1;
	}

	string cardName = "Race_Event_GP";
	/// <summary>
	/// ToString of each value is used as the goal ID. Their order matches reward rows 0 to 4.
	/// </summary>
	public enum Goal { GPFirst, GPSecond, GPThird , GPFourth , GPFifth };

	public override object Contextualise(string key)
    {
        if (key == "Title")
            return Locale.Get(CONT.CurrentLocation.locationGPTitle);
        return base.Contextualise(key);
    }

	/// <summary>
	/// Needs at least five rows or indexing throws. Returns how many rows were filled.
	/// </summary>
	public override int ConfigRewardLines(RewardsRow[] rows)
	{
		ConfigRewardLine(rows[0], Goal.GPFirst.ToString());
		ConfigRewardLine(rows[1], Goal.GPSecond.ToString());
		ConfigRewardLine(rows[2], Goal.GPThird.ToString());
		ConfigRewardLine(rows[3], Goal.GPFourth.ToString());
		ConfigRewardLine(rows[4], Goal.GPFifth.ToString());
		return 5;
	}

	/// <summary>
	/// Each card's normalCard and expandedCard point at its partner. Returns true only when the
	/// collapsed card ends up unlocked.
	/// </summary>
	public override bool GenerateListCards(RaceEventsList rel, string locationGPTitle)
    {
        RaceEventsListCard raceEventListCard1 = CloneCard(rel, cardName).GetComponent<RaceEventsListCard>();
        raceEventListCard1.eventCompleteTitle.text = raceEventListCard1.eventTitle.text = Locale.Get(locationGPTitle);
        GameObject go2 = CloneCard(rel, cardName + expanded);
        RaceEventsListCard component2 = go2.GetComponent<RaceEventsListCard>();
        RefreshDifficulty(raceEventListCard1.gameObject, go2);
        PopulatePB(go2);
        component2.eventCompleteTitle.text = component2.eventTitle.text = Locale.Get(locationGPTitle);
        raceEventListCard1.gameObject.FindInChildren("Event_Completed").SetChildText("Text_Event_Trophies_Earned", raceEventListCard1.trophyEarned.text);
        // Cleared before the state check so only the "[COMPLETE]" branch can set it.
        raceEventListCard1.complete = component2.complete = false;
        ConfigRewardLines(component2.rewardRows);
        ConfigRewardLines(component2.rewardRowsComplete);
        raceEventListCard1.normalCard = null;
        raceEventListCard1.expandedCard = go2.GetComponent<RaceEventsListCard>();
        component2.normalCard = raceEventListCard1.gameObject.GetComponent<RaceEventsListCard>();
        component2.expandedCard = null;
        // An inactive event object locks both cards. The branch below can only add locking, never
        // remove it.
        if (!gameObject.activeSelf)
        {
            raceEventListCard1.locked = true;
            component2.locked = true;
        }
        // Lock and complete handling runs only when the three TWK values sum to zero. Otherwise
        // the cards stay unlocked unless the object is inactive.
        if (TWK.ForceFullProgress + TWK.ProduceProgressionTimes + TWK.UnlockAllGPS == 0)
        {
            string str = PlayableState();
            if (str == "[UNLOCKED]")
            {
                raceEventListCard1.complete = component2.complete = false;
            }
            else if (str == "[COMPLETE]")
            {
                raceEventListCard1.complete = component2.complete = true;
                int lastPlayerResult = WorldEventsLibrary.Inst.GetProgress(this).lastPlayerResult;
                // A positive result is a finishing place shown with an ordinal, so 3 becomes
                // "3rd". Zero or less shows the retired text.
                if (lastPlayerResult > 0)
                {
                    component2.gameObject.SetChildText("Text_Completed", ("[FINISHED_GP_POS]").WithParams(lastPlayerResult.WithOrdinal(false)));
                }
                else
                {
                    component2.gameObject.SetChildText("Text_Completed", "[RETIRED_GP]");
                }
            }
            else
            {
                // "[LOCKED]" names the event in unlocksAfter. Any other state string is localised
                // and shown as it is.
                if (str == "[LOCKED]")
                {
                    if (raceEventListCard1.lockedText)
                    {
                        raceEventListCard1.lockedText.text = (("[GP_LOCKED_STATUS]").WithParams(unlocksAfter.Loc())).Loc();
                    }
                    if (component2.lockedText)
                    {
                        component2.lockedText.text = (("[GP_LOCKED_STATUS]").WithParams(unlocksAfter.Loc())).Loc();
                    }
                }
                else
                {
                    if (raceEventListCard1.lockedText)
                    {
                        raceEventListCard1.lockedText.text = str.Loc();
                    }
                    if (component2.lockedText)
                    {
                        component2.lockedText.text = str.Loc();
                    }
                }
                raceEventListCard1.locked = component2.locked = true;
            }
        }
        return !raceEventListCard1.locked;
    }

	/// <summary>
	/// Example with seasonLength 10 and minSeasonProgress 3: progress 2 gives 2 % 10 = 2 &lt; 3, so
	/// "[LOCKED]"; progress 5 gives "[COMPLETE]"; progress 3 falls through to the base result. The
	/// modulo branch is used during the first season or when LeagueNumber equals MaxLeagueUnlocked.
	/// </summary>
	public override string PlayableState()
	{
		if (TWK.ForceFullProgress + TWK.ProduceProgressionTimes + TWK.UnlockAllGPS > 0)
			return "[UNLOCKED]";
		
		if (CONT.Tier.seasonProgress < CONT.Tier.seasonLength || TWK.LeagueNumber == TWK.MaxLeagueUnlocked)
		{
			if (CONT.Tier.seasonProgress % CONT.Tier.seasonLength < minSeasonProgress)
				return "[LOCKED]";
			else if (CONT.Tier.seasonProgress % CONT.Tier.seasonLength > minSeasonProgress)
				return "[COMPLETE]";
		}
		else
		{
			// For example, progress 23 with length 10 gives season 2. The event counts as complete
			// if its progress records seasonRacedIn as 2.
			int curSeason = CONT.Tier.seasonProgress / CONT.Tier.seasonLength;
			if (WorldEventsLibrary.Inst.GetProgress(this).seasonRacedIn == curSeason)
				return "[COMPLETE]";
		}

		return base.PlayableState();
	}

	public override string EventTitle()
	{
		return "[EVENT_GP]";
	}

	public override string RaceTypeShort()
	{
		return "GP";
	}

	public override int MaxTrophies()
	{
		return WorldEventsLibrary.Inst.GPMaxTrophies;
	}

	public override void RaceCompleted()
	{
		// Drop one level of PerkCoolDown.
		foreach (var x in Perks.PerkRegistry.inst.allPerks)
		{
			if (x.onCooldown > 0)
				x.onCooldown--;
		}

		// Record i gets the points entry at i + 1, so the first record takes pointsForPlacement[1]
		// and entry 0 is never read. The previous total is saved before the addition.
		for (int i = 0; i < RaceOutcome.inst.records.Count; i++)
		{
			RaceOutcome.RaceRecord rr = RaceOutcome.inst.records[i];
			rr.teamData.prevChampionshipPoints = rr.teamData.championshipPoints;
			rr.teamData.championshipPoints += TWK.RaceData.pointsForPlacement[1 + i];
		}
		// Incremented after points are awarded. PlayableState reads this counter.
		CONT.Tier.seasonProgress++;
		CONT.Tier.AdvanceRivalProgress();

		base.RaceCompleted();
	}

	/// <summary>
	/// The non-short-circuit | makes every lower goal's base call run even after one returns true.
	/// The result is true if any call returned true. For example, GPThird completes third, fourth
	/// and fifth.
	/// </summary>
	public override bool CompleteGoal(string goalId)
	{
		if (goalId.Equals(Goal.GPFirst.ToString()))
		{
			return base.CompleteGoal(Goal.GPFirst.ToString()) |
			base.CompleteGoal(Goal.GPSecond.ToString()) |
			base.CompleteGoal(Goal.GPThird.ToString()) |
			base.CompleteGoal(Goal.GPFourth.ToString()) |
			base.CompleteGoal(Goal.GPFifth.ToString());
		}
		if (goalId.Equals(Goal.GPSecond.ToString()))
		{
			return base.CompleteGoal(Goal.GPSecond.ToString()) |
			base.CompleteGoal(Goal.GPThird.ToString()) |
			base.CompleteGoal(Goal.GPFourth.ToString()) |
			base.CompleteGoal(Goal.GPFifth.ToString());
		}
		if (goalId.Equals(Goal.GPThird.ToString()))
		{
			return base.CompleteGoal(Goal.GPThird.ToString()) |
			base.CompleteGoal(Goal.GPFourth.ToString()) |
			base.CompleteGoal(Goal.GPFifth.ToString());
		}
		if (goalId.Equals(Goal.GPFourth.ToString()))
		{
			return base.CompleteGoal(Goal.GPFourth.ToString()) |
			base.CompleteGoal(Goal.GPFifth.ToString());
		}
		if (goalId.Equals(Goal.GPFifth.ToString()))
		{
			return base.CompleteGoal(Goal.GPFifth.ToString());
		}

		// Unknown IDs still reach the base method, but the result here is false whatever it
		// returns.
		base.CompleteGoal(goalId);
		return false;
	}

	public override int PendingBux(string goalId)
	{
		return WorldEventsLibrary.GetGoalBux(goalId);
	}

	/// <summary>
	/// Sums bux from the given place down to fifth, so GPFourth gives Fourth plus Fifth. Unknown
	/// IDs give 0.
	/// </summary>
	public override int GetPendingRewardsUpTo(string goalId)
	{
		int sum = 0;
		if (goalId.Equals(Goal.GPFirst.ToString()))
		{
			sum += PendingBux(Goal.GPFirst.ToString());
			sum += PendingBux(Goal.GPSecond.ToString());
			sum += PendingBux(Goal.GPThird.ToString());
			sum += PendingBux(Goal.GPFourth.ToString());
			sum += PendingBux(Goal.GPFifth.ToString());
			return sum;
		}
		if (goalId.Equals(Goal.GPSecond.ToString()))
		{
			sum += PendingBux(Goal.GPSecond.ToString());
			sum += PendingBux(Goal.GPThird.ToString());
			sum += PendingBux(Goal.GPFourth.ToString());
			sum += PendingBux(Goal.GPFifth.ToString());
			return sum;
		}
		if (goalId.Equals(Goal.GPThird.ToString()))
		{
			sum += PendingBux(Goal.GPThird.ToString());
			sum += PendingBux(Goal.GPFourth.ToString());
			sum += PendingBux(Goal.GPFifth.ToString());
			return sum;
		}
		if (goalId.Equals(Goal.GPFourth.ToString()))
		{
			sum += PendingBux(Goal.GPFourth.ToString());
			sum += PendingBux(Goal.GPFifth.ToString());
			return sum;
		}
		if (goalId.Equals(Goal.GPFifth.ToString()))
		{
			sum += PendingBux(Goal.GPFifth.ToString());
			return sum;
		}
		return 0;
	}
}
