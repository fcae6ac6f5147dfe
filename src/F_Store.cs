/// <summary>
/// Shows the store screen over the current menu; on MenuPop it pops the screen and resumes the flow
/// it came from.
/// </summary>
public class F_Store : Flow
{
	private Flow returnTo;

	public F_Store(Flow from)
	{
		returnTo = from;
		MenuStack.SHideAndPush ("Screen_Store");		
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
