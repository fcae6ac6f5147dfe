/*
 * Sets an animator bool named after the event's race type. If triggerContinue is set, it waits for
 * layer 0's current state to finish, then clears PressToContinue and disables itself.
 */
using UnityEngine;

public class IntroAnimDirector : MonoBehaviour
{
	public bool triggerContinue = true;

	private Animator animator;

	void Start()
	{
		animator = GetComponent<Animator>();
		animator.SetBool(CONT.WorldEvent.RaceType, true);
		enabled = triggerContinue;
	}

	void Update()
	{
		if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
		{
			TWK.PressToContinue = 0;
			enabled = false;
		}
	}
}
