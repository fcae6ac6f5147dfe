using System.Collections;
using UnityEngine;

/// <summary>
/// A flow whose screen counts displayed amounts up, such as the rewards after a race.
/// </summary>
public abstract class F_CountUp : Flow
{
	/// <summary>
	/// Seconds a count takes from its start to its target.
	/// </summary>
	protected float countDuration = 1f;

	/// <summary>
	/// Counts the shown value up from where it stands to the target, a step a frame, and ends on
	/// the target.
	/// </summary>
	protected IEnumerator CountUp(IntTweak display, int target)
	{
		int start = display.value;
		for (float t = 0f; t < countDuration; t += Time.deltaTime)
		{
			display.value = (int)Mathf.Lerp(start, target, t / countDuration);
			yield return null;
		}
		display.value = target;
	}
}
