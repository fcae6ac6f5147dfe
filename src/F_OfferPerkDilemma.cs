/*
 * Shows the all-trophies perk dilemma screen when it has something to offer, and otherwise leaves
 * on the first Pump. Either way, MoveOn saves the default career and goes to the season-end podium
 * or to the interview.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class F_OfferPerkDilemma : Flow
{
	Screen_AllTrophiesDilemma screen;
	bool somethingToOffer;
	public F_OfferPerkDilemma()
	{
		screen = GameObject.FindGameObjectWithTag("AllTrophiesDilemma").GetComponent<Screen_AllTrophiesDilemma>();

		somethingToOffer = screen.Enter();
	}

	public override Flow Pump()
	{
		if (!somethingToOffer)
		{
			return MoveOn();
		}

		return base.Pump();
	}

	public override Flow Message(Packet pack)
	{
		if (pack.name == "DoneDilemma")
		{
			return MoveOn();
		}

		return base.Message(pack);
	}

	Flow MoveOn()
	{
		CareerData.Save("DEFAULT");
        
        // The podium follows only normal races at a season boundary. With a season length of 8,
        // progress 8 or 16 qualifies, but 0 and 9 do not.
        if(CONT.WorldEvent.RaceType == "NormalRace" && CONT.Tier.seasonProgress % CONT.Tier.seasonLength == 0 && CONT.Tier.seasonProgress > 0) {
            return new F_SeasonEndPodium();
        } else {
            return new F_DoInterview();
        }
	}
}
