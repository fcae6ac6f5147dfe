using UnityEngine;
using UnityEngine.SceneManagement;

public class F_SeasonEndPodium : Flow
{

    Screen_ChampionshipPodium scrn;

    public F_SeasonEndPodium() {
        // The search includes inactive objects because the podium screen stays disabled until this
        // flow shows it.
        scrn = GameObject.FindObjectOfType<Screen_ChampionshipPodium>(true);
        scrn.gameObject.SetActive(true);
    }

	public override Flow Message(Packet pack)
	{
		if (pack.name == "PodiumContinue")
		{
            TrophyCabinet.Award("FinishSeason");
			// Any positive promotion value counts as a season win here, while the gift shop segue
			// only promotes on exactly 1.
			if (CONT.Tier.CanPromoteToNextLeague > 0)
			{
                CONT.Tier.MemorialiseWinningCar();
                // If we have repeated a league due to a 50% chance of promotion, and we've unlocked the new league, then we want to reset - otherwise they could get us on the next rolls!
				if (TWK.LeagueNumber != TWK.MaxLeagueUnlocked || TWK.MaxLeagueUnlocked == 1)
				{
					TWK.RaceData.ResetSeason();
					TWK.SeasonOutcome = "REPEAT WIN";
				}
			}
			else
			{
                TWK.RaceData.ResetSeason();
                if (TWK.LeagueNumber == TWK.MaxLeagueUnlocked) {
                    // Failing in the highest unlocked league shrinks rival progress, more in
                    // higher leagues: league 1 keeps 80%, league 5 keeps 40%. Leagues outside 1 to
                    // 5 are left unchanged.
                    switch(TWK.LeagueNumber){
                        case 1: CONT.Tier.rivalProgress *= 0.8f; break;
                        case 2: CONT.Tier.rivalProgress *= 0.7f; break;
                        case 3: CONT.Tier.rivalProgress *= 0.6f; break;
                        case 4: CONT.Tier.rivalProgress *= 0.5f; break;
                        case 5: CONT.Tier.rivalProgress *= 0.4f; break;
                    }
                }
				TWK.SeasonOutcome = "NO WIN";
			}
            Interview.ResetInterview();
            

            return new F_ExitThroughGiftShop_Segue().Scene(2);
        }

		return base.Message(pack);
	}

}
