using UnityEngine;

/// <summary>
/// Builds the old and new car appearances in the Context for the promotion screen, then pushes it.
/// </summary>
public class F_ShowPromotion : Flow {
	RaceData raceData;

	/// <summary>
	/// This runs before StartLeague, so LeagueNumber is still the league being left. 5 is the entry
	/// league.
	/// </summary>
	public F_ShowPromotion() {
		if (TWK.LeagueNumber == 5) {
			// Trigger this one early since we show another hint directly after promotion.
			TWK.FirstTimeHintPerksRefreshed = 1;
		}

		SlotCarAppearance oldCar = new SlotCarAppearance();
		Context.Box("OldCar", oldCar);
		SlotCarAppearance newCar = new SlotCarAppearance();
		Context.Box("NewCar", newCar);

		// Old Car
		oldCar.bodyShell = CONT.Tier.installedBodyShell;
		oldCar.bodyShellPattern = CONT.Tier.installedBodyShellPattern;
		oldCar.liveryA = CarColourTable.inst.liveryColours[CONT.Tier.carColA];
		oldCar.liveryB = CarColourTable.inst.liveryColours[CONT.Tier.carColB];
		oldCar.sponsorA = CONT.Tier.sponsorA;
		oldCar.sponsorB = CONT.Tier.sponsorB;
		oldCar.sponsorC = CONT.Tier.sponsorC;
		oldCar.sponsorD = CONT.Tier.sponsorD;
		oldCar.sponsorE = CONT.Tier.sponsorE;

		// New Car
		if(TWK.CarryOverCarCols == 1) {
			newCar.liveryA = oldCar.liveryA;
			newCar.liveryB = oldCar.liveryB;
		} else {
			// Indices 19 and 20 are the same defaults StartLeague applies when colours are not
			// carried over.
			newCar.liveryA = CarColourTable.inst.liveryColours[19];
			newCar.liveryB = CarColourTable.inst.liveryColours[20];
		}
		// This indexes from the current, pre-promotion league. For example, league 5 gives shell
		// 3, which matches StartLeague's (5-newLeague)*3 once the new league is 4.
		newCar.bodyShell = (6-TWK.LeagueNumber)*3;
		newCar.bodyShellPattern = 0;

		GameObject screenObj = MenuStack.SHideAndPush("Screen_Promotion");
		// Zero-based tier for the animator. Leaving league 5 gives 4.
		screenObj.GetComponent<Animator>().SetInteger("PromotionTier", TWK.LeagueNumber-1);
	}

	public override Flow Message(Packet pack)
	{
		switch(pack.name) {
		case "SeasonPromote":
			return DoPromote();
		default:
			return base.Message(pack);
		}
	}

	/// <summary>
	/// Switches the active league and tier context. Calling it again with the current league does
	/// nothing, so it cannot award a trophy twice.
	/// </summary>
	public static void StartLeague(string newLeague) {
		if (newLeague == TWK.League) {
			Debug.Log("StartLeague: Skipped. newLeague["+newLeague+"] same as currentLeague["+TWK.League+"]");
			return;
		}

		TrophyCabinet.Award(newLeague);

		string teamName = TWK.TeamName;

		TWK.PrevLeague = TWK.League;
		TWK.League = newLeague;

		// Start creating the new racedata
		bool wasPromotion = (TWK.LeagueNumber < TWK.MaxLeagueUnlocked);
		TierContext prevTier = CONT.Tier;
		CONT.Tier = CONT.OtherTier(TWK.League);
		CONT.Goals = CONT.OtherGoals(TWK.League);

		// Re-sync tier' selected location with the current localseason progress - after promote/demote
		TWK.GlobeSelectedLoc = CONT.Tier.seasonProgress % CONT.Tier.seasonLength;

		if(GlobeControl.Inst != null) // Launcher has NO globe control
			GlobeControl.Inst.RefreshAll();
		if(RaceEventsList.Inst != null) // Launcher has NO RaceEventsList
			RaceEventsList.Inst.RefreshAll();

		if(wasPromotion) {
			if(TWK.CarryOverCarCols == 1) {
				CONT.Tier.carColA = prevTier.carColA;
				CONT.Tier.carColB = prevTier.carColB;

				CONT.Tier.suitColA = prevTier.suitColA;
				CONT.Tier.suitColB = prevTier.suitColB;
			} else {
				CONT.Tier.carColA = CONT.Tier.suitColA = 19;
				CONT.Tier.carColB = CONT.Tier.suitColB = 20;
			}

			// The new league's basic shell. League 4 gives 3, and league 1 gives 12.
			int bodyShellIndex = (5-TWK.LeagueNumber)*3;

			// Unlock and select basic bodyshell.
			UpgradeTree.inst.cosmeticShells[bodyShellIndex].owned = true;
			CONT.Tier.installedBodyShell = bodyShellIndex;
			CONT.Tier.installedBodyShellPattern = 0;
			Debug.Log("First time in "+TWK.League+". Unlocking and setting body shell: bodyshellIndex("+bodyShellIndex+")");
		}

		// Update upgrades and racedata in case we left the garage with save changes pending
		UpgradeTree.inst.RefreshTweaks();
		Perks.PerkRegistry.inst.ApplyCareerPerks();
		CareerData.RefreshTweaks();

		// If (and only if) we're *not* in early access, it's now legit to have nobody-has-done-this-before progress
		// 	so persist it as best-league-reached if so.
		if (TWK.LeagueNumber < TWK.MaxLeagueUnlocked)
			TWK.MaxLeagueUnlocked = TWK.LeagueNumber;
	}

	Flow DoPromote() 
	{
		// The season is reset and the screen popped before the league changes, so the reset
		// applies to the tier being left.
		TWK.RaceData.ResetSeason();
		MenuStack.SPop();

		// Promotion only happens while the current league is above the top ready one. Otherwise
		// the career ends with the early-access call.
		if (TWK.LeagueNumber > EarlyAccessManager.topLeagueReady) {
			// Clear display season of the new tier
			CONT.Tier.displayedSeason = CONT.Tier.CurrentSeason;

			// F1 has no case, so promoting from it only saves and calls.
			switch(TWK.League) {
			case "F5": StartLeague("F4"); break;
			case "F4": StartLeague("F3"); break;
			case "F3": StartLeague("F2"); break;
			case "F2": StartLeague("F1");break;
			}

			CareerData.Save("");

			return new F_CongratulatoryPhonecall();
		}

		// Clamp career league progression so that >>>IF<<< and after save, this career goes back in, it will not move up.
		TWK.MaxLeagueUnlocked = EarlyAccessManager.topLeagueReady-1;

		CareerData.Save("");

		return new F_EarlyAccessCareerComplete();
	}
}
