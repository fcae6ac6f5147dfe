/*
 * Sets an upgrade node's button caption and image from its state. Fully researched nodes show the
 * repair cost, Installed or Install. Partly researched accessible nodes show a research image
 * chosen by affordability, and inaccessible ones show Locked. Afterwards it applies the node on
 * its own and fills each stat bar.
 */
using UnityEngine;

public class BaseComponentDisplay : UpgradeDisplay
{
	protected override void ConfigureContents()
	{
		if(node.notchesOwned == node.notches.Count)
		{
			if(node.installed) 
			{
				if(node.wear > 1f) 
					this.gameObject.SetChildText("Text_Full", node.RepairCost().ToBux() + " " + Locale.Get("[REPAIR]", false));
				else
					this.gameObject.SetChildText("Text_Full", Locale.Get("[INSTALLED]", false));
				SetImage("img_button", UpgradeTree.inst.installedImage);
			}
			else 
			{
				this.gameObject.SetChildText("Text_Full", Locale.Get("[INSTALL]", false));
				SetImage("img_button", UpgradeTree.inst.notInstalledImage);
			}
		}
		else
		{
			// Reached when not every notch is owned; accessible nodes change only their image and
			// keep the current caption.
			if(node.Accessible())
			{
				if(node.installed)
					SetImage("img_button", node.Affordable() ? UpgradeTree.inst.researchAvailableInstalledImage : UpgradeTree.inst.researchUnaffordableImage);
				else
					SetImage("img_button", node.Affordable() ? UpgradeTree.inst.researchAvailableImage : UpgradeTree.inst.researchUnaffordableImage);
			}
			else 
			{			
				this.gameObject.SetChildText("Text_Full", Locale.Get("[LOCKED]", false));
				SetImage("img_button", UpgradeTree.inst.inaccessibleImage);
			}
		}

		// appliedMods is static and shared between nodes, so it is emptied before this node's
		// Apply runs and the bars read the result.
		UpgradeNode.appliedMods.Clear();
		node.Apply(false, true);
		foreach(var bar in statBars)
		{			
			ConfigureBar(bar.displayName, bar.statName, bar.maxValue);
		}			
	}

}
