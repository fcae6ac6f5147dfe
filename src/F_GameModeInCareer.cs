/// <summary>
/// The game mode screen as the career reaches it: F_GameMode under the name its segues use.
/// </summary>
public class F_GameModeInCareer : F_GameMode
{
}
