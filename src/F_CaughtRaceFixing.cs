/*
 * Punishes the player for being caught race fixing. Each hired staff member with an id above zero
 * has their happiness capped at -2, and the team loses up to ten championship points. A dialog
 * reports the points lost, and the default career is saved. Closing the dialog clears goals and
 * returns to the race events screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class F_CaughtRaceFixing : Flow
{
	public F_CaughtRaceFixing()
	{
        if(CastList.inst.hiredEngineer.id > 0) {
            CastList.inst.hiredEngineer.happiness = Mathf.Min(CastList.inst.hiredEngineer.happiness, -2);
        }
        if(CastList.inst.hiredCommercial.id > 0) {
            CastList.inst.hiredCommercial.happiness = Mathf.Min(CastList.inst.hiredCommercial.happiness, -2);
        }
        if(CastList.inst.hiredPitCrew.id > 0) {
            CastList.inst.hiredPitCrew.happiness = Mathf.Min(CastList.inst.hiredPitCrew.happiness, -2);
        }
        
		TWK.NewsExpression = "Angry";
		var scrn = MenuStack.Push("Dialog_CaughtMatchFixing");
        // Capping at the current total keeps points from going negative: with 6 points, 6 are
        // taken and the total ends at 0.
        var points = Mathf.Min(10,TWK.PlayerTeamData.championshipPoints);
        
        TWK.PlayerTeamData.championshipPoints-= points;
		scrn.SetChildText("Text_Body_HALF", Locale.Get("[NEWS_CAUGHT_RACEFIXING]{" + points + "}"));

		CareerData.Save("DEFAULT");
	}

	public override Flow Message(Packet pack)
	{
		if (pack.name == "MenuPop") {
			MenuStack.SPop();
			Goals.inst.ClearGoals();
			return new F_RaceEventsScreen(null, false);
		}

		return base.Message(pack);
	}

}
