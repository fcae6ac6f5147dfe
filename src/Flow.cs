using System.Collections;
using UnityEngine;

/// <summary>
/// One step of the game's menu and race flow. FlowPump pumps the current flow every frame and hands
/// it each message; each call returns the flow that takes over (itself to stay).
/// </summary>
public abstract class Flow
{
	public virtual Flow Pump()
	{
		return this;
	}

	public virtual Flow Message(Packet pack)
	{
		return this;
	}

	/// <summary>
	/// Called when a flow that this one handed over to comes back to it.
	/// </summary>
	public virtual Flow Resume(Packet pack)
	{
		return this;
	}

	public Flow Resume()
	{
		return Resume(null);
	}

	/// <summary>
	/// Flows are not components: their coroutines run on the FlowPump.
	/// </summary>
	protected Coroutine StartCoroutine(IEnumerator routine)
	{
		return FlowPump.inst.StartCoroutine(routine);
	}
}
