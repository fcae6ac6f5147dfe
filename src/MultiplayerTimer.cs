/*
 * A countdown that runs on its own duration instead of TWK.EventTime. It turns urgent below five
 * seconds and hides itself once the duration drops below zero.
 */
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerTimer : EventTimer
{
    public float duration = 30.0f;

	public override void Start()
	{
		countUp = false;
		base.Start();
		// Set after base.Start so urgent styling can show from the first frame.
		raceStarted = true;
	}

    public void Update()
    {
        duration -= Time.deltaTime;
        if (duration < 0.0f)
        {
            gameObject.SetActive(false);
        }
        showUrgent = duration < 5.0f;
        ShowTime(duration);
    }
}
