/*
 * Chooses a press news story from the player's last result. CooledDown fills the news title, text
 * and expression and boxes a rival into the context; Execute only triggers the cooldown.
 */
using System.Collections;

using UnityEngine;

public class PressReactionDroplet : CooldownDroplet
{
    public override bool CooledDown()
    {
        if (!base.CooledDown())
        {
            return false;
        }

        // A random driver from the first nine teams, used by the win and poor-result stories.
        RacingDriver driver = TWK.RaceData.teamsInRace[Random.Range(0, 9)].driver;

        // Checks run in order: a top-three finish gets a coin-flip good-result story, then 7th or
        // worse gets a coin-flip bad-result story; results 4 to 6 never produce news.
        if (TWK.LastPlayerResult <= 3 && Random.Range(0, 2) == 0)
        {
            TWK.NewsExpression = "Happy";
            TWK.NewsString = "[NEWS_GOOD_RESULT]" + "{" + TWK.LastPlayerResult.WithOrdinal(false) + "}";
            TWK.NewsTitleString = "[NEWS_GOOD_RESULT_TITLE]";
            return true;
        }
        if (TWK.LastPlayerResult >= 7 && Random.Range(0, 2) == 0)
        {
            // The bad-result story boxes the driver of the team at TWK.RacePosition1 as the rival.
            Context.Box("Rival", TWK.RaceData.teamsInRace.Find(TWK.RacePosition1).driver);
            TWK.NewsExpression = "Neutral";
            TWK.NewsString = "[NEWS_BAD_RESULT]" + "{" + TWK.LastPlayerResult.WithOrdinal(false) + "}";
            TWK.NewsTitleString = "[NEWS_BAD_RESULT_TITLE]";
            return true;
        }
        // Reached for a win only when the coin flip above failed; the random driver's happiness
        // below -1 picks the dislike story.
        if (TWK.LastPlayerResult == 1)
        {
            TWK.NewsTitleString = "[PRESS_WIN_TITLE]";
            if (driver.happiness < -1.0f)
            {
                TWK.NewsExpression = "Thinking";

                TWK.NewsString = "[PRESS_WIN_NEWS_DISLIKE]";
            }
            else
            {
                TWK.NewsExpression = "Happy";

                TWK.NewsString = "[PRESS_WIN_NEWS_LIKE]";
            }
            Context.Box("Rival", driver);

            return true;
        }

        // Reached for 7th or worse only when the earlier coin flip failed.
        if (TWK.LastPlayerResult >= 7)
        {
            TWK.NewsTitleString = "[PRESS_POOR_RESULT_TITLE]";
            if (driver.happiness < -1.0f)
            {

                TWK.NewsExpression = "Neutral";
                // The braces append the position followed by its ordinal suffix.
                TWK.NewsString = "[PRESS_POOR_RESULT_NEWS_DISLIKE]" + "{" + TWK.LastPlayerResult + TWK.LastPlayerResult.Ordinal(false) + "}";
            }
            else
            {
                TWK.NewsExpression = "Thinking";
                TWK.NewsString = "[PRESS_POOR_RESULT_NEWS_LIKE]" + "{" + TWK.LastPlayerResult + TWK.LastPlayerResult.Ordinal(false) + "}";
            }
            Context.Box("Rival", driver);
            return true;
        }

        // Results 2 and 3 end here when their coin flip fails.
        return false;
    }

    override public IEnumerator Execute()
    {
        TriggerCooldown();

        yield break;
    }
}
