/*
 * A countdown that removes the last car each time it reaches zero, then restarts at resetTime.
 * Fast forward and rewind are skipped.
 */
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EliminationTimer : EventTimer
{
	public float resetTime;

	public override void Start()
	{
		base.Start();
	}

	public override void UpdateTime()
	{
		base.UpdateTime();
		if (TWK.FastForwardActive == 1 || TWK.RewindActive == 1)
			return;
		if (TWK.EventTime <= 0)
		{
			RaceType_Elimination.inst.HideLastCar();
			TWK.EventTime = resetTime;
		}
	}
}
