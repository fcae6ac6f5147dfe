/// <summary>
/// Saves the career as DEFAULT when built, then moves on to in-career game mode.
/// </summary>
public class F_GameModeSegue : F_Segue {
	public F_GameModeSegue() {
		CareerData.Save("DEFAULT");
	}
	
	protected override Flow MoveOn() {
		return new F_GameModeInCareer();
	}
}
