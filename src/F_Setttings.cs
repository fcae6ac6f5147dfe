/*
 * Settings menu flows and their sub-pages, each a thin wrapper over MenuStack. Each constructor
 * hides the current menu, pushes its own screen and keeps the flow it came from. MenuPop pops that
 * screen and calls Resume on the stored flow, so nested pages unwind one level per pop. F_Settings
 * links to terms, credits, privacy, notifications and controls, and F_PlayerDetails links to
 * achievements.
 */
using UnityEngine;



public class F_Settings : Flow
{
	private Flow returnTo;

	public F_Settings(Flow from)
	{
		returnTo = from;
		MenuStack.SHideAndPush ("Screen_Settings");
	}

	public override Flow Message(Packet pack)
	{
		switch (pack.name) 
		{
			case "MenuPop":
				MenuStack.SPop ();
				// Returns the caller's own Resume result instead of a new flow, so the caller's
				// state is kept.
				return returnTo.Resume();
			case "GoToMenu_Dialog_Settings_Terms":
			// Terms use an empty trigger prefix, so no ActionRelay events fire; credits use
			// "Credits".
			return new F_Settings_Info ("Dialog_Settings_Terms", this, "");
			case "GoToMenu_Screen_Credits":
			return new F_Settings_Info ("Screen_Credits", this, "Credits");
			case "GoToMenu_Dialog_Settings_Privacy":
				return new F_Privacy (this);
			case "GoToMenu_Dialog_Enable_Notifications":
				return new F_Notifications (this);
			case "GoToMenu_Dialog_Settings_Controls":
				return new F_Controls (this);
			}
		return base.Message (pack);
	}
}

public class F_Controls : Flow
{
	private Flow returnTo;

	public F_Controls(Flow from)
	{
		returnTo = from;
		MenuStack.SHideAndPush ("Dialog_Settings_Controls");
	}

	public override Flow Message(Packet pack)
	{
		switch (pack.name) 
		{
			case "MenuPop":
				MenuStack.SPop ();
				return returnTo.Resume();
			}
		return base.Message (pack);
	}
}

public class F_Privacy : Flow
{
	private Flow returnTo;

	public F_Privacy(Flow from)
	{
		returnTo = from;
		MenuStack.SHideAndPush ("Dialog_Settings_Privacy");
	}

	public override Flow Message(Packet pack)
	{
		switch (pack.name) 
		{
			case "MenuPop":
				MenuStack.SPop ();
				return returnTo.Resume();
			}
		return base.Message (pack);
	}
}

public class F_Notifications : Flow
{
	private Flow returnTo;

	public F_Notifications(Flow from)
	{
		returnTo = from;
		MenuStack.SHideAndPush ("Dialog_Enable_Notifications");
	}

	public override Flow Message(Packet pack)
	{
		switch (pack.name) 
		{
			case "MenuPop":
				MenuStack.SPop ();
				return returnTo.Resume();
			}
		return base.Message (pack);
	}
}

public class F_Settings_Info : Flow
{
	private Flow returnTo;
	private string triggerPrefix;

	/// <summary>
	/// With a non-empty prefix, entering fires prefix + "In" and MenuPop fires prefix + "Out", for
	/// example CreditsIn and CreditsOut.
	/// </summary>
	public F_Settings_Info(string screen, Flow from, string trigger)
	{
		returnTo = from;
		triggerPrefix = trigger;
		MenuStack.SHideAndPush (screen);

		if (triggerPrefix != "")
			ActionRelay.Invoke (triggerPrefix + "In");
	}

	public override Flow Message(Packet pack)
	{
		switch (pack.name) 
		{
			case "MenuPop":

			// The Out trigger fires before the screen is popped.
			if (triggerPrefix != "")
				ActionRelay.Invoke (triggerPrefix + "Out");

				MenuStack.SPop ();
				return returnTo.Resume();
			}
		return base.Message (pack);
	}
}

public class F_PlayerDetails : Flow
{
	private Flow returnTo;

	public F_PlayerDetails(Flow from)
	{
		returnTo = from;
		MenuStack.SHideAndPush ("Screen_Player_Details");
	}

	public override Flow Message(Packet pack)
	{
		switch (pack.name) 
		{
			case "MenuPop":
				MenuStack.SPop ();
				return returnTo.Resume();
			case "GoToMenu_Screen_Achievements":
				return new F_Achievements(this);
			}
		return base.Message (pack);
	}
}

public class F_Achievements : Flow
{
	private Flow returnTo;

	public F_Achievements(Flow from)
	{
		returnTo = from;
		MenuStack.SHideAndPush ("Screen_Achievements");
	}

	public override Flow Message(Packet pack)
	{
		switch (pack.name) 
		{
			case "MenuPop":
				MenuStack.SPop ();
				return returnTo.Resume();
			}
		return base.Message (pack);
	}
}
