/*
 * Extends the event timer with checkpoint bonuses: each tick folds TWK.CheckpointAdd into the
 * event time and shows it as "+N" for three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CheckpointTimer : EventTimer
{
    public TMP_Text addedSecondsText;

    public override void Start()
    {
        base.Start();
        addedSecondsText.gameObject.SetActive(false);
    }

    public override void UpdateTime()
    {
        base.UpdateTime();
		// CheckpointAdd is zeroed right after it is applied, so each bonus is added only once.
		if (TWK.CheckpointAdd > 0)
		{
			TWK.EventTime += TWK.CheckpointAdd;
			StartCoroutine(ShowAddedTime((int)TWK.CheckpointAdd));
			TWK.CheckpointAdd = 0;
		}
    }

    IEnumerator ShowAddedTime(int added)
    {
        addedSecondsText.text = "+" + added.ToString();
        addedSecondsText.gameObject.SetActive(true);
        yield return new WaitForSeconds(3);
        addedSecondsText.gameObject.SetActive(false);
    }
}
