/*
 * Singleton that plays one repeating music category through a NoiseHandle, with "None" marking
 * silence. A change of category decays the handle and starts the new one. Calls made before Start
 * obtains the handle wait in a coroutine. A focus change replays the current category.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HBMusic : MonoBehaviour
{
	public static HBMusic inst;

	[SerializeReference] private NoiseHandle handle;

	string cachedCategory = "None";

	void Awake ()
	{
		inst = this;
	}

	void Start ()
	{
		handle = NoiseHandle.Obtain (gameObject, false);
	}

	public void Decay ()
	{
		Debug.Log("Decaying music.");
		handle.Decay(1.0f);
		cachedCategory = "None";
	}

	public void Segue (string category)
	{
		// Cancels any pending delayed segue so only the latest requested category is played.
		StopAllCoroutines();

		if(handle == null)
		{
			StartCoroutine (DelayedSegue(category));
			return;
		}

		if(category != cachedCategory)
		{
			Debug.Log("Segue music from " + cachedCategory + " to " + category);
			cachedCategory = category;
        	handle.Decay(1.0f)
		      .Noise(category)
		      .Ramp(1.0f)
		      .Play()
		      .Repeat();
		}
	}

	IEnumerator DelayedSegue (string category)
	{
		Debug.Log("Delaying music " + category);

		while(handle == null)
			yield return null;
		
		Segue(category);
	}

	public void OnApplicationFocus(bool focus)
    {
		if(cachedCategory != "None")
        {
			string cat = cachedCategory;
			// Clearing the cache first makes Segue see a change and restart the same category.
			cachedCategory = "None";
			Segue(cat);
        }
    }
}
