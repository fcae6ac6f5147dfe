using System.Collections;
using UnityEngine;

/// <summary>
/// The race lights in the race scene: once "R_BeginCountdown" is raised they count down, then
/// raise "R_CanDrive" and give each car driven by a player its launch boost.
/// </summary>
public class Countdown : MonoBehaviour
{
	public float duration = 3f;

	void OnEnable()
	{
		ReadySteady.WaitForIt("R_BeginCountdown", Begin);
	}

	void OnDisable()
	{
		ReadySteady.Forget(Begin);
	}

	void Begin()
	{
		StartCoroutine(Count());
	}

	IEnumerator Count()
	{
		yield return new WaitForSeconds(duration);
		ReadySteady.Go("R_CanDrive");
		foreach (RacingContext rc in RacingContextManager.inst.activeRacingContexts)
		{
			rc.vehicle.control.ApplyRPMBoost();
		}
	}
}
