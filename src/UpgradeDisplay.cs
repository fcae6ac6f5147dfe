/*
 * Displays one upgrade node, found by this object's name when enabled, and fills in its research
 * timer, button label and image, and a hint per configured stat. A shared static counter keeps all
 * displays in step. When a button press changes a node, masterRefreshTally goes up, and each
 * instance's Update reconfigures once its own tally falls behind. The node must be resolved before
 * ConfigureContents runs, which OnEnable ensures by looking it up first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Steamworks;

public class UpgradeDisplay : MonoBehaviour
{
	/// <summary>
	/// Both tallies start at 1, so Update does nothing until some press increments
	/// masterRefreshTally.
	/// </summary>
	private ulong refreshTally = 1L;
	public static ulong masterRefreshTally = 1L;
	public StatBarConfig[] statBars;
	public UpgradeNode node;
	
	void Start ()
	{
	}
	
	void OnEnable ()
	{
		node = UpgradeTree.inst.FindUpgradeNode(base.name);
		ConfigureContents ();
	}
	
	void ShowStatMod (string id, string value, bool isPositive, bool wide)
	{
		// The stat row is found by its display name, and only one of its positive or negative
		// hints is left visible.
		Transform statRoot = base.transform.FindInChildren(id);
		Transform position = statRoot.FindInChildren("img_Hint_Pos");
		Transform negative = statRoot.FindInChildren("img_Hint_Neg");
		if (isPositive) {
			position.gameObject.SetActive(true);
			negative.gameObject.SetActive(false);
			((RectTransform)position).SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, !wide ? 65 : 130);
			position.gameObject.SetChildText("Text_Hint", value);
		} else {
			position.gameObject.SetActive(false);
			negative.gameObject.SetActive(true);
			((RectTransform)negative).SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, !wide ? 65 : 130);
			negative.gameObject.SetChildText("Text_Hint", value);
		}
	}
	
	/// <summary>
	/// Zero shows as a dash, e.g. 3 gives "+3", -2 gives "-2" and 0 gives "-".
	/// </summary>
	string SignedValue (int val)
	{
		string text = "";
		if (val > 0) {
			text = "+" + val.ToString();
		} else if (val < 0) {
			text = val.ToString();
		} else {
			text = "-";
		}
		return text;
	}
	
	protected virtual void ConfigureContents ()
	{
		// There are three timer states: research running (animated countdown, boost icons hidden),
		// a notch still left to research (static time of the next notch), or everything researched
		// (timer hidden).
		if (node.researchTimer > 0) {
			base.gameObject.SetChildText("Text_Upgrade_Timer_Value", node.researchTimer.ToString());
			GameObject gameObject = base.transform.FindInChildren("Upgrade_Timer").gameObject;
			gameObject.SetActive(true);
			gameObject.GetComponent<Animation>().Play("Upgrade_Timer");
			Enable("Specialism_Boost_Pos", false);
			Enable("Specialism_Boost_Neg", false);
		} else {
			if (node.notchesOwned < node.notches.Count) {
				base.gameObject.SetChildText("Text_Upgrade_Timer_Value", node.notches[node.notchesOwned].researchTime.ToString());
				GameObject gameObject2 = base.transform.FindInChildren("Upgrade_Timer").gameObject;
				gameObject2.SetActive(true);
				gameObject2.GetComponent<Animation>().Stop();
				// A negative delay modifier shows the positive boost icon and a positive one the
				// negative icon. Zero shows neither.
				Enable("Specialism_Boost_Pos", Specialisms.inst.researchDelayModifiers[node.componentType] < 0);
				Enable("Specialism_Boost_Neg", Specialisms.inst.researchDelayModifiers[node.componentType] > 0);
			} else {
				base.transform.FindInChildren("Upgrade_Timer").gameObject.SetActive(false);
			}
		}
		// The label and image follow a priority: first researching with nothing owned, then
		// complete or mid-research, then accessible, and finally locked.
		if (node.notchesOwned == 0 && node.researchTimer > 0) {
			base.gameObject.SetChildText("Text_Full", Locale.Get("[RESEARCHING]", false));
			SetImage("img_button", UpgradeTree.inst.notInstalledImage);
		} else {
			if (node.notchesOwned == node.notches.Count || node.researchTimer > 0) {
				base.gameObject.SetChildText("Text_Full", node.installed ? Locale.Get("[INSTALLED]", false) : Locale.Get("[INSTALL]", false));
				SetImage("img_button", !node.installed ? UpgradeTree.inst.notInstalledImage : UpgradeTree.inst.installedImage);
			} else {
				if (node.Accessible()) {
					// Text_Full is cleared only when no notch is owned; otherwise its earlier text
					// stays.
					if (node.notchesOwned == 0) base.gameObject.SetChildText("Text_Full", "");
					if (node.Affordable()) {
						SetImage("img_button", !node.installed ? UpgradeTree.inst.researchAvailableImage : UpgradeTree.inst.researchAvailableInstalledImage);
					} else {
						SetImage("img_button", UpgradeTree.inst.researchUnaffordableImage);
					}
				} else {
					base.gameObject.SetChildText("Text_Full", Locale.Get("[LOCKED]", false));
					SetImage("img_button", UpgradeTree.inst.inaccessibleImage);
				}
			}
		}
		StatBarConfig[] array = statBars;
		for (int i = 0; i < array.Length; i++) {
			StatBarConfig statBarConfig = array[i];
			string val;
			// With no notches owned, the level-0 amount is shown. Otherwise the current level's
			// amount is shown, plus the next level's in parentheses while notches remain, e.g. "+2
			// (+4)" in the wide hint.
			if (node.notchesOwned == 0) {
				int mod = node.GetStatModifierAmount(statBarConfig.statName, 0);
				val = SignedValue(mod);
				ShowStatMod(statBarConfig.displayName, val, mod >= 0, false);
			} else {
				int modAtLevel = node.GetStatModifierAmount(statBarConfig.statName, node.notchesOwned - 1);
				val = SignedValue(modAtLevel);
				if (node.notchesOwned < node.notches.Count) {
					val += " (";
					int modAtNextLevel = node.GetStatModifierAmount(statBarConfig.statName, node.notchesOwned);
					val += SignedValue(modAtNextLevel);
					val += ")";
					ShowStatMod(statBarConfig.displayName, val, modAtLevel >= 0, true);
				} else {
					ShowStatMod(statBarConfig.displayName, val, modAtLevel >= 0, false);
				}
			}
		}
	}
	
	protected void Enable (string s, bool b)
	{
		base.transform.FindInChildren(s).gameObject.SetActive(b);
	}
	
	protected void SetImage (string objName, Sprite s)
	{
		base.transform.FindInChildren(objName).GetComponent<Image>().sprite = s;
	}
	
	public virtual void ButtonUpgradePressed ()
	{
		// An installed or unresearched node repairs and/or buys its next notch. A researched but
		// uninstalled node calls UninstallTree and then Install.
		if (node.installed || node.notchesOwned == 0) {
			if (node.installed && node.wear > 0.0 && node.RepairAffordable()) {
				node.Repair();
				// Raising the shared counter makes every UpgradeDisplay reconfigure on its next
				// Update.
				UpgradeDisplay.masterRefreshTally += 1uL;
			}
			if (node.notchesOwned < node.notches.Count && node.Accessible() && node.Affordable()) {
				Droplet.TriggerCooldown("UpgradePrompt", DropletCooldown.Type.Races, 5);
				node.PurchaseNotch();
				UpgradeTree.inst.RefreshTweaks();
				UpgradeDisplay.masterRefreshTally += 1uL;
			}
		} else {
			node.UninstallTree();
			node.Install();
			UpgradeTree.inst.RefreshTweaks();
			UpgradeDisplay.masterRefreshTally += 1uL;
		}
	}
	
	protected virtual void Update ()
	{
		if (refreshTally < UpgradeDisplay.masterRefreshTally) {
			Debug.Log("Refreshing: " + base.name);
			refreshTally = UpgradeDisplay.masterRefreshTally;
			ConfigureContents();
		}
	}
	
	protected void ConfigureBar (string id, string stat, int max)
	{
		int statValue = node.GetMaxStatValue(stat, false);
		int statValue2 = UpgradeNode.appliedMods[stat];
		BarReadout barReadout = base.transform.FindInChildren(id).GetComponentInChildren<BarReadout>();
		barReadout.maxScaleValue = max;
		barReadout.visibleScaleValue = statValue;
		barReadout.fillValue = statValue2;
		if (id == "RELIABILITY") {
			// Reliability also glows at the applied value minus current wear.
			barReadout.glowValue = statValue2 - node.wear;
		}
	}
}
