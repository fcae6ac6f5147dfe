/*
 * Resets the button's animator to "Normal" each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetButton : MonoBehaviour
{
	private void OnEnable()
	{
		base.GetComponent<Button>().animator.Play("Normal");
	}
}
