/// <summary>
/// A message to the current flow, such as a button's name.
/// </summary>
public class Packet
{
	public string name;

	public Packet(string name)
	{
		this.name = name;
	}
}
