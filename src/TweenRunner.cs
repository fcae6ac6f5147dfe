/// <summary>
/// Placeholder for a running tween; F_RaceEvents only declares a field of it.
/// </summary>
public class TweenRunner
{
}
