/*
 * Subclasses override the PauseSafe hooks so per-frame work skips paused frames; coroutines can
 * yield a wait that holds while paused.
 */
using UnityEngine;

public class PauseSafeWaitForUpdate : CustomYieldInstruction
{
    override public bool keepWaiting
    {
		// Holds only while time scale is exactly zero.
		get { return Time.timeScale == 0; }
    }
}

public class PausableBehaviour : MonoBehaviour
{
	void Update()
    {
		if(Time.timeScale > 0)
			PauseSafeUpdate();
	}

	void LateUpdate()
	{
		if (Time.timeScale > 0)
			PauseSafeLateUpdate();
	}

	public virtual void PauseSafeUpdate() { }
	public virtual void PauseSafeLateUpdate() { }
}
