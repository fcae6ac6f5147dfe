/*
 * Each LateUpdate keeps the button's Animator in Selected or Normal to match whether the tweak's
 * string equals value. It switches only from those two states, so any other state plays out
 * untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoSelect : MonoBehaviour 
{
	public string tweak;
	public string value;
	public Button button;

	void OnValidate()
	{
		if(button == null) button = GetComponent<Button>();
	}

	void Start () 
	{
		
	}
	
	void LateUpdate ()
	{
		// A missing tweak reads as an empty string, so an empty value counts as a match then.
		bool shouldBeSelected = Tweaks.AsString(tweak) == value;

		AnimatorStateInfo ani = button.animator.GetCurrentAnimatorStateInfo(0);
		if(ani.IsName("Selected"))
		{
			if(!shouldBeSelected)
			{
				button.animator.Play("Normal");
			}
		}
		else if(ani.IsName("Normal"))
		{
			if(shouldBeSelected)
			{
				button.animator.Play("Selected");
			}

		}
	}
}
