/// <summary>
/// Ways into the main parts of the game, shared by the flows: the title, the profile (save slots),
/// the race and its scene, leaving a race early, the multiplayer race, and the header buttons of the
/// career screens.
/// </summary>
public static class EnterFlow
{
	public static Flow EnterTitle()
	{
		return new F_Title();
	}

	public static Flow EnterProfile()
	{
		return new F_SaveSlotSelect();
	}

	/// <summary>
	/// With parts worn below full reliability the player is offered a repair before racing.
	/// </summary>
	public static Flow EnterRace(Flow from)
	{
		if (CONT.Tier.reliability < 100)
		{
			return new F_LastChanceRepair(from);
		}
		return EnterRaceScene();
	}

	public static Flow EnterRaceScene()
	{
		return new F_BeginRaceSegue().Scene(CONT.ActiveTrackData.sceneID);
	}

	/// <summary>
	/// Back to the screen the race was started from: the multiplayer screen or the career's race events.
	/// </summary>
	public static Flow QuitRaceEarly()
	{
		if (CONT.WorldEvent.raceType == "Multiplayer")
		{
			return new F_ProfileToMultiplayerScreenSegue().Scene(2, true);
		}
		return new F_ProfileToRaceEventsScreenSegue().Scene(2);
	}

	public static Flow PrototypeMultiplayerRace()
	{
		return new F_BeginRaceSegue().Scene(CONT.Multiplayer.trackName, true);
	}

	/// <summary>
	/// The header bar's buttons send "GoToMenu_" and the screen's name; each opens its screen over the
	/// current flow, which it returns to. Null for any other message.
	/// </summary>
	public static Flow HeaderButtons(Flow from, Packet pack)
	{
		switch (pack.name)
		{
			case "GoToMenu_Screen_Staff_Select": return new F_StaffSelect(from);
			case "GoToMenu_Dialog_Contract": return new F_ViewStaffContract(from);
			case "GoToMenu_Screen_Race_Roster": return new F_RaceRoster(from);
			case "GoToMenu_Screen_League": return new F_ViewLeague(from);
			case "GoToMenu_Screen_Season_Leaderboard": return new F_ViewSeasonLeaderboard(from);
			case "GoToMenu_Screen_Player_Details": return new F_PlayerDetails(from);
			case "GoToMenu_Screen_Settings": return new F_Settings(from);
			case "GoToMenu_Screen_Store": return new F_Store(from);
		}
		return null;
	}
}
