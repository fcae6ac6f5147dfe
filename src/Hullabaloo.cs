using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Video;
using System.Collections.Generic;

/// <summary>
/// Single scene-wide sound manager reached through the static inst; every static entry point does
/// nothing or returns null/false while inst is unset.
/// </summary>
public class Hullabaloo : MonoBehaviour {

	public static Hullabaloo inst;

	// --- Settings -------------------------------------------------------------------------------

	// Number of sources to pre-instantiate for otherwise dynamic sounds
	[Header("Settings")]
	public int audioSourceCount = 200;
	public int noiseSourceCount = 100;

	// --- Damping --------------------------------------------------------------------------------

	// Use various stacks to control the weight of the duck. Intially based on:
	// https://gamedev.stackexchange.com/questions/144167

	// (x = current, y = target, z = speed)
	static Stack<Vector3> gameDamperStack = new Stack<Vector3>();
	static Stack<Vector3> musicDamperStack = new Stack<Vector3>();
	static Stack<Vector3> uiDamperStack = new Stack<Vector3>();
	/// <summary>
	/// Each damper starts at full volume (x = y = 1), so nothing is attenuated until a Damp call
	/// sets a lower target.
	/// </summary>
	static Vector3 gameDamper = Vector3.one, musicDamper = Vector3.one, uiDamper = Vector3.one;

	// --- Listening ------------------------------------------------------------------------------

	// Listeners registered this frame
	List<Hullabalistener> sceneListeners = new List<Hullabalistener>();

	// Player listeners
	[Header("Listeners")]
	public AudioListener liveListener;
	public AudioListener altListener;
	Hullabalistener lastChosenListener;
	
	// --- Audio Sources --------------------------------------------------------------------------

	// All of the pooled AudioSources waiting to be allocated
	List<AudioSource> sources;

	// Pooled NoiseSources, and all NoiseSources
	List<NoiseSource> noiseSourcePool;
	List<NoiseSource> allNoiseSources;

	// --- Sound Library --------------------------------------------------------------------------

	// Look up for Noises by name
	public Dictionary<string, NoiseGroup> library = new Dictionary<string, NoiseGroup>();
	
	void Awake() {
		inst = this;

		// Find all children and stash them in the library
		foreach (NoiseGroup ng in GetComponentsInChildren<NoiseGroup>()) {
			// Keyed by both group name and each clip name, so a later group with a matching name
			// or clip overwrites an earlier entry.
			library[ng.name] = ng;
			// Forces at least one repetition so a zero or negative Inspector value still plays
			// once.
			ng.repetitions = Mathf.Max(ng.repetitions, 1);

			foreach (Noise n in ng.noises) {
				if (n.clip == null) {
					Debug.LogWarning("Noise " + n.name + " has not been assigned a clip!");
					continue;
				}
				library[n.clip.name] = ng;
			}
		}

		// Pre-instantiate AudioSource array
		sources = new List<AudioSource>();
		for (int i = 0; i < audioSourceCount; i++) {
			AudioSource audioSource = new GameObject("Source " + i).AddComponent<AudioSource>();
			audioSource.playOnAwake = false;
			audioSource.transform.SetParent(transform);
			sources.Add(audioSource);
		}

		// Pre-instantiate NoiseSources
		noiseSourcePool = new List<NoiseSource>();
		allNoiseSources = new List<NoiseSource>();
		for (int i = 0; i < noiseSourceCount; i++) {
			NoiseSource noiseSource = new GameObject("NoiseSource " + i).AddComponent<NoiseSource>();
			noiseSource.transform.SetParent(transform);
			noiseSourcePool.Add(noiseSource);
			allNoiseSources.Add(noiseSource);
		}
	}

	// Debug readouts
	[Header("Debug Readings")]
	public int handlesActive;
	public int handlesAllocated;

	// --- Update Loop ----------------------------------------------------------------------------

	// Update our mix groups
	[Header("Mixer Groups")]
	public AudioMixerGroup musicMixer;
	public AudioMixerGroup gameMixer, uiMixer;
	public float duckMusic;

	public Vector3 debugGameDamper, debugMusicDamper, debugUIDamper;
	public bool overrideDamping;

	/// <summary>
	/// Maps a 0..1 gain to mixer decibels with a fourth-power curve: 1 gives 0 dB, 0 gives -80 dB,
	/// 0.5 gives (0.5^4 = 0.0625) about -5 dB.
	/// </summary>
	float DBFrom01(float input) {
		input = 1f - input;
		input *= input;
		input *= input;
		return Mathf.Lerp(0f, -80f, input);
	}

	void Update() {
		// Lerp by a fixed fraction per frame, so the approach speed depends on frame rate; z = 1
		// jumps straight to the target.
		musicDamper.x = Mathf.Lerp(musicDamper.x, musicDamper.y, musicDamper.z);
		gameDamper.x = Mathf.Lerp(gameDamper.x, gameDamper.y, gameDamper.z);
		uiDamper.x = Mathf.Lerp(uiDamper.x, uiDamper.y, uiDamper.z);

		// Ducking is folded in here as (1 - duckMusic), so a full duck of 1 drives music to -80
		// dB.
		musicMixer.audioMixer.SetFloat("MusicVolume", DBFrom01(musicDamper.x * TWK.MasterVolume  * TWK.MusicVolume * (1f - duckMusic)));
		uiMixer.audioMixer.SetFloat("InterfaceVolume", DBFrom01(uiDamper.x * TWK.MasterVolume  * TWK.InterfaceVolume));
		gameMixer.audioMixer.SetFloat("GameVolume", DBFrom01(gameDamper.x * TWK.MasterVolume  * TWK.RaceVolume));
		
		// Debug count up / down
		handlesActive = NoiseHandle.ShelveOrphans(ref handlesAllocated);
		// ShelveOrphans counts up through the ref, and this decrement nets it back down over
		// frames as a debug readout.
		handlesAllocated--;

		// Readouts for damping
		if (overrideDamping) {
			musicDamper.y = debugMusicDamper.y;
			musicDamper.z = debugMusicDamper.z;
			gameDamper.y = debugGameDamper.y;
			gameDamper.z = debugGameDamper.z;
			uiDamper.y = debugUIDamper.y;
			uiDamper.z = debugUIDamper.z;
		}
		debugMusicDamper = musicDamper;
		debugUIDamper = uiDamper;
		debugGameDamper = gameDamper;
	}
	
	void LateUpdate() {
		// Damping
		duckMusic *= Mathf.Pow(0.95f, Time.unscaledDeltaTime * 60f);

		// Find the highest priority listener, and stack up any others (we want to do this even if
		// it's invalid, because we're actually liable to have none, resulting in a null)
		Hullabalistener chosenListener = null;
		int count = 0;
		foreach (Hullabalistener i in sceneListeners) {
			// Ties are counted, not replaced, so the first listener of the top priority is kept
			// and count holds how many share it.
			if (chosenListener == null || i.priority > chosenListener.priority) {
				chosenListener = i;
				count = 1;
			}
			else if (i.priority == chosenListener.priority) {
				count++;
			}
		}

		if (count > 1) {
			HandleMultiListeners(chosenListener);
		}
		else if (chosenListener) {
			HandleSingleListener(chosenListener);
		}
		// There may still have been none, but that's fine

		// Clear, ready for next frame
		sceneListeners.Clear();

		// Clear all NoiseGroup clients for instancing
		foreach (NoiseGroup ng in library.Values) {
			ng.clients.Clear();
		}

		// Stack all NoiseSource clients into their NoiseGroups
		foreach (NoiseSource ns in allNoiseSources) {
			// Only sources that currently hold AudioSources take part in instance limiting; idle
			// pooled ones are skipped.
			if (ns.noises && ns.sources.Count > 0) {
				if (ns.noises.masterInstanceGroup) {
					ns.noises.masterInstanceGroup.clients.Add(ns);
				}
				else {
					ns.noises.clients.Add(ns);
				}
				// Reset every frame so a source culled last frame gets full volume again unless
				// the limit below lowers it.
				ns.instanceLimitedVolume = 1f;
			}
		}

		// Now we can start to calculate groups with controlled instances (wrong word?).
		// BIG NOTE: noises directly on the group will have their instanceLimitedVolume controlled!
		// BIG NOTE: forceLateUpdate will still need to be called on the noises!
		float invNarrow = 1f;

		foreach (NoiseGroup ng in library.Values) {
			// An instanceLimit of 0 means unlimited; the work below only runs when the clients
			// exceed the limit.
			if (ng.instanceLimit != 0 && ng.clients.Count > ng.instanceLimit) {
				// Calculate the distance to the chosen listener for each member
				foreach (NoiseSource ns in ng.clients) {
					ns.distance = GetApparentListenerDistance(ns.transform.position);
				}

				// Sort them by significance
				switch (ng.rolloffMode) {
					case AudioRolloffMode.Custom:
						foreach (NoiseSource ns in ng.clients) {
							// Anything at or beyond the scaled max range counts as inaudible and
							// sorts last.
							if (ns.distance >= ng.maxRange * ns.rangeModifier.y) {
								ns.significance = 0f;
								continue;
							}

							ns.significance = ns.volume * ns.volumeModifier * ng.rolloff.Evaluate(ns.distance);
						}
						break;
					case AudioRolloffMode.Linear:
						foreach (NoiseSource ns in ng.clients) {
							if (ns.distance >= ng.maxRange * ns.rangeModifier.y) {
								ns.significance = 0f;
								continue;
							}
							
							// Target first, min range second, so significance rises to 1 at min
							// range and falls to 0 at max range.
							ns.significance = ns.volume * ns.volumeModifier * Mathf.InverseLerp(
								ng.maxRange * ns.rangeModifier.y,
								ng.minRange * ns.rangeModifier.x,
								ns.distance);
						}
						break;
					case AudioRolloffMode.Logarithmic:
						foreach (NoiseSource ns in ng.clients) {
							if (ns.distance >= ng.maxRange * ns.rangeModifier.y) {
								ns.significance = 0f;
								continue;
							}
							
							ns.significance = ns.volume * ns.volumeModifier * Mathf.Clamp01(
								ng.minRange / (1f + invNarrow * (ns.distance - 1f))); // Inverse distance falloff from the min range
						}
						break;
				}

				// Descending sort, so the most significant sources come first and the tail past
				// the limit is culled.
				ng.clients.Sort((a, b) => b.significance.CompareTo(a.significance));

				int tailEnd = ng.instanceLimit - 1;
				// tailEnd + 1 is always valid because clients.Count exceeds instanceLimit; tailEnd
				// > 0 keeps tailEnd - 1 valid, so a limit of 1 skips the fade.
				if (tailEnd > 0 && ng.clients[tailEnd].significance > 0f) {
					// We need to apply some smoothing to the clip now, as lerping over a hard edge
					// would lead to a very noticeable reduction in volume with no obvious cause. This
					// algorithm applies a volume reduction to the final NoiseSource that is directly
					// proportional to the Significance of +1 NoiseSource over the member that is
					// about to become cut off.
					ng.clients[tailEnd].instanceLimitedVolume = Mathf.InverseLerp(
						ng.clients[tailEnd + 1].significance,
						ng.clients[tailEnd - 1].significance,
						ng.clients[tailEnd].significance);
				}

				// If we're going over the limit, just cull the rest
				for (int i = tailEnd + 1; i < ng.clients.Count; i++) {
					ng.clients[i].instanceLimitedVolume = 0f;
				}
			}
		}
		
		// Push target updates to all NoiseSources
		foreach (NoiseSource ns in allNoiseSources) {
			// Runs after the limiting so each source picks up this frame's instanceLimitedVolume.
			ns.ForceLateUpdate();
		}
	}

	void HandleSingleListener(Hullabalistener chosen) {
		// Swaps only when the chosen listener changes or when leaving multi-listener mode, so a
		// steady listener is not toggled each frame.
		if (chosen != lastChosenListener || multiListenerMode) {
			SwapUnityListeners();
		}

		// Track through to the live listener
		multiListenerMode = false;
		multiListenerLocations.Clear();
		multiListenerLocations.Add(chosen.transform.position);
		liveListener.transform.position = chosen.transform.position;
		liveListener.transform.rotation = chosen.transform.rotation;
		lastChosenListener = chosen;
	}

	[Header("Multi Listener Mode")]
	public bool multiListenerMode;

	/// <summary>
	/// With tied listeners, the active AudioListener is parked at the origin and distances use the
	/// nearest tied listener position instead.
	/// </summary>
	void HandleMultiListeners(Hullabalistener chosen) {
		// Try to swap the unity listeners if we've only just started multi-listening
		if (!multiListenerMode) {
			SwapUnityListeners();
		}

		// Remove the 'live' listener from the running since we're not in Unity's good books
		multiListenerMode = true;
		liveListener.transform.position = Vector3.zero;
		liveListener.transform.rotation = Quaternion.identity;

		// Stack up all chosen locations
		multiListenerLocations.Clear();
		foreach (Hullabalistener listener in sceneListeners) {
			if (listener.priority == chosen.priority) {
				multiListenerLocations.Add(listener.transform.position);
			}
		}
	}

	/// <summary>
	/// Returns float.MaxValue's square root when no locations are stored, which makes every source
	/// count as out of range.
	/// </summary>
	public float GetApparentListenerDistance(Vector3 to) {
		float closest = float.MaxValue;
		for (int i = 0; i < multiListenerLocations.Count; i++) {
			closest = Mathf.Min(closest, (to - multiListenerLocations[i]).sqrMagnitude);
		}
		return Mathf.Sqrt(closest);
	}

	/// <summary>
	/// Two AudioListeners are alternated so exactly one is enabled at a time; both fields must be
	/// assigned.
	/// </summary>
	void SwapUnityListeners() {
		AudioListener swap = altListener;
		altListener = liveListener;
		liveListener = swap;
		liveListener.enabled = true;
		altListener.enabled = false;
	}

	// Fetch sources for a NoiseSource
	public static bool AllocateSources(NoiseSource ns, int count) {
		return inst && inst._AllocateSources(ns, count);
	}

	bool _AllocateSources(NoiseSource ns, int count) {
		// All-or-nothing: a request larger than the pool gets nothing rather than a partial set.
		if (sources.Count < count) {
			return false;
		}
		if (ns.sources.Count > 0) {
			Debug.LogError("Noise source requesting audiosources when it already has some.", ns);
			return false;
		}
		for (int i = 0; i < count; i++) {
			ns.sources.Add(sources[i]);
		}
		// Taken from the front of the list; released sources are appended at the back.
		sources.RemoveRange(0, count);
		return true;
	}
	
	// Release a source from a NoiseSource
	public static void Release(NoiseSource ns) {
		if (inst) inst._Release(ns);
	}
	
	/// <summary>
	/// Returns both the AudioSources and the NoiseSource itself to their pools; calling it twice
	/// for one source would pool it twice.
	/// </summary>
	void _Release(NoiseSource ns) {
		// First turn them off
		foreach (AudioSource s in ns.sources) {
			s.Stop();
			sources.Add(s);
		}
		ns.sources.Clear();
		noiseSourcePool.Add(ns);
	}
	
	// Find a noise source
	public static NoiseSource Noise(string id) {
		if (inst) {
			return inst._Noise(id);
		}
		Debug.Log("Hullabaloo not ready to make noise.");
		return null;
	}
	
	NoiseSource _Noise(string id) {
		NoiseGroup clip;
		if (library.TryGetValue(id, out clip)) {
			// Reuse a pooled unit if we have one
			if (noiseSourcePool.Count > 0) {
				// Pop the last element
				NoiseSource result = noiseSourcePool[noiseSourcePool.Count - 1];
				noiseSourcePool.RemoveAt(noiseSourcePool.Count - 1);
				// Both current and target reset so a reused source does not fade in from its
				// previous culled volume.
				result.instanceLimitedVolume = 1f;
				result.instanceLimitedVolumeTarget = 1f;
				result.Noise(clip);
				return result;
			}
			Debug.LogError("Sound pool has run out of noise sources.");
		}
		return null;
	}

	// Cause a duck to happen (i.e. some music to get reduced)
	public static void DuckMusic(NoiseSource ns) {
		if (inst) {
			inst._DuckMusic(ns);
		}
	}

	void _DuckMusic(NoiseSource ns) {
		// Only raises the duck; a weaker request than the current duck is ignored.
		float ducking = ns.volume * ns.duck;
		if (ducking <= duckMusic) {
			return;
		}

		AudioMixerGroup mixer = ns.noises.mixer;
		if (mixer == musicMixer) {
			return;
		}
		// Scaled down when the player keeps race sound quieter than music, e.g. race 0.5 and music
		// 1 halve the duck.
		if (mixer == gameMixer && TWK.RaceVolume < TWK.MusicVolume) {
			ducking *= TWK.RaceVolume / TWK.MusicVolume;
		}
		if (mixer == uiMixer && TWK.InterfaceVolume < TWK.MusicVolume) {
			ducking *= TWK.InterfaceVolume / TWK.MusicVolume;
		}
		if (ducking <= duckMusic) {
			return;
		}
		
		if (ns.noises.threeD > 0f) {
			// Uses the first AudioSource, so a 3D noise must hold at least one source when it
			// ducks.
			float distance = (ns.sources[0].transform.position - liveListener.transform.position).magnitude;
			ducking *= Mathf.Clamp01(Mathf.InverseLerp(ns.noises.maxRange, ns.noises.minRange, distance));
		}

		if (ducking > duckMusic) {
			duckMusic = Mathf.Clamp01(ducking);
		}
	}

	// --- Debug Utilities ------------------------------------------------------------------------

	public static void AutoPlay(string id) {
		NoiseHandle.OneShot(id).Play();
	}

	public static void AutoPlay(string id, Vector3 position) {
		NoiseHandle.OneShot(id).Place(position).Play();
	}

	public static void AutoPlay(string id, Transform t) {
		NoiseHandle.OneShot(id).Track(t).Play();
	}

	public static void DampMusic(float level, float rate = 0.1f) {
		musicDamper.y = level;
		musicDamper.z = rate;
	}

	public static void DampGame(float level, float rate = 0.1f) {
		// Discards any pushed levels, so a later DampGamePop has nothing to restore.
		gameDamperStack.Clear();
		gameDamper.y = level;
		gameDamper.z = rate;
	}
	public static void DampGamePush(float level, float rate = 0.1f) {
		// Pushes the full damper, current level included; Pop restores that old target with a new
		// rate.
		gameDamperStack.Push(gameDamper);
		gameDamper.y = level;
		gameDamper.z = rate;
	}
	public static void DampGamePop(float rate = 0.1f) {
		if (gameDamperStack.Count>0) {
			float current = gameDamper.x;
			gameDamper = gameDamperStack.Pop();
			gameDamper.x = current;
			gameDamper.z = rate;
		}
	}
	public static void DampUI(float level, float rate = 0.1f) {
		uiDamper.y = level;
		uiDamper.z = rate;
	}
	
	// --- Utility --------------------------------------------------------------------------------

	// Add a Hullabalistener to our collection
	public static void Listen(Hullabalistener listener) {
		if (inst) {
			inst.sceneListeners.Add(listener);
		}
	}

	public static List<Vector3> multiListenerLocations = new List<Vector3>();

	// Find either the squared distance to the listener, or the closest listener
	public static float SquaredDistanceToListener(Vector3 pos) {
		// Assumes inst is set; unlike the other static entry points it has no guard.
		if (inst.multiListenerMode) {
			float closest = float.MaxValue;
			foreach (Vector3 listenerPos in multiListenerLocations) {
				// Squared distances are compared, and the squared value is returned, to skip a
				// square root.
				float localDistance = (listenerPos - pos).sqrMagnitude;
				if (localDistance < closest) {
					closest = localDistance;
				}
			}
			return closest;
		}
		return (inst.liveListener.transform.position - pos).sqrMagnitude;
	}
}
