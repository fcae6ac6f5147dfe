using UnityEngine;

public class AnimOnEnable : MonoBehaviour 
{
	// MAKE SURE ANIM NAMES DON'T CLASH WITH BUILT IN PARAMS!

	// Just a convenient plug and play thing to auto-play an animation 
	// On enable
	public Animator animator;
	/// <summary>
	/// Runs in the editor only, so the animator is bound while editing, not at runtime.
	/// </summary>
	void OnValidate()
	{
		animator = GetComponent<Animator>();
	}

	public string animToPlay = "";
	public string trigger = "";
	public string boolToSet = "";
	string debugBoolToSet = "";

	void OnEnable()
	{
		if(animToPlay != "") animator.Play(animToPlay);
		if(trigger != "") animator.SetTrigger(trigger);
		if(boolToSet != "") animator.SetBool(boolToSet, true);
	}

	public void Play(string anim) 
	{ 
		if(gameObject.activeInHierarchy) 
			animator.Play(anim); 
		// The request is stored so OnEnable replays it if the object is inactive now.
		animToPlay = anim;
	}

	public void SetBool(string param) 
	{ 
		if(gameObject.activeInHierarchy) 
			animator.SetBool(param, true); 
		// Nothing in the shown code reads debugBoolToSet.
		debugBoolToSet = param;
		boolToSet = param;
	}
	
	public void SetTrigger(string trig) 
	{  
		if(gameObject.activeInHierarchy) 
			animator.SetTrigger(trig); 
		trigger = trig;
	}

}
