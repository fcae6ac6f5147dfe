/*
 * Segue whose only step onward opens the multiplayer screen with a null argument.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class F_ProfileToMultiplayerScreenSegue : F_Segue
{
	protected override Flow MoveOn()
	{
		return new F_MultiplayerScreen(null);
	}
}
