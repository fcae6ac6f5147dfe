using UnityEngine;

// PRETTY simplified version of an AudioSource replacement that passes straight through to Hullabaloo
public class NoiseMaker : MonoBehaviour {
	public string noise;

	public bool playOnAwake = true;

	public float volume = 1f;

	public float parameter;

	public float ramp;

	public Vector2 rangeModifier = Vector2.one;

	[SerializeReference]
	NoiseHandle handle;
	
	bool playOnEnable;
	
	void OnValidate() {
		// If an AudioSource has gotten its grubby little mitts on us, take some stuff from that too
		AudioSource audioSource = GetComponent<AudioSource>();
		if (audioSource) {
			// Copies the AudioSource settings on every editor validation, overwriting edits made
			// here.
			volume = audioSource.volume;
			playOnAwake = audioSource.playOnAwake;
			enabled = audioSource.enabled;
		}
	}

	void Start() {
		handle = NoiseHandle.Obtain(gameObject, noise, false).Track(transform).Volume(volume).SetParameter(parameter).ModRange(rangeModifier);

		// Marked here so later re-enables replay the sound; OnEnable runs before Start, so the
		// first play happens here.
		if (playOnAwake) {
			playOnEnable = true;
			handle.Play().Ramp(ramp);
		}
	}

	public void Stop() {
		if (handle != null) {
			handle.Stop();
		}
	}
	
	void OnEnable() {
		if (playOnEnable) {
			Debug.Log("Playing: " + noise);
			handle.Play().Ramp(ramp);
		}
	}
	
	void OnDisable() {
		if (handle != null) {
			handle.Stop();
		}
	}
	
	void LateUpdate() {
		if (handle != null) {
			handle.Volume(volume).SetParameter(parameter);
		}
		
		// Set each frame so a disabled-then-enabled object replays only when playOnAwake is on.
		playOnEnable = playOnAwake;
	}
}
