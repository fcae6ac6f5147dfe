/*
 * Keeps named readiness flags in static dictionaries and runs callbacks once every state in an
 * '&'-joined combination such as "Load&Menu" is true. WaitForIt stores callbacks on a Watcher
 * keyed by the combination string, and Go sets a flag and rechecks every watcher. A satisfied
 * watcher invokes its callbacks and then drops them, so each registration fires once. Unready and
 * a prefixed Reset only clear flags and never bring back callbacks that already ran. The coroutine
 * overload polls each frame instead of registering anything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReadySteady
{
	/// <summary>
	/// Keyed by the exact combination text, so "A&amp;B" and "B&amp;A" get separate watchers.
	/// </summary>
	static Dictionary<string, Watcher> watchers = new Dictionary<string, Watcher>();
	static Dictionary<string, bool> readyStates = new Dictionary<string, bool>();

	public class Watcher
	{
		public string[] watchedStates;
		public WhenReady callbacks;

		/// <summary>
		/// A state that was never set counts as not ready. On success the callbacks are invoked and
		/// then cleared, so a later Go of the same states does not repeat them.
		/// </summary>
		public bool Check(bool force = false)
		{
			if (callbacks == null && !force)
				return false;
			foreach (string ws in watchedStates)
			{
                if(readyStates.TryGetValue(ws, out bool value)) {
                    if (!value)
						return false;
				}
				else
				{
                    return false;
				}
			}
			callbacks();
			callbacks = null;
			return true;
		}
	}
	
	public delegate void WhenReady ();

	public static bool Check(string state)
	{
        // Unknown states leave value at its default, false.
        readyStates.TryGetValue(state, out bool value);
        return value;
	}

	public static void WaitForIt(string stateCombo, WhenReady callback)
	{
        if (!watchers.TryGetValue(stateCombo, out Watcher watcher)) {
            watcher = new Watcher();
			watcher.watchedStates = stateCombo.Split('&');
			watchers[stateCombo] = watcher;
		}
		watcher.callbacks += callback;
		// This immediate check means a callback whose states are already ready runs inside this
		// call.
		watcher.Check(false);
	}

	public static void Go(string state)
	{
		readyStates[state] = true;
		CheckWatchers();
	}

	public static void Unready(string state)
	{
		readyStates[state] = false;
	}

	public static void Forget(WhenReady callback)
	{
		foreach (Watcher w in watchers.Values)
		{
			w.callbacks -= callback;
		}
	}

	public static void Reset(string prefix = "")
	{
		if (prefix == "")
		{
			readyStates.Clear();
			watchers.Clear();
		}
		else
		{
			// Keys are gathered first because writing to readyStates while enumerating its Keys
			// would throw.
			toReset.Clear();
			foreach (string k in readyStates.Keys)
			{
				if (k.StartsWith(prefix))
					toReset.Add(k);
			}
			foreach (string k in toReset)
			{
				readyStates[k] = false;
			}
		}
	}

	static List<string> toReset = new List<string>();

	/// <summary>
	/// Yields null each frame until all listed states are true. It finishes at once if they already
	/// are.
	/// </summary>
	public static IEnumerator WaitForIt(string stateCombo)
	{
		string[] watchedStates = stateCombo.Split('&');
		for (; ; ) {
			bool isReady = true;
			foreach (string ws in watchedStates)
			{
                if(readyStates.TryGetValue(ws, out bool value)) {
					isReady &= value;
				}
				else {
					isReady = false;
				}
			}
			if (isReady)
				break;
			yield return null;
		}
	}

	static void CheckWatchers()
	{
		// Iterates a snapshot, so callbacks that call WaitForIt and add watchers do not change the
		// dictionary mid-loop.
		foreach (Watcher w in new List<Watcher>(watchers.Values))
		{
			w.Check();
		}
	}
}
