using UnityEngine;

/// <summary>
/// Provides a simple UI for adjusting the current value of a tweak
/// </summary>
public class TweakAdjuster : MonoBehaviour
{
    public string tweakName; // the name of the tweak to modify
    public Vector2 limits;
    Tweak twk;

    /// <summary>
    /// The registry lookup is done once and cached.
    /// </summary>
    void ValidateTweak()
    {
        if (twk == null)
            twk = TWK.registry[tweakName];
    }

	public void Modify(float amt)
	{
        ValidateTweak();
        // limits.x is the minimum and limits.y the maximum.
        twk.Set(Mathf.Clamp(twk.AsFloat() + amt, limits.x, limits.y));
    }
}
