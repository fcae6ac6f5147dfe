/// <summary>
/// The game mode screen as the career reaches it: F_GameMode under the name its segues use. The
/// slot previews load every used slot in turn, so the chosen career is loaded again, and the
/// first-time hints stay off here.
/// </summary>
public class F_GameModeInCareer : F_GameMode
{
	public F_GameModeInCareer()
	{
		CareerData.id = "Career" + TWK.MostRecentSlot;
		CareerData.Load();
		TWK.FtueHintsEnabled = 0;
	}
}
