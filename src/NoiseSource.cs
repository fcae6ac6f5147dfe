using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One playing instance of a NoiseGroup, pooled by Hullabaloo and driven through NoiseHandle. It
/// borrows AudioSources from Hullabaloo when played (one, or one per noise when parameterised),
/// follows its tracked transform, and goes back to the pool when stopped, when a decay ends or
/// when a one-shot finishes. key changes on every release, so handles holding the old key lose
/// control. paused is true until Play and while paused.
/// </summary>
public class NoiseSource : MonoBehaviour
{
	public NoiseGroup noises;
	public List<AudioSource> sources = new List<AudioSource>();
	public int key;

	[Header("Controls")]
	public float volume = 1f;
	public float pitch = 1f;
	public float pan;
	public float parameter;
	public bool looped;
	public bool paused = true;
	public Vector2 rangeModifier = Vector2.one;

	[Header("Placement")]
	public Transform track;
	public Vector3 offset;
	public bool offsetLocal;

	[Header("Music Ducking")]
	public float duck;
	public float duckDuration;

	[Header("Instance Limiting")]
	// Group volume times this play's random variant, read by Hullabaloo when ranking instances.
	public float volumeModifier = 1f;
	public float distance;
	public float significance;
	// The share Hullabaloo allows this frame, and the share applied, which eases toward it so a
	// culled instance fades rather than cuts.
	public float instanceLimitedVolume = 1f;
	public float instanceLimitedVolumeTarget = 1f;

	int current;
	float pitchModifier = 1f;
	float rampDuration;
	float rampElapsed;
	bool decaying;
	float decayDelay;
	float decayDuration;
	float decayElapsed;
	float duckTimer;

	bool Parameterised { get { return noises.usage == NoiseGroup.Usage.Parameterised; } }

	/// <summary>
	/// Takes on a group with default controls and picks the noise it will play: the next one for
	/// Sequential (a sequential group's lastPlayed counts one past its last, so a fresh group
	/// starts with its first), a random one other than the last for Random.
	/// </summary>
	public void Noise(NoiseGroup group)
	{
		noises = group;
		volume = 1f;
		pitch = 1f;
		pan = 0f;
		parameter = 0f;
		looped = group.looped;
		paused = true;
		rangeModifier = Vector2.one;
		track = null;
		offset = Vector3.zero;
		offsetLocal = false;
		duck = group.duckMusic;
		duckDuration = group.duckDuration;
		rampDuration = 0f;
		decaying = false;

		if (group.usage == NoiseGroup.Usage.Sequential)
		{
			current = group.lastPlayed % group.Count;
		}
		else if (group.usage == NoiseGroup.Usage.Random && group.Count > 1)
		{
			current = Random.Range(0, group.Count - 1);
			if (current >= group.lastPlayed)
			{
				current++;
			}
		}
		else
		{
			current = 0;
		}
		group.lastPlayed = group.usage == NoiseGroup.Usage.Sequential ? current + 1 : current;
	}

	/// <summary>
	/// Starts (or restarts) the sound. With no AudioSources to be had the source is given back at
	/// once.
	/// </summary>
	public void Play()
	{
		if (sources.Count == 0)
		{
			if (!Hullabaloo.AllocateSources(this, Parameterised ? noises.Count : 1))
			{
				Stop();
				return;
			}
			for (int i = 0; i < sources.Count; i++)
			{
				sources[i].clip = (Parameterised ? noises[i] : noises[current]).clip;
				sources[i].outputAudioMixerGroup = noises.mixer;
				sources[i].spatialBlend = noises.threeD;
				sources[i].rolloffMode = noises.rolloffMode;
				sources[i].SetCustomCurve(AudioSourceCurveType.CustomRolloff, noises.rolloff);
			}
		}

		volumeModifier = noises.volume * (1f - Random.Range(0f, noises.randomiseVolume));
		pitchModifier = noises.pitch * (1f + Random.Range(-noises.randomisePitch, noises.randomisePitch));
		paused = false;
		rampElapsed = 0f;
		duckTimer = duckDuration > 0f ? duckDuration : GetTotalDuration();
		Apply();
		foreach (AudioSource s in sources)
		{
			s.Play();
		}
	}

	public void Pause()
	{
		foreach (AudioSource s in sources)
		{
			s.Pause();
		}
		paused = true;
	}

	public void Resume()
	{
		if (sources.Count == 0)
		{
			return;
		}
		foreach (AudioSource s in sources)
		{
			s.UnPause();
		}
		paused = false;
	}

	/// <summary>
	/// Silences the sound and returns it and its AudioSources to Hullabaloo; a second call does
	/// nothing.
	/// </summary>
	public void Stop()
	{
		if (noises == null)
		{
			return;
		}
		foreach (AudioSource s in sources)
		{
			s.Stop();
		}
		noises = null;
		paused = true;
		decaying = false;
		track = null;
		key++;
		Hullabaloo.Release(this);
	}

	/// <summary>
	/// Fades to silence over duration (at once for 0 or less), then stops.
	/// </summary>
	public void Decay(float duration)
	{
		if (duration <= 0f)
		{
			Stop();
			return;
		}
		DecayAfter(0f, duration);
	}

	public void DecayAfter(float delay, float duration)
	{
		decaying = true;
		decayDelay = delay;
		decayDuration = duration;
		decayElapsed = 0f;
	}

	/// <summary>
	/// Fades in from silence over duration, counted from the next Play when not yet playing.
	/// </summary>
	public void Ramp(float duration)
	{
		rampDuration = duration;
		rampElapsed = 0f;
	}

	public void Track(Transform t)
	{
		Track(t, Vector3.zero, false);
	}

	public void Track(Transform t, Vector3 trackOffset, bool local)
	{
		track = t;
		offset = trackOffset;
		offsetLocal = local;
		Follow();
	}

	public void Place(Vector3 p)
	{
		track = null;
		transform.position = p;
	}

	public void ModRange(Vector2 m)
	{
		rangeModifier = m;
	}

	/// <summary>
	/// Seconds the chosen noise lasts at the current pitch (the longest noise when parameterised),
	/// plus the gaps of any fire-and-forget repetitions.
	/// </summary>
	public float GetTotalDuration()
	{
		float length = 0f;
		for (int i = 0; i < noises.Count; i++)
		{
			if ((Parameterised || i == current) && noises[i].clip != null)
			{
				length = Mathf.Max(length, noises[i].clip.length / Mathf.Abs(pitch * pitchModifier * noises[i].pitch));
			}
		}
		return length + (noises.repetitions - 1) * noises.repetitionInterval;
	}

	/// <summary>
	/// Called by Hullabaloo every frame after instance limiting: runs the ramp, decay and music
	/// duck, follows the tracked transform, pushes the controls to the AudioSources, and stops a
	/// one-shot whose sources have all finished.
	/// </summary>
	public void ForceLateUpdate()
	{
		if (noises == null || sources.Count == 0)
		{
			return;
		}
		float dt = Time.unscaledDeltaTime;
		if (!paused)
		{
			rampElapsed += dt;
			if (decaying)
			{
				if (decayDelay > 0f)
				{
					decayDelay -= dt;
				}
				else
				{
					decayElapsed += dt;
				}
				if (decayDelay <= 0f && decayElapsed >= decayDuration)
				{
					Stop();
					return;
				}
			}
			if (duck > 0f && duckTimer > 0f)
			{
				duckTimer -= dt;
				Hullabaloo.DuckMusic(this);
			}
		}
		instanceLimitedVolumeTarget = Mathf.Lerp(instanceLimitedVolumeTarget, instanceLimitedVolume, 0.2f);
		Follow();
		Apply();

		if (!paused && !looped)
		{
			foreach (AudioSource s in sources)
			{
				if (s.isPlaying)
				{
					return;
				}
			}
			Stop();
		}
	}

	void Follow()
	{
		if (track != null)
		{
			transform.position = offsetLocal ? track.TransformPoint(offset) : track.position + offset;
		}
	}

	/// <summary>
	/// Parameterised noises crossfade: each is silent at or beyond its min and max and full at
	/// its peak; with a pitchReference above 0 its pitch scales with parameter / pitchReference.
	/// </summary>
	void Apply()
	{
		float envelope = rampDuration > 0f ? Mathf.Clamp01(rampElapsed / rampDuration) : 1f;
		if (decaying && decayDelay <= 0f)
		{
			envelope *= 1f - Mathf.Clamp01(decayElapsed / decayDuration);
		}
		float level = noises.mute ? 0f : volume * volumeModifier * instanceLimitedVolumeTarget * envelope;

		for (int i = 0; i < sources.Count; i++)
		{
			AudioSource s = sources[i];
			Noise n = Parameterised ? noises[i] : noises[current];
			float weight = 1f;
			float notePitch = 1f;
			if (Parameterised)
			{
				if (parameter < n.peak)
				{
					weight = Mathf.InverseLerp(n.min, n.peak, parameter);
				}
				else if (parameter > n.peak)
				{
					weight = Mathf.InverseLerp(n.max, n.peak, parameter);
				}
				if (n.pitchReference > 0f)
				{
					notePitch = parameter / n.pitchReference;
				}
			}
			s.transform.position = transform.position;
			s.volume = level * n.volume * weight;
			s.pitch = pitch * pitchModifier * n.pitch * notePitch;
			s.panStereo = pan;
			s.loop = looped;
			s.minDistance = noises.minRange * rangeModifier.x;
			s.maxDistance = noises.maxRange * rangeModifier.y;
		}
	}
}
