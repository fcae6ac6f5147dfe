/*
 * Mirror race event over four laps with wear, fuel use and pitting. GenerateListCards builds
 * linked normal and expanded cards. It locks them while the tier's completed trophies or season
 * progress are below this event's thresholds and shows trophy progress on the locked text. Three
 * finishing-place goals nest, so completing a higher place also completes the lower ones.
 */
using UnityEngine;

public class WorldEvent_Mirror : WorldEvent
{
	void Awake()
	{
		raceType = "Mirror";
		tyreWear = 1;
		maxAggression = 0;
		fuelUse = 1;
		laps = 4;
		pitting = 1;
		blockLimit = 1;
		preRacingDrive = 0;
		componentWear = 1;
	}

    public int firstTeam;

	string cardName = "Race_Event_Mirror";
	public enum Goal { MIFirst, MISecond, MIThird };

	public override object Contextualise(string key)
    {
        if (key == "Title")
            return Locale.Get("[MRR_TITLE]");
        return base.Contextualise(key);
    }

	public override int ConfigRewardLines(RewardsRow[] rows)
	{
		ConfigRewardLine(rows[0], Goal.MIFirst.ToString());
		ConfigRewardLine(rows[1], Goal.MISecond.ToString());
		ConfigRewardLine(rows[2], Goal.MIThird.ToString());
		return 3;
	}

	public override bool GenerateListCards(RaceEventsList rel, string locationGPTitle)
    {
        RaceEventsListCard raceEventListCard1 = CloneCard(rel, cardName).GetComponent<RaceEventsListCard>();
        GameObject go2 = CloneCard(rel, cardName + expanded);
        RaceEventsListCard component2 = go2.GetComponent<RaceEventsListCard>();
        RefreshDifficulty(raceEventListCard1.gameObject, go2);
        PopulatePB(go2);
     
        ConfigRewardLines(component2.rewardRows);
        ConfigRewardLines(component2.rewardRowsComplete);

        raceEventListCard1.normalCard = null;
        raceEventListCard1.expandedCard = go2.GetComponent<RaceEventsListCard>();
        component2.normalCard = raceEventListCard1.gameObject.GetComponent<RaceEventsListCard>();
        component2.expandedCard = null;

        if (!gameObject.activeSelf)
        {
            raceEventListCard1.locked = component2.locked = true;
        }

        // A nonzero UnlockAllGPS skips this threshold check, but an inactive object has already
        // locked the cards.
        if (TWK.UnlockAllGPS == 0)
        {
            // Either shortfall locks. With 4 of 6 trophies the text reads "4/6". If trophies are
            // met but seasonProgress is still short, the cards lock while showing, for example,
            // "6/6".
            if (CONT.Tier.trophiesComplete < trophiesToUnlock || CONT.Tier.seasonProgress < minSeasonProgress)
            {
                if (raceEventListCard1.lockedText)
                {
                    raceEventListCard1.lockedText.text = CONT.Tier.trophiesComplete + "/" + trophiesToUnlock;
                }

                if (component2.lockedText)
                {
                    component2.lockedText.text = CONT.Tier.trophiesComplete + "/" + trophiesToUnlock;
                }

                raceEventListCard1.locked = component2.locked = true;
            }
        }

        // True only when the collapsed card is unlocked.
        return !raceEventListCard1.locked;
    }

	public override string RaceTypeShort()
	{
		return "MRR";
	}

	public override string EventTitle()
	{
		return "[EVENT_MIRROR]";
	}

	public override int MaxTrophies()
	{
		return WorldEventsLibrary.Inst.MIMaxTrophies;
	}

	/// <summary>
	/// The | operator runs every lower goal's base call. MIFirst completes first, second and third,
	/// and the result is true if any call returned true.
	/// </summary>
	public override bool CompleteGoal(string goalId)
	{
		if (goalId.Equals(Goal.MIFirst.ToString()))
		{
			return base.CompleteGoal(Goal.MIFirst.ToString()) |
			base.CompleteGoal(Goal.MISecond.ToString()) |
			base.CompleteGoal(Goal.MIThird.ToString());
		}
		if (goalId.Equals(Goal.MISecond.ToString()))
		{
			return base.CompleteGoal(Goal.MISecond.ToString()) |
			base.CompleteGoal(Goal.MIThird.ToString());
		}
		if (goalId.Equals(Goal.MIThird.ToString()))
		{
			return base.CompleteGoal(Goal.MIThird.ToString());
		}

		// Unknown IDs are still passed to the base method, but false is returned.
		base.CompleteGoal(goalId);
		return false;
	}

	/// <summary>
	/// Sums bux from the given place down to third, so MISecond gives MISecond plus MIThird.
	/// Unknown IDs give 0.
	/// </summary>
	public override int GetPendingRewardsUpTo(string goalId)
	{
		int sum = 0;
		if (goalId.Equals(Goal.MIFirst.ToString()))
		{
			sum += PendingBux(Goal.MIFirst.ToString());
			sum += PendingBux(Goal.MISecond.ToString());
			sum += PendingBux(Goal.MIThird.ToString());
			return sum;
		}
		if (goalId.Equals(Goal.MISecond.ToString()))
		{
			sum += PendingBux(Goal.MISecond.ToString());
			sum += PendingBux(Goal.MIThird.ToString());
			return sum;
		}
		if (goalId.Equals(Goal.MIThird.ToString()))
		{
			sum += PendingBux(Goal.MIThird.ToString());
			return sum;
		}
		return 0;
	}
}
