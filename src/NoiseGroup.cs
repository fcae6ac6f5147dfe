using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Video;
using System.Collections.Generic;

public class NoiseGroup : MonoBehaviour {

	public enum Usage {
		Sequential,
		Random,
		Parameterised
	}

	public Noise[] noises;

	// Normalised multiplier for volume, chosen and spread when played
	[Header("Adjustment Settings")]
	[Range(0f, 1f)]
	public float volume = 1f;
	[Range(0f, 5f)]
	public float pitch = 1f;

	[Header("Instance Settings")]
	public NoiseGroup masterInstanceGroup;
	public int instanceLimit;
	public bool looped;
	public float repetitionInterval;
	
	// --- Repetition Settings --------------------------------------------------------------------

	// When repeating with sequential or random, how many are needed, and by what interval
	[Header("Repetition Settings\nNB: Only used by fire-and-forget")]
	public int repetitions = 1;
	
	// --- Variant Settings -----------------------------------------------------------------------

	// Ranges to use to spread out repetitions / also simple randomisation for repeat fires
	[Header("Variant Settings")]
	public float randomisePitch;
	public float randomiseVolume;

	// --- Usage Settings -------------------------------------------------------------------------
	
	// How this NoiseGroup should be utilised
	[Header("Usage Settings")]
	public Usage usage;

	// Friendlies to pull with us when thresholding among noises
	public float blendCompensation;
	
	// --- Positional Settings --------------------------------------------------------------------
	
	// Spatial blending and 3D rolloff options
	[Header("Spacial Settings")]
	[Range(0f, 1f)]
	public float threeD = 0f;
	public float maxRange = 100f;
	public float minRange;
	public AudioRolloffMode rolloffMode = AudioRolloffMode.Linear;
	public AnimationCurve rolloff;
	public float spread = 30f;

	// --- Mixing Settings ------------------------------------------------------------------------

	// Mixer group to put it through
	[Header("Mixing Settings")]
	public AudioMixerGroup mixer;

	// Whether it should cause a ducking effect
	[Range(0f, 1f)]
	public float duckMusic;
	[Tooltip("Leave at 0 to duck for full length of clip")]
	public float duckDuration;

	// --- Debug Settings -------------------------------------------------------------------------
	
	// Readouts
	[Header("Debug Settings")]
	public bool mute;
	[HideInInspector]
	public int lastPlayed;

	// --- Client List ----------------------------------------------------------------------------

	// NoiseSources who are attached to us, so we can apply the instance count top-down
	[Header("Client List")]
	public List<NoiseSource> clients = new List<NoiseSource>();

	// --- Utility Functions ----------------------------------------------------------------------

	private void OnValidate() {
		// If it has no noises at all, add one
		if (transform.childCount == 0) {
			Noise first = new GameObject(name + " (1)").AddComponent<Noise>();
			first.transform.SetParent(transform);
		}
		
		// Find our noises
		Refresh();
	}

	public void Refresh() {
		// Includes this object and all descendants, in hierarchy order, so nested groups' noises
		// are collected too.
		noises = GetComponentsInChildren<Noise>();
	}

	/// <summary>
	/// Indexes the noises array directly; an index outside 0..Count-1 throws.
	/// </summary>
	public Noise this[int key] {
		get {
			return noises[key];
		}
	}

	public int Count {
		get {
			return noises.Length;
		}
	}
}
