using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RaceCard : MonoBehaviour
{
	private void Start()
	{
		// The animator is set on Start, then again only when state changes, so it is not reset
		// each frame.
		this.stateAnim.SetInteger("State", (int)this.state);
		this.cachedState = this.state;
	}

	private void Update()
	{
		if (this.cachedState != this.state)
		{
			this.stateAnim.SetInteger("State", (int)this.state);
			this.cachedState = this.state;
		}
	}

	public Animator stateAnim;

	public RaceCard.State state;

	private RaceCard.State cachedState;

	/// <summary>
	/// The enum order gives the integers the animator's State parameter sees; reordering changes
	/// which animation plays.
	/// </summary>
	public enum State
	{
		Raced,
		Current,
		Upcoming,
		Selected,
		Unselected
	}
}
