/*
 * Shows a relationship value as a gradient colour, an emotion string and one of three emote
 * objects. It also plays an animator clip, either for the sign of the happiness trajectory or once
 * when the value moves away from DisplayedHappiness.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RelationshipFeed : Feed
{
	private void OnEnable()
	{
		// Set to -10000 so the first Refresh after enabling sees a different trajectory and
		// replays its clip.
		this.shownTrajectory = -10000f;
	}

	public override void Refresh()
	{
		float num = this.content.AsFloat();
		this.background.color = ColoursAndGradients.RelationshipGradient(num);
		this.text.text = this.content["EmotionString"].ToString();
		// Thresholds are strict: 0.7 shows happy, -0.7 shows sad, and exactly 0.5 stays neutral.
		bool flag = num > 0.5f;
		bool flag2 = num < -0.5f;
		if (this.happyEmote)
		{
			this.happyEmote.SetActive(flag);
		}
		if (this.sadEmote)
		{
			this.sadEmote.SetActive(flag2);
		}
		if (this.neutralEmote)
		{
			this.neutralEmote.SetActive(!(flag | flag2));
		}
		if (this.animator)
		{
			if (this.showTrajectory)
			{
				float @float = this.content["HappinessTrajectory"].ToFloat();
				if (@float != this.shownTrajectory)
				{
					if (@float > 0f)
					{
						this.animator.Play("Relationship_POS_Loop");
					}
					else if (@float < 0f)
					{
						this.animator.Play("Relationship_NEG_Loop");
					}
					else
					{
						this.animator.Play("Empty");
					}
					this.shownTrajectory = @float;
					return;
				}
			}
			else
			{
				float float2 = this.content["DisplayedHappiness"].ToFloat();
				if (float2 < num)
				{
					this.animator.Play("Relationship_POS");
					// Writing the value back makes the clip play once per change rather than on
					// every Refresh.
					this.content.boxedContext["DisplayedHappiness"] = num;
					return;
				}
				if (float2 > num)
				{
					this.animator.Play("Relationship_NEG");
					this.content.boxedContext["DisplayedHappiness"] = num;
				}
			}
		}
	}

	public Image background;

	public TMP_Text text;

	public Animator animator;

	public bool showTrajectory;

	private float shownTrajectory;

	public GameObject happyEmote;

	public GameObject neutralEmote;

	public GameObject sadEmote;
}
