/// <summary>
/// What PolyTest's list holds: any serialisable class that implements it.
/// </summary>
public interface IBase
{
}
