/*
 * Models one component's upgrade graph: nodes hold ordered notches and children, and AddParent
 * back-fills parents, so it must run from the root before anything reads parents[0]. Buying goes
 * Affordable, then PurchaseNotch to charge and start researchTimer; ResearchTick counts timers
 * down and, at zero, CompleteResearch bumps notchesOwned and may reinstall the tree. Install marks
 * a chain from a base component down defaultInstallPath, and Apply sums that chain's notch
 * modifiers into the static appliedMods shared by every node.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpgradeNode : MonoBehaviour
{
	public enum Type
	{
		Tyres = 0x20,
		Engine = 1,
		Suspension = 2,
		Brakes = 4,
		Gearbox = 8,
		Bodywork = 0x10
	}

	public Type componentType;

	/// <summary>
	/// A node can sit under several parents, so plain recursion reaches it once per parent; save,
	/// load and counting recurse only where child.parents[0] == this.
	/// </summary>
	public List<UpgradeNode> children = new List<UpgradeNode>();

	[HideInInspector]
	public List<UpgradeNode> parents = new List<UpgradeNode>();

	public int notchesOwned;

	public bool installed;

	public bool isBaseComponent;

	public List<UpgradeNotch> notches = new List<UpgradeNotch>();

	public int level;

	public int defaultInstallPath;

	[Header("Career Saved Values")]
	public float wear;

	public int researchTimer;

	public int staffUsed;

	public float repairCostScale = 1f;

	[HideInInspector]
	public float cachedReliability;

	/// <summary>
	/// Apply only adds to these totals, keyed by stat name, so they must be cleared before a fresh
	/// Apply or amounts double.
	/// </summary>
	public static Dictionary<string, int> appliedMods = new Dictionary<string, int>();

	/// <summary>
	/// Divides wear by reliability minus 0.7: wear 0.1 at reliability 0.9 gives 0.1 / 0.2 * 100 =
	/// 50; at reliability 0.7 the divisor is zero.
	/// </summary>
	public float WearAsDamage(float reliability)
	{
		reliability -= 0.7f;
		return wear / reliability * 100f;
	}

	public void SetComponentType(Type t)
	{
		componentType = t;
		foreach (UpgradeNode child in children)
		{
			child.SetComponentType(t);
		}
	}

	public bool UpgradeAvailable()
	{
		if (notchesOwned < notches.Count)
		{
			return true;
		}
		foreach (UpgradeNode child in children)
		{
			if (child.UpgradeAvailable())
			{
				return true;
			}
		}
		return false;
	}

	public UpgradeNode GetInstalledBaseComponent()
	{
		if (isBaseComponent && installed)
		{
			return this;
		}
		foreach (UpgradeNode child in children)
		{
			UpgradeNode installedBaseComponent = child.GetInstalledBaseComponent();
			if ((bool)installedBaseComponent)
			{
				return installedBaseComponent;
			}
		}
		return null;
	}

	public void ComputeRealCosts()
	{
		foreach (UpgradeNotch notch in notches)
		{
		}
		foreach (UpgradeNode child in children)
		{
			child.ComputeRealCosts();
		}
	}

	/// <summary>
	/// Call on the root with null; each node records its caller and recurses, and Contains stops a
	/// node reached by several paths from listing a parent twice.
	/// </summary>
	public void AddParent(UpgradeNode parent)
	{
		if (parent != null && !parents.Contains(parent))
		{
			parents.Add(parent);
		}
		foreach (UpgradeNode child in children)
		{
			child.AddParent(this);
		}
	}

	public void UnlockAll()
	{
		notchesOwned = notches.Count;
		foreach (UpgradeNode child in children)
		{
			child.UnlockAll();
		}
	}

	public void PresentLevelTweaks()
	{
		if (installed)
		{
			Tweaks.SetInt("Installed" + componentType.ToString() + "Level", level);
		}
		foreach (UpgradeNode child in children)
		{
			child.PresentLevelTweaks();
		}
	}

	public bool Accessible()
	{
		foreach (UpgradeNode parent in parents)
		{
			if (parent.notchesOwned > 0)
			{
				return true;
			}
		}
		return false;
	}

	public int RepairCost()
	{
		return Economy.RepairBux(repairCostScale * Specialisms.inst.repairCostModifiers[componentType], level, wear, cachedReliability);
	}

	public bool RepairAffordable()
	{
		return TWK.Bux >= RepairCost();
	}

	public void Repair()
	{
		// Cost is taken before wear is zeroed, since RepairCost depends on the current wear.
		TWK.Bux -= RepairCost();
		wear = 0f;
	}

	public bool Affordable()
	{
		if (notchesOwned == notches.Count)
		{
			return true;
		}
		return TWK.Bux >= notches[notchesOwned].realCost;
	}

	public void PurchaseNotch()
	{
		// Skips full nodes and nodes already researching; notchesOwned rises only when the timer
		// ends, through ResearchTick and CompleteResearch.
		if (notchesOwned != notches.Count && researchTimer <= 0)
		{
			TWK.Bux -= notches[notchesOwned].realCost;
			// Clamped to at least 1: staff 2 with modifier -3 gives Max(1, -1) = 1.
			staffUsed = Mathf.Max(1, notches[notchesOwned].staff + Specialisms.inst.researchMinionModifiers[componentType]);
			researchTimer = Mathf.Max(1, notches[notchesOwned].researchTime + Specialisms.inst.researchDelayModifiers[componentType]);
		}
	}

	public bool ResearchTick()
	{
		// Children tick first; the result is true if this node or any descendant was researching,
		// including one that finished this turn.
		bool wasResearching = false;
		foreach (UpgradeNode child in children)
		{
			wasResearching |= child.ResearchTick();
		}
		if (researchTimer == 0)
		{
			return wasResearching;
		}
		researchTimer--;
		if (researchTimer == 0)
		{
			CompleteResearch();
			return true;
		}
		return true;
	}

	public void CompleteResearch()
	{
		staffUsed = 0;
		IncrementOwned();
	}

	public void SaveCareerData()
	{
		CareerData.SaveObjects(base.gameObject.name, notchesOwned, installed, wear, researchTimer, staffUsed);
		foreach (UpgradeNode child in children)
		{
			if (child.parents[0] == this)
			{
				child.SaveCareerData();
			}
		}
	}

	public void LoadCareerData()
	{
		CareerData.LoadObjects(base.gameObject.name, ref notchesOwned, ref installed, ref wear, ref researchTimer, ref staffUsed);
		foreach (UpgradeNode child in children)
		{
			if (child.parents[0] == this)
			{
				child.LoadCareerData();
			}
		}
	}

	/// <summary>
	/// Returns the subtree's total notch count while adding owned notches and running researches to
	/// the refs: 3 notches, 2 owned, plus a researching child with 2 returns 5, owned +2,
	/// inProgress +1.
	/// </summary>
	public int CountUpgrades(ref int owned, ref int inProgress)
	{
		owned += notchesOwned;
		int num = notches.Count;
		if (researchTimer > 0)
		{
			inProgress++;
		}
		foreach (UpgradeNode child in children)
		{
			if (child.parents[0] == this)
			{
				num += child.CountUpgrades(ref owned, ref inProgress);
			}
		}
		return num;
	}

	public bool ApplyInstalled()
	{
		if (isBaseComponent && installed)
		{
			Apply();
			return true;
		}
		foreach (UpgradeNode child in children)
		{
			if (child.ApplyInstalled())
			{
				return true;
			}
		}
		return false;
	}

	private void FakeOwnershipAndInstallation(int overrideLevel)
	{
		// Marks a non-base node at or below overrideLevel fully owned and installed, then
		// continues down children[0] only; a base component or higher level ends the chain.
		if (!isBaseComponent && level <= overrideLevel)
		{
			notchesOwned = notches.Count;
			installed = true;
			if (children != null && children.Count > 0)
			{
				children[0].FakeOwnershipAndInstallation(overrideLevel);
			}
		}
	}

	public bool ApplyLevel(int overrideLevel)
	{
		// Picks the first base component with overrideLevel below level + 3: at level 2, override
		// 4 qualifies (5 > 4) and fakes the children[0] chain through level 4, while override 5
		// does not.
		if (isBaseComponent && level + 3 > overrideLevel)
		{
			if (children != null && children.Count > 0 && overrideLevel > level)
			{
				children[0].FakeOwnershipAndInstallation(overrideLevel);
			}
			notchesOwned = 1;
			installed = true;
			Apply();
			return true;
		}
		foreach (UpgradeNode child in children)
		{
			if (child.ApplyLevel(overrideLevel))
			{
				return true;
			}
		}
		return false;
	}

	public int GetStatModifierAmount(string s, int lvl)
	{
		foreach (StatModifier modifier in notches[lvl].modifiers)
		{
			if (modifier.stat == s)
			{
				return modifier.amount;
			}
		}
		return 0;
	}

	public void Apply(bool excludeBaseComponents = false, bool previewBaseComponents = false)
	{
		// An uninstalled non-base node returns before its children, cutting off the branch; base
		// components apply even when uninstalled unless excluded, and previewing counts them as
		// owning one notch.
		if ((!installed && !isBaseComponent) || (isBaseComponent & excludeBaseComponents))
		{
			return;
		}
		int num = notchesOwned;
		if (isBaseComponent & previewBaseComponents)
		{
			num = 1;
		}
		if (num > 0)
		{
			// Only the highest owned notch's modifiers are added, not every owned notch's.
			List<StatModifier> m = notches[num - 1].modifiers;
			foreach (StatModifier item in m)
			{
				if (appliedMods.TryGetValue(item.stat, out var value))
				{
					appliedMods[item.stat] = value + item.amount;
				}
				else
				{
					appliedMods[item.stat] = item.amount;
				}
			}
		}
		foreach (UpgradeNode child in children)
		{
			// Children always exclude base components, so a nested base component and everything
			// under it add nothing, and preview is not passed down.
			child.Apply(excludeBaseComponents: true);
		}
	}

	public int GetMaxStatValue(string stat, bool excludeBaseComponents = false)
	{
		if (excludeBaseComponents && isBaseComponent)
		{
			return 0;
		}
		int num = -1000;
		foreach (UpgradeNotch notch in notches)
		{
			foreach (StatModifier modifier in notch.modifiers)
			{
				if (modifier.stat == stat && num < modifier.amount)
				{
					num = modifier.amount;
				}
			}
		}
		if (num == -1000)
		{
			num = 0;
		}
		int num2 = num;
		foreach (UpgradeNode child in children)
		{
			// Adds this node's best to the best descendant chain: own max 3 with children giving 2
			// and 5 yields Max(3, 5, 8) = 8; negative chains lose to num2's start at num.
			num2 = Mathf.Max(num2, num + child.GetMaxStatValue(stat, excludeBaseComponents: true));
		}
		return num2;
	}

	public void IncrementOwned()
	{
		notchesOwned++;
		if (notchesOwned != 1)
		{
			return;
		}
		// A non-base node with one parent installs only if that parent is installed and no sibling
		// is; base nodes and multi-parent nodes always reinstall.
		if (!isBaseComponent && parents.Count == 1)
		{
			if (!parents[0].installed)
			{
				return;
			}
			foreach (UpgradeNode child in parents[0].children)
			{
				if (child.installed && child != this)
				{
					return;
				}
			}
		}
		UninstallTree();
		Install();
	}

	public void UninstallTree()
	{
		UpgradeNode upgradeNode = this;
		while (upgradeNode.parents.Count > 0)
		{
			upgradeNode = upgradeNode.parents[0];
		}
		upgradeNode.UninstallAll();
	}

	private void UninstallAll()
	{
		installed = false;
		foreach (UpgradeNode child in children)
		{
			child.UninstallAll();
		}
	}

	public void Install()
	{
		if (isBaseComponent)
		{
			// A base component installs itself, then follows defaultInstallPath down, stopping at
			// the next base component or the first node with no notches owned.
			installed = true;
			UpgradeNode upgradeNode = this;
			while (upgradeNode.children.Count > 0)
			{
				upgradeNode = upgradeNode.children[upgradeNode.defaultInstallPath];
				if (upgradeNode.isBaseComponent || upgradeNode.notchesOwned == 0)
				{
					break;
				}
				upgradeNode.installed = true;
			}
			return;
		}
		// Climbs to the nearest base component, preferring an installed parent over one owning
		// notches over parents[0]; the first ancestor with several children records the child this
		// path came through as its defaultInstallPath, so the base's Install can walk back along
		// it.
		UpgradeNode upgradeNode2 = this;
		UpgradeNode upgradeNode3 = this;
		while (!upgradeNode2.isBaseComponent)
		{
			if ((bool)upgradeNode3)
			{
				upgradeNode3 = upgradeNode2;
			}
			UpgradeNode upgradeNode4 = upgradeNode2;
			upgradeNode2 = upgradeNode4.parents[0];
			foreach (UpgradeNode parent in upgradeNode4.parents)
			{
				if (parent.notchesOwned > 0)
				{
					upgradeNode2 = parent;
				}
			}
			foreach (UpgradeNode parent2 in upgradeNode4.parents)
			{
				if (parent2.installed)
				{
					upgradeNode2 = parent2;
				}
			}
			if ((bool)upgradeNode3 && upgradeNode2.children.Count > 1)
			{
				upgradeNode2.defaultInstallPath = upgradeNode2.children.FindIndex((UpgradeNode a) => a == upgradeNode3);
				upgradeNode3 = null;
			}
		}
		upgradeNode2.Install();
	}
}
