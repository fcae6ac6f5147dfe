/*
 * Sets post-race sponsor news from the player's last result. CooledDown does the work, boxing a
 * random sponsor and filling the news fields, while Execute only starts the cooldown.
 */
using System.Collections;
using UnityEngine;

public class SponsorReactionNewsDroplet : CooldownDroplet
{
    public override bool CooledDown()
    {
        if (!base.CooledDown()) return false;

        if ((int)CONT.Goals.Goal1 < 0) return false;

        // Boxes one of Sponsor1 to Sponsor3, even when the check then returns false.
        Context.Box("RandomSponsor", ContextBox.Get($"Sponsor{Random.Range(1, 4)}").unboxed);

        if (TWK.LastPlayerResult <= 3)
        {
            TWK.NewsExpression = "Happy";
            TWK.NewsTitleString = "[SPONSOR_PLEASED_TITLE]";
            // Results 1–3 please the sponsor, 7 or worse displease it, and 4–6 give no news. The
            // result and its Ordinal() text go inside braces after the key.
            TWK.NewsString = "[SPONSOR_PLEASED_NEWS]{" + TWK.LastPlayerResult + TWK.LastPlayerResult.Ordinal() + "}";
            return true;
        }

        if (TWK.LastPlayerResult >= 7)
        {
            TWK.NewsExpression = "Neutral";
            TWK.NewsTitleString = "[SPONSOR_DISPLEASED_TITLE]";
            TWK.NewsString = "[SPONSOR_DISPLEASED_NEWS]{" + TWK.LastPlayerResult + TWK.LastPlayerResult.Ordinal() + "}";
            return true;
        }

        return false;
    }

    public override IEnumerator Execute()
    {
        TriggerCooldown();
        yield break;
    }
}
