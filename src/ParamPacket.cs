/// <summary>
/// A message to the current flow that carries parameters, such as the slot a button stands for.
/// </summary>
public class ParamPacket : Packet
{
	public string[] parms;

	public ParamPacket(string name, params string[] parms) : base(name)
	{
		this.parms = parms;
	}
}
