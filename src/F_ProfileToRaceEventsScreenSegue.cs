/*
 * Segue whose only step onward opens the race events screen with null and false.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class F_ProfileToRaceEventsScreenSegue : F_Segue
{
	protected override Flow MoveOn()
	{
		return new F_RaceEventsScreen(null,false);
	}
}
