/*
 * Head-to-head race against one rival, chosen by rivalIndex, over three laps with no tyre wear,
 * fuel use or pitting. GenerateListCards boxes that rival driver into Context, builds linked
 * normal and expanded cards, and locks them until the driver's unlockedHeadToHead is set. Goals
 * nest: a win without rewind also completes the win with rewind and the plain finish. Personal
 * bests keep the largest margin.
 */
using UnityEngine;

public class WorldEvent_HeadToHead : WorldEvent
{
	void Awake()
	{
		raceType = "HeadToHead";
		tyreWear = 0;
		maxAggression = 1;
		fuelUse = 0;
		laps = 3;
		pitting = 0;
		blockLimit = 0;
		preRacingDrive = 0;
		componentWear = 1;
	}

	public int rivalIndex;
	string cardName = "Race_Event_Rival";
	public enum Goal { RIWinNoRewind, RIWinRewind, RIComplete };
	public float fuelAmount = 60f;

	public override object Contextualise(string key)
    {
        if (key == "Title")
            return Locale.Get("[RVL_TITLE]");
        return base.Contextualise(key);
    }

	public override int ConfigRewardLines(RewardsRow[] rows)
	{
		ConfigRewardLine(rows[0], Goal.RIWinNoRewind.ToString());
		ConfigRewardLine(rows[1], Goal.RIWinRewind.ToString());
		ConfigRewardLine(rows[2], Goal.RIComplete.ToString());
		return 3;
	}

	public override bool GenerateListCards(RaceEventsList rel, string locationGPTitle)
    {
        // rivalIndex indexes TWK.RaceData.teamsInRace. The driver is boxed under "Rival" before
        // either card is cloned.
        RacingDriver driver = TWK.RaceData.teamsInRace[rivalIndex].driver;
        Context.Box("Rival", driver);

        RaceEventsListCard raceEventListCard1 = CloneCard(rel, cardName).GetComponent<RaceEventsListCard>();
        GameObject go2 = CloneCard(rel, cardName + expanded);
        RaceEventsListCard raceEventListCard2 = go2.GetComponent<RaceEventsListCard>();
        RefreshDifficulty(raceEventListCard1.gameObject, go2);
        PopulatePB(go2);
        
        ConfigRewardLines(raceEventListCard2.rewardRows);
        ConfigRewardLines(raceEventListCard2.rewardRowsComplete);

        raceEventListCard1.normalCard = null;
        raceEventListCard1.expandedCard = go2.GetComponent<RaceEventsListCard>();
        raceEventListCard2.normalCard = raceEventListCard1.gameObject.GetComponent<RaceEventsListCard>();
        raceEventListCard2.expandedCard = null;

        if (!gameObject.activeSelf)
        {
            raceEventListCard1.locked = raceEventListCard2.locked = true;
        }

        // When UnlockAllGPS is nonzero, a not-yet-unlocked rival leaves the cards open.
        if (driver.unlockedHeadToHead == false && TWK.UnlockAllGPS == 0)
        {
            raceEventListCard1.locked = raceEventListCard2.locked = true;
        }

        // Always returns true, even when both cards are locked.
        return true;
    }

	public override string EventTitle()
	{
		return "[EVENT_RIVAL]";
	}

	public override string RaceTypeShort()
	{
		return "RVL";
	}

	public override int MaxTrophies()
	{
		return WorldEventsLibrary.Inst.RIMaxTrophies;
	}

	public override bool CompleteGoal(string goalId)
	{
		if(goalId.Equals(Goal.RIWinNoRewind.ToString()))
		{
			return base.CompleteGoal(Goal.RIWinNoRewind.ToString()) |
			base.CompleteGoal(Goal.RIWinRewind.ToString()) |
			base.CompleteGoal(Goal.RIComplete.ToString());
		}
		if(goalId.Equals(Goal.RIWinRewind.ToString()))
		{
			return base.CompleteGoal(Goal.RIWinRewind.ToString()) |
			base.CompleteGoal(Goal.RIComplete.ToString());
		}
		if(goalId.Equals(Goal.RIComplete.ToString()))
		{
			return base.CompleteGoal(Goal.RIComplete.ToString());
		}

		base.CompleteGoal(goalId);
		return false;
	}

	/// <summary>
	/// Only the two win goals contribute. RIComplete and unknown IDs return 0, although
	/// CompleteGoal does handle RIComplete.
	/// </summary>
	public override int GetPendingRewardsUpTo(string goalId)
	{
		int sum = 0;
		if (goalId.Equals(Goal.RIWinNoRewind.ToString()))
		{
			sum += PendingBux(Goal.RIWinNoRewind.ToString());
			sum += PendingBux(Goal.RIWinRewind.ToString());
			return sum;
		}
		if (goalId.Equals(Goal.RIWinRewind.ToString()))
		{
			sum += PendingBux(Goal.RIWinRewind.ToString());
			return sum;
		}
		return 0;
	}

	/// <summary>
	/// tier is treated as 1-based here. This reads RaceDataLibrary's tier data rather than
	/// TWK.RaceData, which GenerateListCards uses.
	/// </summary>
	public bool Unlocked()
	{
		return RaceDataLibrary.inst.tiers[tier - 1].teamsInRace[rivalIndex].driver.unlockedHeadToHead;
	}

	/// <summary>
	/// A bigger margin is better, and a stored 0 counts as no best yet. With a stored best of 1.2
	/// and a margin of 1.5, the best becomes 1.5 and NewPersonalBest is set to 1.
	/// </summary>
	public override void CheckPersonalBest(WEProgress progress, float margin)
	{
		if (progress.personalBest == 0 || margin > progress.personalBest)
		{
			TWK.NewPersonalBest = 1;
			progress.personalBest = margin;
			TWK.ResultPersonalBest = MyExtensions.MinutesSecondsHundredths(margin, -1f);
		}
		else
		{
			TWK.NewPersonalBest = 0;
		}
	}
}
