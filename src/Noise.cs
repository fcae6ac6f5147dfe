using UnityEngine;

public class Noise : MonoBehaviour {

	public AudioClip clip;

	// --- Adjustment Settings --------------------------------------------------------------------

	// Normalised multipliers (a noise is max 1) for volume, etc
	[Header("Adjustment Settings")]
	[Range(0f, 1f)]
	public float volume = 1f;
	[Range(0f, 5f)]
	public float pitch = 1f;
	[Range(0f, 1f)]
	public float doppler = .5f;

	// --- Parameter Controls ---------------------------------------------------------------------

	// Only used by parameter mode, ranges to interpolate between
	[Header("Parameter Controls")]
	public float min;
	public float peak;
	public float max = 1f;
	public float pitchReference = -1f;

	/// <summary>
	/// Runs in the editor when values change, keeping the parent group's noise array current.
	/// </summary>
	private void OnValidate() {
		// Pipe any changes to parent
		NoiseGroup ng = GetComponentInParent<NoiseGroup>();
		if (ng) {
			ng.Refresh();
		}
	}
}
