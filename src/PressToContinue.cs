/*
 * Shows the child text only while TWK.PressToContinue is 1 and pulses its alpha between 0.2 and
 * 1.0.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PressToContinue : MonoBehaviour
{
	private void OnValidate()
	{
		if (this.text == null)
		{
			this.text = base.GetComponentInChildren<TMP_Text>();
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (TWK.PressToContinue == 1)
		{
			this.text.enabled = true;
			Color color = this.text.color;
			// Real time keeps the pulse running at zero time scale; sin(2t) repeats about every
			// 3.14 seconds.
			color.a = 0.6f + 0.4f * Mathf.Sin(Time.realtimeSinceStartup * 2f);
			this.text.color = color;
			return;
		}
		this.text.enabled = false;
	}

	public TMP_Text text;
}
