/*
 * Segue that moves on to whatever flow EnterFlow.EnterProfile returns.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class F_TitleToProfileSegue : F_Segue
{
	protected override Flow MoveOn()
	{
		return EnterFlow.EnterProfile();
	}
}
