/*
 * Sets one named Animator bool from UI events, with anim filled in from the same GameObject when
 * edited in the Inspector.
 */
using UnityEngine;

public class SetAnimatorBool : MonoBehaviour
{
	private void OnValidate()
	{
		if (this.anim == null)
		{
			this.anim = base.GetComponent<Animator>();
		}
	}

	/// <summary>
	/// The button argument is ignored, and both overloads set the same bool.
	/// </summary>
	public void SetBool(int button, bool value)
	{
		this.anim.SetBool(this.boolName, value);
	}

	public void SetBool(bool value)
	{
		this.anim.SetBool(this.boolName, value);
	}

	public string boolName;

	public Animator anim;
}
