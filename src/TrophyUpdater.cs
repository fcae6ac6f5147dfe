/*
 * Animates TWK.TrophyDisplay toward the trophies completed across the five CONT tiers, refreshing
 * that target while TWK.UpdateTrophy is above 0. Each frame the display moves about a tenth of the
 * gap, at least 1, with a throttled GainStats sound. Once they match, it awards the league and
 * game trophies for complete tiers.
 */
using UnityEngine;

public class TrophyUpdater : MonoBehaviour
{
    int updateTrophiesTo = 0;
    public Animator animator;
    float pingTime = 0.0f;

    void OnValidate()
    {
        if (!animator)
            animator = GetComponent<Animator>();
    }

    void Start()
    {
        // Starting at the shown value means nothing animates until a refresh sets a new target.
        updateTrophiesTo = TWK.TrophyDisplay;
    }

    int TotalTrophiesComplete()
    {
        int trophiesCompleteNow = 0;
        trophiesCompleteNow += CONT.TierF1.trophiesComplete;
        trophiesCompleteNow += CONT.TierF2.trophiesComplete;
        trophiesCompleteNow += CONT.TierF3.trophiesComplete;
        trophiesCompleteNow += CONT.TierF4.trophiesComplete;
        trophiesCompleteNow += CONT.TierF5.trophiesComplete;
        return trophiesCompleteNow;
    }

    void Update()
    {
        if (CONT.Tier == null)
            return;

        if (TWK.UpdateTrophy > 0)
        {
            updateTrophiesTo = TotalTrophiesComplete();
        }

        if (updateTrophiesTo < TWK.TrophyDisplay)
        {
            // The gap is negative here: display 25 with target 0 gives -2.5, cast to -2, and Min
            // keeps each step at least 1 in size.
            int toAdd = (int)Mathf.Min((updateTrophiesTo - TWK.TrophyDisplay) * 0.1f, -1);
            TWK.TrophyDisplay += toAdd;
            animator.SetBool("Enlarge", true);

            if (Time.time > pingTime)
            {
                Hullabaloo.AutoPlay("GainStats");
                // Larger steps ping more often: a step of -2 waits 1/sqrt(12), about 0.29 s, and
                // no wait is shorter than 0.05 s.
                pingTime = Time.time + Mathf.Max(0.05f, 1.0f / Mathf.Sqrt(10 - toAdd));
            }
        }
        else
        {
            animator.SetBool("Enlarge", false);
            if (updateTrophiesTo > TWK.TrophyDisplay)
            {
                // Display 0 with target 25 gives a step of 2 (2.5 truncated); once the gap is
                // under 20 the step is 1.
                int toAdd = (int)Mathf.Max((updateTrophiesTo - TWK.TrophyDisplay) * 0.1f, 1);
                TWK.TrophyDisplay += toAdd;

                if (Time.time > pingTime)
                {
                    Hullabaloo.AutoPlay("GainStats");
                    pingTime = Time.time + Mathf.Max(0.05f, 1.0f / Mathf.Sqrt(toAdd + 10));
                }
            }
            else // are we done?
            {
                if (CONT.Tier.trophiesComplete == CONT.Tier.trophiesTotal)
                {
                    // ringmaster
                    // separate from the other trophies because the tier is completed as soon as you finish buying the trophies in league 1
                    // however, you can't watch it unless it's the last race you play, and so it would get claimed too early
                    TrophyCabinet.Award("Rinse" + TWK.League);
                }

                if (RinsedGame())
                {
                    TrophyCabinet.Award("RinseGame");
                }

                // Resetting pingTime lets the first step of the next change ping straight away.
                pingTime = Time.time;
            }
        }
    }

    bool RinsedGame()
    {
        // True when the completed count across all five tiers reaches the sum of their totals.
        int trophiesCompleteNow = TotalTrophiesComplete();
        int trophiesCompleteOnCompletion = 0
            + CONT.TierF1.trophiesTotal
            + CONT.TierF2.trophiesTotal
            + CONT.TierF3.trophiesTotal
            + CONT.TierF4.trophiesTotal
            + CONT.TierF5.trophiesTotal;
        return trophiesCompleteNow >= trophiesCompleteOnCompletion;
    }
}
