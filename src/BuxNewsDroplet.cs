/*
 * Gives the player a random Bux award or cost once a percentage roll and the base cooldown allow
 * it, and shows the amount in a one-button interview. An award is forced whenever Bux is 100 or
 * less, and a cost is capped at the current Bux.
 */
using System.Collections;
using UnityEngine;

public class BuxNewsDroplet : CooldownDroplet
{
    public int percentage;
    public int chanceOfAward = 100;

    public override bool CooledDown()
    {
        if (!base.CooledDown())
        {
            return false;
        }
        // Range(0, 100) yields 0 to 99, so a percentage of 30 lets rolls 0 to 30 through, which is
        // 31 of 100.
        if (UnityEngine.Random.Range(0, 100) > percentage)
        {
            return false;
        }
        return true;
    }

    public override IEnumerator Execute()
    {
        TriggerCooldown(0);
        TWK.NewsExpression = CastList.RandomExpressionString(CastList.ExpressionMask.RandomCommentary);

        int modifier;
        if (UnityEngine.Random.Range(0, 100) <= chanceOfAward || TWK.Bux <= 100)
        {
            // Show an award
            modifier = Economy.RandomAward(TWK.LeagueNumber);
            yield return Interview.inst.DoInterview("[RANDOM_BOOST_TITLE]", "[RANDOM_BOOST]".WithParams(modifier), null, null, "[CONTINUE]", "");
            TWK.Bux += modifier;
        }
        else
        {
            // Show a cost
            modifier = Economy.RandomCost(TWK.LeagueNumber);
            modifier = Mathf.Min(modifier, TWK.Bux);
            yield return Interview.inst.DoInterview("[RANDOM_COST_TITLE]", "[RANDOM_COST]".WithParams(modifier), null, null, "[CONTINUE]", "");
            TWK.Bux -= modifier;
        }
    }
}
