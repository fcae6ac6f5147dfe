/*
 * Runs Doodad components each frame. The outermost pump's Awake gathers every Doodad below it,
 * inactive ones included, and initialises each one. It files each doodad in the regular or late
 * list of the nearest pump found from the doodad's parent upward, falling back to a pump on the
 * doodad's own object. Nested pumps return from Awake early and only pump the lists filled for
 * them in Update and LateUpdate.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoodadPump : MonoBehaviour
{
	public List<Doodad> doodads;
	public List<Doodad> lateDoodads;
	protected bool initialised;

	public void Awake()
	{
		// Calling Awake again on an initialised pump runs one pass of both lists and ignores any
		// exception.
		if (initialised)
		{
			try
			{
				Update();
				LateUpdate();
			}
			catch { }
			return;
		}

		// A pump with another pump above it leaves the gathering to that one.
		if (transform.parent && transform.parent.GetComponentInParentEvenInactive<DoodadPump>())
		{
			return;
		}

		var includeDoodads = GetComponentsInChildren<Doodad>(true);

		doodads = new List<Doodad>();
		lateDoodads = new List<Doodad>();

		foreach (var doodad in includeDoodads)
		{
			DoodadPump pump = null;
			if (doodad.transform.parent)
				pump = doodad.transform.parent.GetComponentInParentEvenInactive<DoodadPump>();
			if (pump == null)
				pump = doodad.transform.GetComponentInParentEvenInactive<DoodadPump>();
			doodad.Initialise();
			pump.initialised = true;

			if (doodad.lateUpdate)
				pump.lateDoodads.Add(doodad);
			else
				pump.doodads.Add(doodad);
		}
	}

	void Update()
	{
		foreach (var doodad in doodads)
		{
			try
			{
				doodad.Pump();
			}
			catch (System.Exception e)
			{
				Debug.LogError("Pump Failure!", this);
				Debug.LogError("Exception in Doodad " + doodad + ": " + e.Message, doodad);
				// Rethrowing after logging stops the remaining doodads in this frame's pass.
				throw;
			}
		}
	}

	void LateUpdate()
	{
		foreach (var doodad in lateDoodads)
		{
			try
			{
				doodad.Pump();
			}
			catch (System.Exception e)
			{
				Debug.LogError("Pump Failure!", this);
				Debug.LogError("Exception in Doodad " + doodad + ": " + e.Message, doodad);
				throw;
			}
		}
	}
}
