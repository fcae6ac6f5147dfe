/*
 * Pushes the all-tiers-won screen; a Continue packet pops it and moves on to the exit flow.
 */
using UnityEngine;

public class F_ShowVictoryCredits : Flow {
	public F_ShowVictoryCredits() {
		MenuStack.SHideAndPush("Screen_All_Tiers_Won");
	}

	public override Flow Message(Packet pack)
	{
		if(pack.name == "Continue") {
			MenuStack.SPop();
			return new F_ExitThroughGiftShop();
		}
		return base.Message(pack);
	}
}
