using UnityEngine;

/// <summary>
/// On the Persistent spawn named "Flow": pumps the current flow every frame and hands it each
/// message, taking the flow that it returns in its place. With no flow (at the start, or after a
/// flow ends by returning null) the title flow begins.
/// </summary>
public class FlowPump : MonoBehaviour
{
	public static FlowPump inst;
	public Flow current;

	void Awake()
	{
		inst = this;
	}

	void Update()
	{
		if (current == null)
			current = new F_Title();
		current = current.Pump();
	}

	public static void Message(string name)
	{
		Message(new Packet(name));
	}

	public static void Message(Packet pack)
	{
		if (inst == null)
			return;
		if (inst.current == null)
			inst.current = new F_Title();
		inst.current = inst.current.Message(pack);
	}
}
