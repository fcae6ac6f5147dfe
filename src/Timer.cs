/*
 * A countdown struct that converts to true until Time.time passes its expiry.
 */
using UnityEngine;

public struct Timer
{
	private float expiry;

	public Timer(float duration)
	{
		expiry = duration + Time.time;
	}

	public static implicit operator bool(Timer t)
	{
		return t.expiry >= Time.time;
	}

	public void Reset(float duration)
	{
		expiry = duration + Time.time;
	}
}
