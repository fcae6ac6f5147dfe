/*
 * Title flow that records whether it runs on mobile and waits for Start, which loads the player
 * file. A last name saved in any of slots 1 to 3 skips straight to game mode; otherwise the
 * tutorial circuit loads.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class F_Title : Flow
{
	public F_Title()
	{
		UISettings.uiWantsMouse = true;
		TWK.RunningOnMobile = (MyExtensions.RunningOnMobile() ? 1 : 0);
	}

	public override Flow Message(Packet pack)
	{
		if (pack.name == "Start")
		{
			PlayerFile.Load();
			if (PlayerFile.HasKey("Career1PlayerLastName") || PlayerFile.HasKey("Career2PlayerLastName") || PlayerFile.HasKey("Career3PlayerLastName"))
			{
				// SKIP THE TUTORIAL FOR THOSE FOLKS
				return new F_TitleToGameModeSegue().Scene(2);
			}

			return new F_TutorialSegue().Scene("Tutorial_Circuit", false, false, true);
		}

		return this;
	}
}
