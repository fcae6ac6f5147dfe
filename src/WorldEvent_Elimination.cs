/*
 * Elimination variant of WorldEvent. Awake sets its race parameters, and GenerateListCards builds
 * a linked compact and expanded card pair and decides whether to lock it. Locking applies when the
 * event object is inactive or, unless TWK.UnlockAllGPS is nonzero, when the tier's trophies or
 * season progress fall short. The goal methods cascade completion from harder to easier goals, and
 * CheckPersonalBest keeps the largest margin as the best result.
 */
using UnityEngine;

public class WorldEvent_Elimination : WorldEvent
{
    public int firstTeam;
    public float spreadoutBoost = 1f;
    public float killOffTime = 20f;
    string cardName = "Race_Event_Elimination";

    

    private void Awake()
	{
		raceType = "Elimination";
		tyreWear = 0;
		maxAggression = 1;
		fuelUse = 0;
		laps = 0;
		pitting = 0;
		blockLimit = 0;
		preRacingDrive = 0;
		componentWear = 1;
	}

    public override object Contextualise(string key)
    {
        if (key == "Title")
        {
            return Locale.Get("[EL_TITLE]");
        }

        return base.Contextualise(key);
    }

    public override int ConfigRewardLines(RewardsRow[] rows)
    {
        ConfigRewardLine(rows[0], Goal.ELWinNoRewind.ToString());
        ConfigRewardLine(rows[1], Goal.ELWinRewind.ToString());
        ConfigRewardLine(rows[2], Goal.ELComplete.ToString());
        return 3;
    }

    public override bool GenerateListCards(RaceEventsList rel, string locationGPTitle)
    {
        GameObject card = CloneCard(rel, cardName);
        var lCard = card.GetComponent<RaceEventsListCard>();

        GameObject card1 = CloneCard(rel, cardName + expanded);
        var lCard1 = card1.GetComponent<RaceEventsListCard>();

		RefreshDifficulty(card, card1);

		PopulatePB(card1);

        ConfigRewardLines(lCard1.rewardRows);
        ConfigRewardLines(lCard1.rewardRowsComplete);

        lCard.normalCard = null;
        lCard.expandedCard = card1.GetComponent<RaceEventsListCard>();
        lCard1.normalCard = card.GetComponent<RaceEventsListCard>();
        lCard1.expandedCard = null;

        // An inactive event object always produces locked cards, regardless of the unlock switch
        // checked below.
        if (!gameObject.activeSelf)
        {
            lCard.locked = true;
            lCard1.locked = true;
        }

        //lock/unlock for singles
        if (TWK.UnlockAllGPS == 0)
        {
            // Either shortfall locks the cards. The text always shows trophies against the
            // requirement, so 4 complete of 10 needed reads "4/10", even when the lock came from
            // season progress alone.
            if (CONT.Tier.trophiesComplete < trophiesToUnlock || CONT.Tier.seasonProgress < minSeasonProgress)
            {
                if (lCard.lockedText)
                {
                    lCard.lockedText.text = CONT.Tier.trophiesComplete.ToString() + "/" + trophiesToUnlock.ToString();
                }
                
                if (lCard1.lockedText)
                {
                    lCard1.lockedText.text = CONT.Tier.trophiesComplete.ToString() + "/" + trophiesToUnlock.ToString();
                }

                lCard.locked = true;
                lCard1.locked = true;
            }
        }

        return !lCard.locked;
    }

    public override string RaceTypeShort()
    {
        return "EL";
    }

    public override string EventTitle()
    {
        return "[EVENT_ELIMINATION]";
    }

    public override int MaxTrophies()
    {
        return WorldEventsLibrary.Inst.ELMaxTrophies;
    }

    /// <summary>
    /// Hides an inherited Goal type with the new modifier, so Goal inside this class means these
    /// three ids.
    /// </summary>
    public new enum Goal
    {
        ELWinNoRewind,
        ELWinRewind,
        ELComplete
    }

    public override bool CompleteGoal(string goalId)
    {
        // Non-short-circuit | makes every base call run. ELWinNoRewind completes all three goals,
        // ELWinRewind also completes ELComplete, and ELComplete completes only itself.
        if (goalId.Equals(Goal.ELWinNoRewind.ToString()))
        {
            return base.CompleteGoal(Goal.ELWinNoRewind.ToString())
                   | base.CompleteGoal(Goal.ELWinRewind.ToString())
                   | base.CompleteGoal(Goal.ELComplete.ToString());
        }
        if (goalId.Equals(Goal.ELWinRewind.ToString()))
        {
            return base.CompleteGoal(Goal.ELWinRewind.ToString())
                   | base.CompleteGoal(Goal.ELComplete.ToString());
        }
        if (goalId.Equals(Goal.ELComplete.ToString()))
        {
            return base.CompleteGoal(Goal.ELComplete.ToString());
        }

        // Ids outside the three still reach the base, but the override returns false.
        base.CompleteGoal(goalId);
        return false;
    }

    public override int GetPendingRewardsUpTo(string goalId)
    {
        //NOTE: the trophy goals are in increasing order
        //so a trophy of higher value means you have the lower trophy in pending mode

        int sum = 0;
        // Only the two win goals are summed here. Up to ELWinNoRewind adds ELWinNoRewind and
        // ELWinRewind, up to ELWinRewind adds just itself, and ELComplete or any other id gives 0.
        if (goalId.Equals(Goal.ELWinNoRewind.ToString()))
        {
            sum += PendingBux(Goal.ELWinNoRewind.ToString()); //WL #0 . bux
            sum += PendingBux(Goal.ELWinRewind.ToString()); //WL #1 . no bux (overwrite)
            return sum;
        }

        if (goalId.Equals(Goal.ELWinRewind.ToString()))
        {
            sum += PendingBux(Goal.ELWinRewind.ToString()); //WL #1 . no bux (overwrite)
            return sum;
        }

        return 0;
    }

    /// <summary>
    /// A higher margin counts as better, and a stored 0 means no best yet. For example, with 3.2
    /// stored, a margin of 4.5 records 4.5, sets NewPersonalBest to 1 and puts its formatted text
    /// in ResultPersonalBest. A margin of 2.0 leaves 3.2 in place and sets the flag to 0.
    /// </summary>
    public override void CheckPersonalBest(WEProgress progress,float margin)
    {
        if (progress.personalBest == 0 || margin > progress.personalBest)
        {
            TWK.NewPersonalBest = 1;
            progress.personalBest = margin;

            TWK.ResultPersonalBest = MyExtensions.MinutesSecondsHundredths(margin);
        }
        else
        {
            TWK.NewPersonalBest = 0;
        }
    }
}
