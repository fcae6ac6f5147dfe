/// <summary>
/// The sky the race is blending between, fed to the weather visuals. Each state has a horizon and
/// a zenith; feed_blend runs from 0 (current) to 1 (next). Pushing moves next into current and
/// queues the new state as next, so pushing the same state twice settles the sky on it.
/// </summary>
public static class TrackWeather
{
	/// <summary>
	/// Ordered from dry to wet; the int values match TWK.EarlyWeather, MidWeather and LateWeather.
	/// </summary>
	public enum Weather
	{
		Sunny,
		Overcast,
		HeavyCloud
	}

	public static Weather feed_currentHorizon;
	public static Weather feed_currentZenith;
	public static Weather feed_nextHorizon;
	public static Weather feed_nextZenith;
	public static float feed_blend;

	public static void PushWeather(Weather horizon, Weather zenith)
	{
		feed_currentHorizon = feed_nextHorizon;
		feed_currentZenith = feed_nextZenith;
		feed_nextHorizon = horizon;
		feed_nextZenith = zenith;
	}

	/// <summary>
	/// Changes only the horizon of the next state; the zenith carries on.
	/// </summary>
	public static void PushHorizon(Weather horizon)
	{
		PushWeather(horizon, feed_nextZenith);
	}

	/// <summary>
	/// Changes only the zenith of the next state; the horizon carries on.
	/// </summary>
	public static void PushZenith(Weather zenith)
	{
		PushWeather(feed_nextHorizon, zenith);
	}
}
