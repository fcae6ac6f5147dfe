using UnityEngine;

/// <summary>
/// The sound of a stat bar changing: any screen sets play, and the sound plays once that frame.
/// </summary>
public class BarSFX : MonoBehaviour
{
	public static bool play;

	public string noise;

	void Update()
	{
		if (!play)
			return;
		play = false;
		if (!string.IsNullOrEmpty(noise))
			Hullabaloo.AutoPlay(noise);
	}
}
