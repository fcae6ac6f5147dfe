/*
 * Keeps one root object alive across scene loads that owns shared systems. The first instance
 * marks itself persistent, spawns its prefabs as children and enables its other components. Every
 * instance localises the scene and runs DeferredReady. DeferredReady reports to ReadySteady, waits
 * for confirmation and activates dependencies, and later copies destroy themselves. Reboot
 * rebuilds most children without replacing the root.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Persistent : MonoBehaviour
{
	public static Persistent inst;
	public GameObject[] dependencies;
	public GameObject[] spawns;

	public static bool waitForConfirmation;

	void Awake()
	{
		Physics.IgnoreLayerCollision(8, 9, true);
	
		// Only the first instance sets itself up. A copy loaded with a later scene skips this and
		// is destroyed at the end of DeferredReady.
		if(inst == null)
		{
			DontDestroyOnLoad(gameObject);
			try
			{
				// The exception from a missing CursorCanvas is swallowed.
				gameObject.FindInChildren("CursorCanvas").SetActive(true);
			}
			catch{}
			foreach (GameObject g in spawns)
			{
				Instantiate(g, transform);
			}
			foreach (MonoBehaviour m in GetComponents<MonoBehaviour>())
			{
				if (m != this)
				{
					m.enabled = true;
				}
			}
			inst = this;
		}
		Locale.LocaliseScene();
	}

	void Start()
	{
		StartCoroutine(DeferredReady());
	}

	IEnumerator DeferredReady()
	{
		ReadySteady.Go("PersistentPending");
		// Stays pending while waitForConfirmation is true. Dependencies are then activated even by
		// a copy, before it destroys itself.
		while(waitForConfirmation)
			yield return null;
		foreach (GameObject d in dependencies)
		{
			d.SetActive(true);
		}
		yield return null;
		ReadySteady.Go("Persistent");
		if (inst != this)
		{
			Destroy(gameObject);
		}
	}

	public void Reboot()
	{
		foreach (Transform t in transform)
		{
			// Children holding these components, and the cursor canvas, survive the reboot. Every
			// other child is destroyed.
			if (t.name != "CursorCanvas"
			 && !t.GetComponent<FlowPump>()
			 && !t.GetComponent<Hullabaloo>()
			 && !t.GetComponent<SteamManager>()
			 && !t.GetComponent<PlayerHeadGenerator>()
			 )
				Destroy(t.gameObject);
		}
		// Setting the delegates to null drops every handler hooked so far, not just those from
		// destroyed children.
		CareerData.saveAllCareerData = null;
		CareerData.loadAllCareerData = null;
		// The tweaks on this root outlive the reboot and hooked the career's save and load only as
		// they woke: they hook them again.
		CareerData.saveAllCareerData += Tweaks.inst.SaveCareerData;
		CareerData.loadAllCareerData += Tweaks.inst.LoadCareerData;
		// The tweaks start over from their starting values; the globals and the chosen career load
		// over them.
		Tweaks.ResetAll();
		foreach (GameObject g in spawns)
		{
			// Spawns with these names are not instantiated again. All other spawns are recreated
			// under this root.
			if (g.name != "Flow" && g.name != "HullabalooLibrary" && g.name != "SteamManager" && g.name != "PlayerHeadGenerator")
				Instantiate(g, transform);
		}
		ControllerDetector.RevertBindings();
		ControllerDetector.forceRefreshLocalisation = true;
		Locale.LocaliseObject(gameObject);
	}

	void Update()
	{
		// Set every frame, so any other code that turns background running on is overridden on the
		// next frame.
		Application.runInBackground = false;
	}
}
