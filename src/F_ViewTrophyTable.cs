/*
 * Opens the trophies menu for the current world event and returns to the calling flow on Continue.
 * The constructor selects the event's tier tab and highlights its country slot by swapping the
 * standard and active panels. It then fills the reward rows and totals, shows the canvas and
 * replays the entrance animation from its start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class F_ViewTrophyTable : Flow
{
	private Flow returnTo;
	private GameObject scrn;
	private Canvas canvas;

	public F_ViewTrophyTable(Flow from)
	{
		TWK.TrophyTab = CONT.WorldEvent.tier;
		Debug.Log("Showing trophy table. Country ID = " + CONT.WorldEvent.countryId + " from " + CONT.WorldEvent.keyId);
		returnTo = from;
		scrn = MyExtensions.FindEvenInactive("TrophiesMenu");
		GameObject grid = scrn.FindInChildren(CONT.WorldEvent.TierName).FindInChildren("Slot_Trophies_" + CONT.WorldEvent.countryId);
		grid.FindInChildren("Standard_Slot").SetActive(false);
		grid.FindInChildren("Active_Slot").SetActive(true);
		ConfigureEventTrophyStatus();
		canvas = scrn.GetComponentInChildren<Canvas>(true);
		canvas.enabled = true;
		canvas.gameObject.SetActive(true);
		scrn.GetComponentInChildren<Animator>(true).Play("Entrance", -1, 0f);
	}

	void ConfigureEventTrophyStatus()
	{
		WorldEvent worldEvent = CONT.WorldEvent;

		RewardsRow[] rewardsRows = scrn.GetComponentsInChildren<RewardsRow>(true);

		for (int i = 0; i < rewardsRows.Length; i++)
		{
			// Every row's references are set up before the event configures any of them.
			rewardsRows[i].SetupRefs();
		}

		int rewardLines = worldEvent.ConfigRewardLines(rewardsRows);
		// The event fills the first rewardLines rows, and the rest up to five are hidden. With 3
		// lines, rows 3 and 4 are hidden.
		for (int i = rewardLines; i < 5; i++)
		{
			rewardsRows[i].gameObject.SetActive(false);
		}

		// The total reads as current over maximum trophies, for example 4/9.
		scrn.SetChildText("Text_Trophy_Total_Value", worldEvent.CurrentTrophies() + "/" + worldEvent.MaxTrophies());
	}


	public override Flow Message(Packet pack)
	{
		if (pack.name == "Continue")
		{
			// Undoes the constructor's canvas enabling, so the menu is hidden before the previous
			// flow resumes.
			canvas.enabled = false;
			canvas.gameObject.SetActive(false);
			return returnTo.Resume();
		}

		return base.Message(pack);
	}
}
