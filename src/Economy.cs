/*
 * Converts designer-tuned lists of costs, rewards and demands into whole-number bux amounts
 * through static methods. Awake stores the component in a static field, so every static call reads
 * the lists of whichever instance woke last, and none may run before that Awake. Most results go
 * through RoundDown, which snaps a scaled or randomly drawn value down to a step and then lifts it
 * to a floor. Lookups index the lists directly by league, level or slot, so each list must be long
 * enough for the indexes its callers pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class Economy : MonoBehaviour
{
    /// <summary>
    /// Null until Awake runs, so any static call before then throws a NullReferenceException.
    /// </summary>
    private static Economy inst;

    /// <summary>
    /// StaffLevelCost reads entry currentLevel + 1, so this list needs one entry past the highest
    /// current level that should cost anything.
    /// </summary>
    [Tooltip("Leave entries zero and one blank")]
    public List<int> staffLevelCost;

    [Tooltip("Leave entry zero blank - use 1-5 for F1 to F5")]
    public List<int> promotionBonus;
    [Tooltip("Leave entry zero blank - use 1-5 for F1 to F5")]
    public List<int> engineerDemands;
    [Tooltip("Leave entry zero blank - use 1-5 for F1 to F5")]
    public List<int> commercialDemands;
    [Tooltip("Leave entry zero blank - use 1-5 for F1 to F5")]
    public List<int> pitCrewDemands;
    [Tooltip("Leave entry zero blank - use 1-5 for F1 to F5")]
    public List<float> tierUpgradeCostMultipliers;

    [Tooltip("Shady Character Offer for each league")]
    public List<int> shadyOffer = new List<int>();

    [Tooltip("Shady Character Costs for each league")]
    public List<int> shadyCost = new List<int>();

    /// <summary>
    /// GoalReward reads only the y value of each pair and scales it by difficulty, not by
    /// happiness.
    /// </summary>
    [Tooltip("Min/Max goal rewards for each league\nLerped by commercial happiness and scaled by difficulty)")]
    public List<Vector2Int> goalRewards = new List<Vector2Int>();
    [Tooltip("Bux value scales for each league")]
    public List<float> buxValueScales = new List<float>();
    [Tooltip("Par cost for an upgrade at level X")]
    public List<int> upgradeCosts;
    [Tooltip("Par cost for one bar of repair at level X")]
    public List<float> repairCosts;
    [Tooltip("Hire cost for the nth minion (0 unused)")]
    public List<int> minionHireCost;
    [Tooltip("Perk slot purchase costs")]
    public List<int> perkSlotCost = new List<int>();
    [Tooltip("Charitable donation values")]
    public List<int> charitableDonations = new List<int>();
    [Tooltip("Staff Request Costs")]
    public List<Vector2Int> staffRequestCosts = new List<Vector2Int>();
    [Tooltip("Random bux award values")]
    public List<Vector2Int> buxAwards = new List<Vector2Int>();
    [Tooltip("Random bux cost values")]
    public List<Vector2Int> buxCosts = new List<Vector2Int>();

    private void Awake()
    {
        inst = this;
    }

    /// <summary>
    /// The integer form of Random.Range excludes its upper bound, so the + 1 makes range.y
    /// reachable. For example, a draw of 137 from (100, 150) rounds down to 120.
    /// </summary>
    public static int StaffRequestCost(int leagueNumber) { var range = inst.staffRequestCosts[leagueNumber]; return RoundDown(Random.Range(range.x, range.y + 1), 20, 20); }
    /// <summary>
    /// Integer division makes the step 150 for leagues 0 and 1, 100 for leagues 2 and 3, and 50 for
    /// leagues 4 and 5. The step is also the minimum result.
    /// </summary>
    public static int RandomAward(int leagueNumber) { var granularity = (3 - leagueNumber / 2) * 50; var range = inst.buxAwards[leagueNumber]; return RoundDown(Random.Range(range.x, range.y + 1), granularity, granularity); }
    public static int RandomCost(int leagueNumber) { var granularity = (3 - leagueNumber / 2) * 50; var range = inst.buxCosts[leagueNumber]; return RoundDown(Random.Range(range.x, range.y + 1), granularity, granularity); }
    public static int CharitableDonation(int leagueNumber) { return inst.charitableDonations[leagueNumber]; }
    /// <summary>
    /// Once currentLevel + 1 reaches the list's Count, the cost is 0 rather than an out-of-range
    /// read.
    /// </summary>
    public static int StaffLevelCost(int currentLevel) { int level = currentLevel + 1; if (level < inst.staffLevelCost.Count) return inst.staffLevelCost[level]; return 0; }
    public static int GoalReward(int leagueNumber, float difficulty) { return RoundDown(inst.goalRewards[leagueNumber].y * difficulty, 20, 20); }
    public static float TierUpgradeCostMultiplier(int league) { return inst.tierUpgradeCostMultipliers[league]; }
    public static int PerkSlotCost(int slot) { return inst.perkSlotCost[slot]; }
    public static int ShadyOffer(int leagueNumber) { return inst.shadyOffer[leagueNumber]; }
    public static int ShadyCost(int leagueNumber) { return inst.shadyCost[leagueNumber]; }
    /// <summary>
    /// The result grows linearly, so a duration of 4 gives 10 + 20 = 30.
    /// </summary>
    public static int ContractToHappiness(int duration) { return 10 + duration * 5; }
    /// <summary>
    /// Uses a step of 50 with a floor of 100. A base of 1000 at 0.37 gives 370, which becomes 350,
    /// while 1000 at 0.05 gives 50, which is raised to 100.
    /// </summary>
    public static int PromotionBonus(int league, float generosity) { return RoundDown(inst.promotionBonus[league] * generosity, 50, 100); }
    public static int EngineerDemand(int league, float expense) { return RoundDown(inst.engineerDemands[league] * expense, 50, 100); }
    public static int CommercialDemand(int league, float expense) { return RoundDown(inst.commercialDemands[league] * expense, 50, 100); }
    public static int PitCrewDemand(int league, float expense) { return RoundDown(inst.pitCrewDemands[league] * expense, 50, 100); }

    /// <summary>
    /// Truncates the magnitude to a multiple of granularity, raises it to min, then restores the
    /// sign. With a step of 20 and a min of 20, -37 gives -20 and an input of 0 gives +20.
    /// </summary>
    public static int RoundDown(float f, int granularity, int min) { if (f < 0) return -Mathf.Max(((int)(-f / granularity)) * granularity, min); else return Mathf.Max(((int)(f / granularity)) * granularity, min); }

    /// <summary>
    /// The level is clamped into the list, so levels past its end use the last cost.
    /// </summary>
    public static int UpgradeBux(float modifier, int level) { if (level == UpgradeTree.inst.upperLimits[TWK.LeagueNumber]) return int.MaxValue; return RoundDown(inst.upgradeCosts[Mathf.Clamp(level, 0, inst.upgradeCosts.Count - 1)] * modifier, 25, 25); }
    /// <summary>
    /// Wear is divided by reliability and clamped to 0..1. With a cost of 100, scalar 1, wear 3 and
    /// reliability 6, the result is 50, which rounds down to 40. Any nonzero wear costs at least
    /// 20.
    /// </summary>
    public static int RepairBux(float scalar, int level, float wear, float reliability) { if (wear == 0) return 0; return RoundDown(inst.repairCosts[Mathf.Clamp(level, 0, inst.repairCosts.Count - 1)] * scalar * Mathf.Clamp01(wear / reliability), 20, 20); }

    /// <summary>
    /// Charges the entries after the current minion total, one per extra minion. Once the index
    /// reaches the last entry it stays there, so every further minion costs the last listed price.
    /// A total at or past the last index starts at the last entry.
    /// </summary>
    public static int ExtraMinionsCost(int m) { if (m <= 0) return 0; else { int max = inst.minionHireCost.Count - 1; int mm = Mathf.Min(TWK.MinionsTotal + 1, max); int cost = 0; while (m > 0) { cost += inst.minionHireCost[mm]; if (mm < max) mm++; --m; } return cost; } }

    /// <summary>
    /// A value of 333 with a scale of 1.5 gives 499.5, which rounds down to 480.
    /// </summary>
    public static int ScaleBuxValue(int value, int level)
    {
        return RoundDown(value * inst.buxValueScales[level], 20, 20);
    }
}
