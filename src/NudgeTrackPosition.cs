/*
 * Trigger volume that pushes an entering racer's counted race position forward to a set track
 * point, never backwards.
 */
using UnityEngine;

public class NudgeTrackPosition : MonoBehaviour
{
	public float nudgeTo;

	void Start()
	{
		
	}

	void Update()
	{
		
	}

	private void OnTriggerEnter(Collider other)
	{
		TrackDistanceCounter counter = other.GetComponentInParent<TrackDistanceCounter>();

		if(!counter)
		{
			return;
		}

		float nudgeToValue = nudgeTo;

		// Adds whole laps until within 512 of the current position, e.g. nudgeTo 100, y 1050,
		// trackLength 1000 gives 1100.
		while (nudgeToValue < counter.racePosition.y - 512)
		{
			nudgeToValue += Environment.inst.trackLength;
		}

		counter.racePosition.y = Mathf.Max(nudgeToValue, counter.racePosition.y);
	}
}
