/// <summary>
/// Back at the race events screen after a race or the shop, with no flow to return to: the screen
/// plays what has happened since in turn (promotion, a new season, the flight to the next location).
/// </summary>
public class F_RaceEventsWaterfall : F_RaceEventsScreen
{
	public F_RaceEventsWaterfall(bool showPromotionAnim) : base(null, showPromotionAnim)
	{
	}
}
