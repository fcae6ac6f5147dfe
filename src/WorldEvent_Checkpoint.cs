/*
 * Checkpoint variant of WorldEvent. Awake fixes its race settings, and GenerateListCards builds a
 * linked compact and expanded card pair, locking both when PlayableState reports anything but
 * "[UNLOCKED]". The goal methods treat the three goals as a ladder: completing a harder goal also
 * completes every easier one, and pending bux are summed from the named goal downwards.
 */
using UnityEngine;


public class WorldEvent_Checkpoint : WorldEvent
{
    /// <summary>
    /// Ordered hardest first; CompleteGoal and GetPendingRewardsUpTo rely on this order to decide
    /// which lower goals a result also covers.
    /// </summary>
    public enum Goal
    {
        CHWinNoRewind,
        CHWinRewind,
        CHOneLap
    }

    public float aiCars = 0;
    public float startingTime = 20f;
    string cardName = "Race_Event_CP";
    private void Awake()
    {
        raceType = "Checkpoint";
        tyreWear = 0;
        maxAggression = 0;
        fuelUse = 0;
        laps = 2;
        pitting = 0;
        blockLimit = 0;
        preRacingDrive = 1;
        componentWear = 1;
    }

    public override object Contextualise(string key)
    {
        if(key=="Title")
        {
            return Locale.Get("[CP_TITLE]");
        }

        return base.Contextualise(key);
    }


    /// <summary>
    /// Needs at least three rows, one per goal in enum order, and returns how many rows it filled.
    /// </summary>
    public override int ConfigRewardLines(RewardsRow[] rows)
    {
        ConfigRewardLine(rows[0],Goal.CHWinNoRewind.ToString());
        ConfigRewardLine(rows[1], Goal.CHWinRewind.ToString());
        ConfigRewardLine(rows[2], Goal.CHOneLap.ToString());
        return 3;
    }

    public override bool GenerateListCards(RaceEventsList rel, string locationGPTitle)
    {
        GameObject card = CloneCard(rel, cardName);
        var lCard = card.GetComponent<RaceEventsListCard>();

        GameObject card1 = CloneCard(rel, cardName + expanded);
        var lCard1 = card1.GetComponent<RaceEventsListCard>();

        // Both cards get difficulty, but only the expanded one gets the personal best and reward
        // rows, filled for both its pending and complete row sets.
        RefreshDifficulty(card, card1);

        PopulatePB(card1);

        ConfigRewardLines(lCard1.rewardRows);
        ConfigRewardLines(lCard1.rewardRowsComplete);

        // Cross-linked so the compact card can open its expanded partner and the expanded card can
        // return to it.
        lCard.normalCard = null;
        lCard.expandedCard = lCard1;
        lCard1.normalCard = lCard;
        lCard1.expandedCard = null;


        //not having playable entry will show message why its locked
        string reasonNotPlayable = PlayableState();

        // Any other state string is shown, localised, on both cards and locks them; the method
        // returns true only when the pair stays unlocked.
        if (reasonNotPlayable != "[UNLOCKED]")
        {
            if (lCard.lockedText)
            {
                lCard.lockedText.text = reasonNotPlayable.Loc();
            }

            if (lCard1.lockedText)
            {
                lCard1.lockedText.text = reasonNotPlayable.Loc();
            }

            lCard.locked = true;
            lCard1.locked = true;
        }


        return !lCard.locked;
    }

    public override string RaceTypeShort()
    {
        return "CP";
    }

    public override string EventTitle()
    {
        return "[EVENT_CHECKPOINT]";
    }
    public override int MaxTrophies()
    {
        return WorldEventsLibrary.Inst.CHMaxTrophies;
    }

    public override bool CompleteGoal(string goalId)
    {
        Debug.Log("WorldEvent_Checkpoint: CompleteGoal["+goalId+"]");


        if (goalId.Equals(Goal.CHWinNoRewind.ToString()))
        {
            // Single | rather than || so every base call runs even after one returns true; the
            // result is true if any returned true. Example: CHWinRewind completes CHWinRewind and
            // CHOneLap but not CHWinNoRewind.
            return base.CompleteGoal(Goal.CHWinNoRewind.ToString())
                   | base.CompleteGoal(Goal.CHWinRewind.ToString())
                   | base.CompleteGoal(Goal.CHOneLap.ToString());
        }
        if (goalId.Equals(Goal.CHWinRewind.ToString()))
        {
            return base.CompleteGoal(Goal.CHWinRewind.ToString())
                   | base.CompleteGoal(Goal.CHOneLap.ToString());
        }
        if (goalId.Equals(Goal.CHOneLap.ToString()))
        {
            return base.CompleteGoal(Goal.CHOneLap.ToString());
        }

        // Unknown ids still reach the base, but this override then returns false.
        base.CompleteGoal(goalId);
        return false;
    }

    public override int GetPendingRewardsUpTo(string goalId)
    {
        //NOTE: the trophy goals are in increasing order
        //so a trophy of higher value means you have the lower trophy in pending mode

        int sum = 0;
        // Example: asking up to CHWinRewind adds the pending bux of CHWinRewind and CHOneLap; an
        // id that is none of the three yields 0.
        if (goalId.Equals(Goal.CHWinNoRewind.ToString()))
        {
            sum += PendingBux(Goal.CHWinNoRewind.ToString()); //WL #0 . bux
            sum += PendingBux(Goal.CHWinRewind.ToString()); //WL #1 . no bux (overwrite)
            sum += PendingBux(Goal.CHOneLap.ToString()); //WL #2 . no bux (overwrite)
            return sum;
        }

        if (goalId.Equals(Goal.CHWinRewind.ToString()))
        {
            sum += PendingBux(Goal.CHWinRewind.ToString()); //WL #1 . no bux (overwrite)
            sum += PendingBux(Goal.CHOneLap.ToString()); //WL #2 . no bux (overwrite)
            return sum;
        }

        if (goalId.Equals(Goal.CHOneLap.ToString()))
        {
            sum += PendingBux(Goal.CHOneLap.ToString()); //WL #2 . no bux (overwrite)
            return sum;
        }

        return 0;
    }
}
