/*
 * Fires a scene object's UnityEvent by the object's name through a static table filled on enable,
 * or once when triggerMe is ticked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ActionRelay : MonoBehaviour
{
	static Dictionary<string, ActionRelay> dict = new Dictionary<string, ActionRelay>();
	
	public bool triggerMe;
	public UnityEvent action;

	public static void Invoke(string id)
	{
		ActionRelay a;
		if(dict.TryGetValue(id, out a) && a != null)
		{
			a.action.Invoke();
		}
	}

	private void OnEnable()
	{
		// Objects sharing a name overwrite each other here, so the most recently enabled one wins.
		dict[this.gameObject.name] = this;
		triggerMe = false;
	}

	void Update()
	{
		if(triggerMe)
		{
			triggerMe = false;
			action.Invoke();
		}
	}
}
