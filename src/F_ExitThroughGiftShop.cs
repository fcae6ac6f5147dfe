/*
 * Routes the player after a race and then shows the post-race upgrades screen. The segue
 * constructor resets start and tier bonuses, decays reliability, saves the career under both the
 * current and the default name, and switches to UI music. MoveOn then takes the first matching
 * follow-up in this order: victory credits or promotion, the race-fixing penalty, request fallout,
 * an injured staff call, and finally the upgrades flow itself.
 */
using System;
using UnityEngine;
// This ASSUMES you've done curation on the results already and have sent the player here.

public class F_ExitThroughGiftShop_Segue : F_Segue
{
	protected override Flow MoveOn()
	{
		Time.timeScale = 1;
		Feedback.inst.Show();

		// Promotion counts only while racing in the highest unlocked league. League 1 shows the
		// credits just once and otherwise falls through, while other leagues show promotion.
		if (CONT.Tier.CanPromoteToNextLeague == 1 && TWK.LeagueNumber == TWK.MaxLeagueUnlocked)
		{
			if (TWK.LeagueNumber == 1)
			{
				if (TWK.ShownVictoryCredits == 0)
				{
					return new F_ShowVictoryCredits();
				}
			}
			else
			{
				return new F_ShowPromotion();
			}
		}

		if (TWK.InterviewFallout == "CAUGHT_MATCHFIXING")
		{
			// The pending perk is dropped so the race-fixing penalty replaces any request fallout
			// call.
			TWK.RequestFalloutPerk = "";
			return new F_CaughtRaceFixing();
		}

		if (TWK.RequestFalloutPerk != "")
		{
			return new F_ShowRequestFallout();
		}

		if (TWK.RivalPrankFallout == "[FALLOUT_STAFF_INJURED]")
		{
			return new F_InjuredStaffCall();
		}

		return new F_ExitThroughGiftShop();
	}

	public F_ExitThroughGiftShop_Segue()
	{
		ReadySteady.Reset();
		CONT.Tier.ResetBonuses();

		// Reliability loses three quarters of its decay but stops at the tier minimum. With 0.9,
		// decay 0.2 and minimum 0.5, it becomes 0.75.
		CONT.Tier.reliability = Mathf.Max(CONT.Tier.minReliability, CONT.Tier.reliability - CONT.Tier.reliabilityDecay * 0.75f);

		CareerData.Save();
		CareerData.Save("DEFAULT");

		HBMusic.inst.Segue("MusicUI");
	}
}

[System.Serializable]
public class F_ExitThroughGiftShop : Flow
{
    /// <summary>
    /// Set when the player can afford the cheapest upgrade and the chosen tab is not 0. Pump clears
    /// it whenever the tab becomes 0.
    /// </summary>
    bool alsoVisitUpgrades = false;
    


	public F_ExitThroughGiftShop()
	{
		TWK.ShowUpgradeContinue = 1;
		MenuStack.SHideAndPush("Screen_PreRace_Upgrades");
		TWK.UpgradeTab = TWK.PostRaceUpgradeTab;

		if (CONT.Upgrades.CheapestUpgradeCost() <= TWK.Bux && TWK.UpgradeTab != 0)
		{
			alsoVisitUpgrades = true;
		}
	}

	public override Flow Pump()
	{
		if (TWK.UpgradeTab == 0)
		{
			alsoVisitUpgrades = false;
		}

		return base.Pump();
	}

	public override Flow Message(Packet pack)
	{
		// Header buttons are handled first, and any non-null flow they return takes priority over
		// the cases below.
		Flow flow = EnterFlow.HeaderButtons(this, pack);
		if (flow != null) { return flow; }

		switch (pack.name)
		{
			case "MenuPop":
			// MenuPop and the home button share one path: pop the upgrades screen and open the
			// race events waterfall.
			case "GoToMenu_Screen_Home": MenuStack.SPop(); return new F_RaceEventsWaterfall(false);
			case "GoToMenu_Screen_Upgrade_Tree": return new F_UpgradeTree(this);
			case "GoToMenu_Screen_Bodyshell": return new F_BodyShell(this);
		}

		return base.Message(pack);
	}
}
