/*
 * When the Animator enters this state, tweakNameValue is passed to the single-argument Tweaks.Set.
 */
using UnityEngine;

public class SetTweakFromAnim : StateMachineBehaviour
{
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		Tweaks.Set(this.tweakNameValue);
	}

	public string tweakNameValue;
}
