/// <summary>
/// Clears the race state when built, then on moving on restores normal time scale and starts
/// racing.
/// </summary>
public class F_BeginRaceSegue : F_Segue {
	public F_BeginRaceSegue() {
		TWK.RaceState = "None";
	}
	
	protected override Flow MoveOn() {
		Hullabaloo.DampGame(1.0f, 0.01f);
		HBMusic.inst.Decay();
		UnityEngine.Time.timeScale = 1.0f;
		return new F_Racing();
	}
}
