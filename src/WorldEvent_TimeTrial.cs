/*
 * Single-lap time trial with no tyre wear, fuel use or pitting, and preRacingDrive enabled.
 * GenerateListCards builds linked normal and expanded cards. It locks them while the tier's
 * completed trophies or season progress are below this event's thresholds and writes trophy
 * progress into the locked text. Goals nest: the upper window without rewind also completes the
 * upper window with rewind and the lower window.
 */
using UnityEngine;

public class WorldEvent_TimeTrial : WorldEvent
{
	void Awake()
	{
		raceType = "TimeTrial";
		tyreWear = 0;
		maxAggression = 0;
		fuelUse = 0;
		laps = 1;
		pitting = 0;
		blockLimit = 0;
		preRacingDrive = 1;
		componentWear = 1;
	}

	string cardName = "Race_Event_TT";
	public float overrideFastTime;
	public float overrideSlowTime;
	public enum Goal { TTUpperWindowNoRewind, TTUpperWindowRewind, TTLowerWindow };

	public override object Contextualise(string key)
    {
        if (key == "Title")
            return Locale.Get("[TT_TITLE]");
        return base.Contextualise(key);
    }

	public override int ConfigRewardLines(RewardsRow[] rows)
	{
		ConfigRewardLine(rows[0], Goal.TTUpperWindowNoRewind.ToString());
		ConfigRewardLine(rows[1], Goal.TTUpperWindowRewind.ToString());
		ConfigRewardLine(rows[2], Goal.TTLowerWindow.ToString());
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

        // Only a zero UnlockAllGPS applies the thresholds. An inactive event object has already
        // locked both cards either way.
        if (TWK.UnlockAllGPS == 0)
        {
            // Either shortfall locks. With 2 of 5 trophies the text reads "2/5". If trophies
            // suffice but seasonProgress is below minSeasonProgress, the cards lock while still
            // showing, for example, "5/5".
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

        // True only when the collapsed card ends up unlocked.
        return !raceEventListCard1.locked;
    }

	public override string RaceTypeShort()
	{
		return "TT";
	}

	public override string EventTitle()
	{
		return "[EVENT_TT]";
	}

	public override int MaxTrophies()
	{
		return WorldEventsLibrary.Inst.TTMaxTrophies;
	}

	/// <summary>
	/// The non-short-circuit | runs each lower goal's base call. The result is true if any one
	/// returned true.
	/// </summary>
	public override bool CompleteGoal(string goalId)
	{
		if(goalId.Equals(Goal.TTUpperWindowNoRewind.ToString()))
		{
			return base.CompleteGoal(Goal.TTUpperWindowNoRewind.ToString()) |
			base.CompleteGoal(Goal.TTUpperWindowRewind.ToString()) |
			base.CompleteGoal(Goal.TTLowerWindow.ToString());
		}
		if(goalId.Equals(Goal.TTUpperWindowRewind.ToString()))
		{
			return base.CompleteGoal(Goal.TTUpperWindowRewind.ToString()) |
			base.CompleteGoal(Goal.TTLowerWindow.ToString());
		}
		if(goalId.Equals(Goal.TTLowerWindow.ToString()))
		{
			return base.CompleteGoal(Goal.TTLowerWindow.ToString());
		}

		// Unrecognised IDs reach the base method, but the result here is false.
		base.CompleteGoal(goalId);
		return false;
	}

	/// <summary>
	/// Sums bux from the given goal down the chain. TTUpperWindowRewind gives its own bux plus
	/// TTLowerWindow's. Unknown IDs give 0.
	/// </summary>
	public override int GetPendingRewardsUpTo(string goalId)
	{
		int sum = 0;
		if (goalId.Equals(Goal.TTUpperWindowNoRewind.ToString()))
		{
			sum += PendingBux(Goal.TTUpperWindowNoRewind.ToString());
			sum += PendingBux(Goal.TTUpperWindowRewind.ToString());
			sum += PendingBux(Goal.TTLowerWindow.ToString());
			return sum;
		}
		if (goalId.Equals(Goal.TTUpperWindowRewind.ToString()))
		{
			sum += PendingBux(Goal.TTUpperWindowRewind.ToString());
			sum += PendingBux(Goal.TTLowerWindow.ToString());
			return sum;
		}
		if (goalId.Equals(Goal.TTLowerWindow.ToString()))
		{
			sum += PendingBux(Goal.TTLowerWindow.ToString());
			return sum;
		}
		return 0;
	}
}
