/*
 * One entry in a snapping list of cosmetic body shells, chosen by index. It shows the shell's
 * price and speed and handling bars, plus buy, equip or equipped controls based on ownership and
 * the tier's installed shell. Purchase and Install bump a static counter so that every entry
 * refreshes its controls on its next Update. The entry the list reports as closest sets the
 * previewed shell.
 */
using UnityEngine;
using UnityEngine.UI;

public class BodyshellDisplay : MonoBehaviour 
{
	BarReadout speedReadout;
	BarReadout handlingReadout;
	BodyshellSettings settings;
	CosmeticShell cosmetic;
	public int index;
	/// <summary>
	/// Each entry's tally trails the shared masterTally, and a mismatch triggers one refresh, which
	/// lets a change on one entry reach all the others.
	/// </summary>
	long tally;
	static long masterTally;

	SnappingListEntry myListEntry;
	SnappingList myParentList;
	void Awake()
	{
		settings = UpgradeTree.inst.bodyshellSettings;
		// index must already be set when Awake runs, because the cosmetic shell is looked up only
		// once here.
		cosmetic = UpgradeTree.inst.cosmeticShells[index];

		myListEntry = GetComponent<SnappingListEntry>();
		myParentList = GetComponentInParent<SnappingList>();


		gameObject.SetChildText("Text_Bux", cosmetic.cost.ToBux());

		// scale bars
		speedReadout = MyExtensions.FindInChildren(transform, "SpeedReadout").GetComponent<BarReadout>();
		handlingReadout = MyExtensions.FindInChildren(transform, "HandlingReadout").GetComponent<BarReadout>();

		speedReadout.maxScaleValue = 15;
		// The visible scale stops at each range's upper end, so the bars never show more than the
		// best reachable value.
		speedReadout.visibleScaleValue = settings.topSpeedRange.y;

		handlingReadout.maxScaleValue = 15;
		handlingReadout.visibleScaleValue = settings.handlingRange.y;
	}

	void OnEnable()
	{
		RefreshOwnershipStatus();
	}

	void RefreshOwnershipStatus()
	{
		Debug.Log("RefreshOwnershipStatus(" + gameObject.name + ")");
		var equipped = MyExtensions.FindInChildren(transform, "Equipped");
		var equipButt = MyExtensions.FindInChildren(transform, "Button_Equip");
		var buyButt = MyExtensions.FindInChildren(transform, "Button_Buy");
		if(cosmetic.owned) 
		{
			buyButt.gameObject.SetActive(false);

			if(CONT.Tier["InstalledBodyShell"].ToInt() == index)
			{
				equipped.gameObject.SetActive(true);
				equipButt.gameObject.SetActive(false);
			}
			else
			{
				equipped.gameObject.SetActive(false);
				equipButt.gameObject.SetActive(true);
			}
				

		}
		else
		{
			equipped.gameObject.SetActive(false);
			equipButt.gameObject.SetActive(false);
			buyButt.gameObject.SetActive(true);
			// The buy button shows the installed image when Bux covers the cost and the
			// inaccessible image otherwise.
			buyButt.FindInChildren("img_button").GetComponent<Image>().sprite = TWK.Bux >= cosmetic.cost ? UpgradeTree.inst.installedImage : UpgradeTree.inst.inaccessibleImage;
		}
	}

	void Update()
	{
		if(tally < masterTally)
		{
			tally = masterTally;
			RefreshOwnershipStatus();
		}

		// Same wing blend as the adjuster: total wing over 30, with speed falling and handling
		// rising as it grows.
		float blend = (TWK.FrontWing + TWK.RearWing) / 30f;
		speedReadout.fillValue = Mathf.Lerp(settings.topSpeedRange.y, settings.topSpeedRange.x, blend);
		handlingReadout.fillValue = Mathf.Lerp(settings.handlingRange.x, settings.handlingRange.y, blend);

		if(myParentList.closestEntry == myListEntry)
		{
			// This runs every frame while the entry is closest, not only when the closest entry
			// changes.
			TWK.PreviewBodyShell = index;
			UpgradeTree.inst.RefreshTweaks();
		}

	}

	public void Purchase()
	{
		if(cosmetic.owned) return;
		// Insufficient Bux leaves everything unchanged; on success, the ownership and the
		// deduction are saved together.
		if(TWK.Bux >= cosmetic.cost)
		{
			cosmetic.owned = true;
			TWK.Bux -= cosmetic.cost;
			CareerData.Save();
			masterTally++;
		}
	}

	public void Install()
	{
		if(!cosmetic.owned) return;
		CONT.Tier["InstalledBodyShell"] = index;
		UpgradeTree.inst.RefreshTweaks();
		masterTally++;
	}
}
