/*
 * Gives every racing context the default respawn point at start, then moves a vehicle's respawn
 * point to whichever point it last drove through.
 */
using UnityEngine;

public class RespawnPoint : MonoBehaviour
{
	public bool isDefault;

	private void Start()
	{
		if (isDefault)
		{
			foreach (RacingContext racingContext in RacingContextManager.inst.racingContexts)
			{
				racingContext.respawnPoint = this;
			}
		}
	}

	private void OnTriggerEnter(Collider col)
	{
		Vehicle componentInParent = col.GetComponentInParent<Vehicle>();
		if (componentInParent != null && (bool)componentInParent.racingContext)
		{
			componentInParent.racingContext.respawnPoint = this;
		}
	}
}
