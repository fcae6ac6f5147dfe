/// <summary>
/// Names of the career save entries kept outside the tweaks; each value's name is the key it is
/// saved under in CareerData.
/// </summary>
public enum CareerState
{
	WorldEvents,
}
