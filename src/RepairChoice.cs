/*
 * A pit-stop option for one repair category and, for tyres, one compound. A click, RepairHub's
 * stick input or the auto-tyre check calls InitiateRepair, which starts a timed coroutine. While
 * that runs, the choice is registered in racingContext.activeRepairs, so other choices of the same
 * category shrink away and cannot start. On completion it fits tyres or patches the damaged part
 * through the vehicle and WearMonitor, and non-tyre choices mark themselves unavailable.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RepairChoice : MonoBehaviour, IPointerExitHandler, IEventSystemHandler, IPointerClickHandler, IPointerEnterHandler
{
	public enum Category
	{
		Tyre,
		FrontWing,
		RearWing,
		Suspension,
		Gearbox,
		Engine,
		Brakes,
		WingSettings
	}

	public enum Subcategory
	{
		None,
		Soft,
		Hard,
		Wet
	}

	public RacingContext racingContext;

	public bool selected;

	public float duration;

	public Category category;

	public Subcategory subcategory;

	public Animator animator;

	public SoundSequence sfx;

	public GameObject[] repairedItems;

	public GameObject buttonIndicator;

	public GameObject nameText;
	
	public bool available;

	public string id;

	/// <summary>
	/// Entries line up with Category from Tyre to Brakes, with both wings mapping to Bodywork;
	/// WingSettings has no entry.
	/// </summary>
	public static UpgradeNode.Type[] mapToUpgradeNodeType = new UpgradeNode.Type[7]
	{
		UpgradeNode.Type.Tyres,
		UpgradeNode.Type.Bodywork,
		UpgradeNode.Type.Bodywork,
		UpgradeNode.Type.Suspension,
		UpgradeNode.Type.Gearbox,
		UpgradeNode.Type.Engine,
		UpgradeNode.Type.Brakes
	};

	public float setting;

	public GameObject timerBackground;

	public Image timerImage;

	/// <summary>
	/// Child object names looked up by FitTyres; index i is the wheel slot passed to ReplaceWheel.
	/// </summary>
	public static string[] wheelNames = new string[4] { "rearright", "frontright", "rearleft", "frontleft" };

	private void OnValidate()
	{
		if (animator == null)
		{
			animator = GetComponent<Animator>();
		}
		if (racingContext == null)
		{
			racingContext = GetComponentInParent<RacingContext>();
		}
		if (timerBackground == null)
		{
			timerBackground = base.gameObject.FindInChildren("img_TimerBG");
			// The Image is taken from the timer background's first child.
			timerImage = timerBackground.transform.GetChild(0).GetComponent<Image>();
		}
	}

	private void Awake()
	{
		timerBackground.SetActive(false);
	}

	private void Update()
	{
		if (!available)
		{
			// A used-up choice lerps 20% toward zero scale each frame, so it shrinks away.
			base.transform.localScale = Vector3.Lerp(base.transform.localScale, Vector3.zero, 0.2f);
			return;
		}
		if (racingContext.activeRepairs.TryGetValue(category, out var value))
		{
			nameText.SetActive(false);
			buttonIndicator.SetActive(false);
			// Another choice of this category is repairing, so this one shrinks; the one doing the
			// repair falls through and keeps its normal or selected size.
			if (value != this)
			{
				base.transform.localScale = Vector3.Lerp(base.transform.localScale, Vector3.zero, 0.2f);
				return;
			}
		}
		if (selected)
		{
			nameText.SetActive(true);
			buttonIndicator.SetActive(true);
			base.transform.localScale = Vector3.Lerp(base.transform.localScale, Vector3.one * 1.5f, 0.2f);
		}
		else
		{
			nameText.SetActive(false);
			buttonIndicator.SetActive(false);
			base.transform.localScale = Vector3.Lerp(base.transform.localScale, Vector3.one, 0.2f);
		}
	}

	public void InitiateRepair(float extraDelay = 0f, bool auto = false)
	{
		// Cleared before the checks, so a leftover instant-pit request can't cut short the next
		// repair.
		TWK.InstantPit = 0;
		if (!available || racingContext.activeRepairs.TryGetValue(category, out var _))
		{
			return;
		}
		
		// StartCoroutine runs DoRepair up to its first yield at once, so activeRepairs holds this
		// category before this call returns and a second call in the same frame is refused.
		StartCoroutine(DoRepair(extraDelay, auto));
	}

	public void CheckForAutoRepair(){
		if(category == Category.Tyre){
			if(Perks.PerkRegistry.autoTyres){
			// The dry compound matching the last one fitted (saved in DoRepair) is auto-fitted at
			// a rain rate up to 0.3; above that only the Wet choice is.
			if(subcategory == racingContext.pitMinigame.autoTyres && Environment.inst.rainRate <= 0.3f){
				InitiateRepair(2f, true);
			}

			if(subcategory == Subcategory.Wet && Environment.inst.rainRate > 0.3f){
				InitiateRepair(2f, true);
			}
			

		}
		}
	}

	private IEnumerator DoRepair(float extraDelay, bool auto)
	{
		Debug.Log("Performaing Repair", this);
		racingContext.RepairsActive++;
		timerBackground.SetActive(true);
		// First matching rule wins: pre-race pit 1s, wings with the tier bonus 3s, tyres scaled by
		// tyreChangeMod, everything else by repairTimeMod. For example, 4s at a repairTimeMod of
		// 0.75 gives 3s, then extraDelay is added.
		float actualDuration = duration;
		if (TWK.PreRacePit == 1)
		{
			actualDuration = 1f;
		}
		else if ((category == Category.FrontWing || category == Category.RearWing)&&CONT.Tier.bonusWingRepair > 0)
		{
			actualDuration = 3f;
		}
		else if (category == Category.Tyre)
		{
			actualDuration *= Perks.PerkRegistry.tyreChangeMod;
		}
		else
		{
			actualDuration *= Perks.PerkRegistry.repairTimeMod;
		}
		actualDuration += extraDelay;
		while (true)
		{
			if (sfx != null)
			{
				sfx.Trigger();
			}
			animator.SetBool("Repairing", true);
			// Playback speed is the inverse of the duration, so a longer repair plays the
			// animation more slowly.
			animator.speed = 1f / actualDuration;
			racingContext.activeRepairs[category] = this;
			float waitUntil = Time.time + actualDuration;
			while (Time.time < waitUntil)
			{
				racingContext.pitMinigame.autotyring |= auto;
				// The fill rises from 0 to 1; one second into a 3s repair it is 1 − 2/3 ≈ 0.33.
				timerImage.fillAmount = 1f - (waitUntil - Time.time) / actualDuration;
				if (TWK.InstantPit > 0)
				{
					break;
				}
				yield return null;
			}
			timerBackground.SetActive(false);
			// Only non-tyre repairs can fail, and never after an instant pit: a roll at or under
			// repairMistakeChance plays FailRepair and repeats the whole wait.
			if (!(TWK.InstantPit <= 0 && category != Category.Tyre && UnityEngine.Random.Range(0f, 1f) <= Specialisms.inst.repairMistakeChance))
			{
				break;
			}
			Hullabaloo.AutoPlay("FailRepair");
		}
		racingContext.activeRepairs.Remove(category);
		animator.SetBool("Repairing", false);
		GameObject repairedItem = null;
		// Prefers the item whose name starts with the tier name and falls back to the first one.
		if (repairedItems.Length != 0)
		{
			repairedItem = repairedItems[0];
			string tierName = CONT.WorldEvent.TierName;
			GameObject[] array = repairedItems;
			foreach (GameObject gameObject in array)
			{
				if (gameObject.name.StartsWith(tierName))
				{
					repairedItem = gameObject;
					break;
				}
			}
		}
		switch (category)
		{
		case Category.Tyre:
			// Adds the compound's first letter to the tyre strategy record, so Soft adds S.
			racingContext.vehicle.raceRecord.lastTyreStrat += subcategory.ToString()[0].ToString();

			// Remembered so that CheckForAutoRepair picks the same compound at the next stop.
			racingContext.pitMinigame.autoTyres = subcategory;

			if (racingContext.pitMinigame.randomTyres)
			{
				racingContext.pitMinigame.FitRandomTyres(subcategory);
			}
			else
			{
				FitTyres();
			}
			racingContext.vehicle.control.handling = repairedItem.GetComponent<CorneringCurve>();
			foreach (Tyre wheel in racingContext.vehicle.wheels)
			{
				wheel.ApplyUpgrades(CONT.WorldEvent.tier, racingContext.tyreGrip, racingContext.speed, racingContext.gripHCAP, racingContext.wearHCAP);
			}
			break;
		// Tyre choices stay available for another swap; each repaired part below becomes
		// unavailable and shrinks away in Update.
		case Category.FrontWing:
			racingContext.vehicle.frontWing.damage = 0f;
			available = false;
			break;
		case Category.RearWing:
			racingContext.vehicle.rearWing.damage = 0f;
			available = false;
			break;
		case Category.Suspension:
			racingContext.vehicle.GetComponent<WearMonitor>().PatchUpSuspension();
			available = false;
			break;
		case Category.Brakes:
			racingContext.vehicle.GetComponent<WearMonitor>().PatchUpBrakes();
			available = false;
			break;
		case Category.Gearbox:
			racingContext.vehicle.GetComponent<WearMonitor>().PatchUpGearbox();
			available = false;
			break;
		case Category.Engine:
			racingContext.vehicle.GetComponent<WearMonitor>().PatchUpEngine();
			available = false;
			break;
		}
		racingContext.RepairsActive--;
	}

	private void FitTyres()
	{
		Material[] sharedMaterials = repairedItems[0].GetComponent<MeshRenderer>().sharedMaterials;
		float wearScale = 1f;
		if (subcategory == Subcategory.Wet)
		{
			// Mathf.Lerp clamps its factor, so wets wear between full and half rate; a modifier of
			// 0.4 gives 0.8.
			wearScale = Mathf.Lerp(1f, 0.5f, Perks.PerkRegistry.wetWearInDryMod);
		}
		for (int i = 0; i < 4; i++)
		{
			// Uses the first item's meshes, not the tier-matched one.
			racingContext.vehicle.ReplaceWheel(i, repairedItems[0].transform.Find(wheelNames[i]), sharedMaterials, wearScale);
		}
	}

	public void OnPointerEnter(PointerEventData pointerEventData)
	{
		selected = true;
		Hullabaloo.AutoPlay("Select");
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		selected = false;
	}

	public void OnPointerClick(PointerEventData pointerEventData)
	{
		InitiateRepair(0f, false);
	}
}
