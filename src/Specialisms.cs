/*
 * Holds per-component and global tuning modifiers, reached through the static inst that Awake
 * sets. Every dictionary starts empty, so Refresh must run before UpgradeNode reads entries such
 * as repairCostModifiers[componentType], or the lookup throws KeyNotFoundException. Refresh resets
 * multipliers to 1 and offsets to 0, then has UpgradeTree recompute notch costs.
 */
using System.Collections.Generic;
using UnityEngine;

public class Specialisms : BaseMonoContext
{
	/// <summary>
	/// Overwritten by every Awake, so the most recently woken Specialisms wins, unlike
	/// MonoSingleton's first-wins rule.
	/// </summary>
	public static Specialisms inst;

	/// <summary>
	/// Turns added to a notch's researchTime in UpgradeNode.PurchaseNotch; the sum is clamped to at
	/// least 1, so researchTime 3 with -5 still takes 1 turn.
	/// </summary>
	public Dictionary<UpgradeNode.Type, int> researchDelayModifiers = new Dictionary<UpgradeNode.Type, int>();

	public Dictionary<UpgradeNode.Type, float> researchCostModifiers = new Dictionary<UpgradeNode.Type, float>();

	/// <summary>
	/// Added to a notch's staff in PurchaseNotch, with the sum also clamped to at least 1.
	/// </summary>
	public Dictionary<UpgradeNode.Type, int> researchMinionModifiers = new Dictionary<UpgradeNode.Type, int>();

	/// <summary>
	/// Multiplied by the node's repairCostScale before Economy.RepairBux prices a repair; 1 leaves
	/// the price unchanged.
	/// </summary>
	public Dictionary<UpgradeNode.Type, float> repairCostModifiers = new Dictionary<UpgradeNode.Type, float>();

	public Dictionary<UpgradeNode.Type, float> patchUpTimeModifiers = new Dictionary<UpgradeNode.Type, float>();

	public Dictionary<UpgradeNode.Type, int> componentLevels = new Dictionary<UpgradeNode.Type, int>();

	public Dictionary<UpgradeNode.Type, float> patchUpEffect = new Dictionary<UpgradeNode.Type, float>();

	public Dictionary<string, float> tyreWearModifiers = new Dictionary<string, float>();

	public int goalDuration = 5;

	public int bonusMinions;

	public float fuelConsumption;

	public float slipstreamDistanceModifier;

	public float slipstreamDurationModifier;

	public float wetWeatherGrip;

	public float dampWeatherGrip;

	public float repairMistakeChance;

	public float refuellingRateMod;

	public float pitTransitionTimeMod;

	public float tyreChangeTimeMod;

	public int sponsorRequestCooldownMod;

	public float bonusModifier;

	public float controversyModifier;

	public float ambitionModifier;

	public void Refresh()
	{
		// Clearing first drops whatever a previous run or other writer put in, including keys that
		// are not re-seeded below.
		researchCostModifiers.Clear();
		researchDelayModifiers.Clear();
		tyreWearModifiers.Clear();
		researchMinionModifiers.Clear();
		repairCostModifiers.Clear();
		patchUpTimeModifiers.Clear();
		patchUpEffect.Clear();
		componentLevels.Clear();
		// Only Bodywork, Engine, Brakes, Suspension and Gearbox are seeded; Tyres gets no key, so
		// indexing these dictionaries by Tyres throws.
		researchCostModifiers[UpgradeNode.Type.Bodywork] = 1f;
		researchCostModifiers[UpgradeNode.Type.Engine] = 1f;
		researchCostModifiers[UpgradeNode.Type.Brakes] = 1f;
		researchCostModifiers[UpgradeNode.Type.Suspension] = 1f;
		researchCostModifiers[UpgradeNode.Type.Gearbox] = 1f;
		researchDelayModifiers[UpgradeNode.Type.Bodywork] = 0;
		researchDelayModifiers[UpgradeNode.Type.Engine] = 0;
		researchDelayModifiers[UpgradeNode.Type.Brakes] = 0;
		researchDelayModifiers[UpgradeNode.Type.Suspension] = 0;
		researchDelayModifiers[UpgradeNode.Type.Gearbox] = 0;
		researchMinionModifiers[UpgradeNode.Type.Bodywork] = 0;
		researchMinionModifiers[UpgradeNode.Type.Engine] = 0;
		researchMinionModifiers[UpgradeNode.Type.Brakes] = 0;
		researchMinionModifiers[UpgradeNode.Type.Suspension] = 0;
		researchMinionModifiers[UpgradeNode.Type.Gearbox] = 0;
		repairCostModifiers[UpgradeNode.Type.Bodywork] = 1f;
		repairCostModifiers[UpgradeNode.Type.Engine] = 1f;
		repairCostModifiers[UpgradeNode.Type.Brakes] = 1f;
		repairCostModifiers[UpgradeNode.Type.Suspension] = 1f;
		repairCostModifiers[UpgradeNode.Type.Gearbox] = 1f;
		patchUpTimeModifiers[UpgradeNode.Type.Bodywork] = 0f;
		patchUpTimeModifiers[UpgradeNode.Type.Engine] = 0f;
		patchUpTimeModifiers[UpgradeNode.Type.Brakes] = 0f;
		patchUpTimeModifiers[UpgradeNode.Type.Suspension] = 0f;
		patchUpTimeModifiers[UpgradeNode.Type.Gearbox] = 0f;
		// Bodywork is pinned to 0 while the other four copy TWK's installed levels, so those must
		// be current when Refresh runs.
		componentLevels[UpgradeNode.Type.Bodywork] = 0;
		componentLevels[UpgradeNode.Type.Engine] = TWK.InstalledEngineLevel;
		componentLevels[UpgradeNode.Type.Brakes] = TWK.InstalledBrakesLevel;
		componentLevels[UpgradeNode.Type.Suspension] = TWK.InstalledSuspensionLevel;
		componentLevels[UpgradeNode.Type.Gearbox] = TWK.InstalledGearboxLevel;
		patchUpEffect[UpgradeNode.Type.Bodywork] = 1f;
		patchUpEffect[UpgradeNode.Type.Engine] = 1f;
		patchUpEffect[UpgradeNode.Type.Brakes] = 1f;
		patchUpEffect[UpgradeNode.Type.Suspension] = 1f;
		patchUpEffect[UpgradeNode.Type.Gearbox] = 1f;
		// Tyre compounds are keyed by string name rather than by UpgradeNode.Type.
		tyreWearModifiers["Soft"] = 1f;
		tyreWearModifiers["Medium"] = 1f;
		tyreWearModifiers["Hard"] = 1f;
		tyreWearModifiers["Intermediate"] = 1f;
		tyreWearModifiers["Wet"] = 1f;
		bonusMinions = 0;
		fuelConsumption = 1f;
		slipstreamDistanceModifier = 1f;
		slipstreamDurationModifier = 1f;
		wetWeatherGrip = 1f;
		dampWeatherGrip = 1f;
		repairMistakeChance = 0f;
		refuellingRateMod = 1f;
		pitTransitionTimeMod = 1f;
		tyreChangeTimeMod = 1f;
		sponsorRequestCooldownMod = 0;
		goalDuration = 5;
		bonusModifier = 1f;
		controversyModifier = 1f;
		ambitionModifier = 0f;
		// Runs last so the cost recomputation sees the reset values.
		UpgradeTree.inst.ComputeAllRealCosts();
	}

	private void Awake()
	{
		inst = this;
		// Called only after inst is set, so whatever the registration triggers can already reach
		// Specialisms.inst.
		RegisterProvider();
	}

	public override void ContextSet(string query, object value)
	{
		base.ContextSet(query, value);
	}

	/// <summary>
	/// Fixed identifier for this context object.
	/// </summary>
	public override string UID()
	{
		return "Specialisms";
	}
}
