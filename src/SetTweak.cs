/*
 * Writes content's string value into the tweak named tweakName each time the feed refreshes.
 */
using UnityEngine;

public class SetTweak : Feed
{
	public override void Refresh()
	{
		Tweaks.Set(this.tweakName, this.content.AsString());
	}

	public string tweakName;
}
