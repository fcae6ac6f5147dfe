/*
 * Forwards string ids to Hullabaloo playback or to HBMusic, waiting until HBMusic.inst exists
 * before segueing music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HBRelay : MonoBehaviour
{
	public void Play (string id)
	{
		Hullabaloo.AutoPlay(id);
	}

	public void Music (string id)
    {
		if (HBMusic.inst)
			HBMusic.inst.Segue(id);
		else
			StartCoroutine(PendingMusic(id));
    }

	IEnumerator PendingMusic (string id)
    {
		yield return new WaitUntil(() => HBMusic.inst!=null);
		HBMusic.inst.Segue(id);
    }
}
