using System;
using System.Collections.Generic;

/// <summary>
/// One purchasable step of an upgrade node, with its price, staff and research time.
/// </summary>
[Serializable]
public class UpgradeNotch
{
	public List<StatModifier> modifiers;

	public float cost;

	public int realCost;

	public int staff;

	public int researchTime;
}
