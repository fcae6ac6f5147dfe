/*
 * Wraps a pooled noise source behind a chainable handle that caches its settings, so they outlive
 * the source being stopped or reassigned and are applied again whenever a noise is fetched. All
 * handles sit in one static linked list split by a sentinel node: handles after it are in use,
 * handles before it are free for reuse. Obtain moves a free or new handle just after the sentinel,
 * Release only clears the owner, and ShelveOrphans later decays ownerless handles and moves them
 * back before the sentinel. The sentinel doubles as the shared one-shot handle behind OneShot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class NoiseHandle
{
	[SerializeReference]
	public NoiseSource source;
	private GameObject owner;
	/// <summary>
	/// The source's key, copied when the source was attached; Valid compares it so that a source
	/// since handed to another noise no longer counts as this handle's.
	/// </summary>
	private int key;
	private string cachedNoise;
	private float cachedPitch;
	private float cachedPan;
	private float cachedVolume;
	private Vector3 cachedPosition;
	private Vector3 cachedOffset;
	private bool cachedLocal;
	private Transform cachedTrack;
	/// <summary>
	/// Set by Repeat and cleared by Play, Stop and the Decay calls; while set, ShelveOrphans
	/// restarts the noise whenever it is not playing.
	/// </summary>
	private bool autoRepeat;
	private bool persistent;
	private static NoiseHandle fireAndForget;
	private static LinkedList<NoiseHandle> pool;
	/// <summary>
	/// Sentinel node holding fireAndForget; everything before it is free, everything after it is in
	/// use.
	/// </summary>
	private static LinkedListNode<NoiseHandle> root;

	static NoiseHandle()
	{
		pool = new LinkedList<NoiseHandle>();
		pool.AddFirst(fireAndForget = new NoiseHandle());
		root = pool.First;
	}

	/// <summary>
	/// Meant to be called periodically. The returned count includes handles shelved during this
	/// pass, and allocated is pool.Count, which includes the sentinel, so one in-use and two free
	/// handles give allocated 4 and a return of 1.
	/// </summary>
	public static int ShelveOrphans(ref int allocated)
	{
		allocated = pool.Count;
		int active = 0;
		for(LinkedListNode<NoiseHandle> node = root.Next; node != null;)
		{
			++active;
			// The next node is read before any move, because shelving relinks releaseNode before
			// root.
			var releaseNode = node;
			node = node.Next;
			if(releaseNode.Value.owner == null)
			{
				pool.Remove(releaseNode);
				// Orphans fade over half a second rather than cutting off, then become free for
				// Obtain.
				if(releaseNode.Value.Valid())
					releaseNode.Value.Decay(0.5f);
				pool.AddBefore(root, releaseNode);
			}
			else if(releaseNode.Value.autoRepeat && !releaseNode.Value.Playing())
			{
				releaseNode.Value.Play();
				// Play clears autoRepeat, so it is set again to keep the restart going on later
				// passes.
				releaseNode.Value.autoRepeat = true;
			}
		}
		return active;
	}

	private NoiseHandle()
	{
		Reset();
	}

	private NoiseHandle(NoiseHandle other)
	{
		source = null;
		owner = null;
		cachedNoise = other.cachedNoise;
		cachedPitch = other.cachedPitch;
		cachedPan = other.cachedPan;
		cachedVolume = other.cachedVolume;
		cachedTrack = other.cachedTrack;
		cachedLocal = other.cachedLocal;
		cachedOffset = other.cachedOffset;
		cachedPosition = other.cachedPosition;
	}

	private void Reset()
	{
		source = null;
		owner = null;
		cachedNoise = "";
		cachedPitch = 1;
		cachedPan = 0;
		cachedVolume = 1;
		cachedTrack = null;
		cachedLocal = false;
		cachedOffset = Vector3.zero;
		cachedPosition = Vector3.zero;
		autoRepeat = false;
	}

	public static NoiseHandle Obtain(GameObject go, bool persistent = false)
	{
		NoiseHandle handle;
		// Reuses the free handle nearest the sentinel, else allocates; either way the handle lands
		// directly after root.
		if(root.Previous != null)
		{
			var node = root.Previous;
			handle = node.Value;
			pool.Remove(node);
			pool.AddAfter(root, node);
		}
		else
		{
			handle = new NoiseHandle();
			pool.AddAfter(root, handle);
		}
		handle.Initialise(go);
		handle.persistent = persistent;
		return handle;
	}

	/// <summary>
	/// Stops sound only; the handles keep their owner and stay in the in-use part of the list.
	/// </summary>
	public static void ReleaseNonPersistentSources()
	{
		for(LinkedListNode<NoiseHandle> node = root.Next; node != null; node = node.Next)
		{
			if(!node.Value.persistent)
				node.Value.Stop();
		}
	}

	private void Initialise(GameObject go)
	{
		Reset();
		owner = go;
	}

	/// <summary>
	/// Only marks the handle ownerless; ShelveOrphans does the actual shelving.
	/// </summary>
	public void Release()
	{
		owner = null;
	}

	public static NoiseHandle Obtain(GameObject go, string id, bool persistent = false)
	{
		NoiseHandle handle;
		if(root.Previous != null)
		{
			var node = root.Previous;
			handle = node.Value;
			pool.Remove(node);
			pool.AddAfter(root, node);
		}
		else
		{
			handle = new NoiseHandle();
			pool.AddAfter(root, handle);
		}
		handle.Initialise(go);
		handle.persistent = persistent;
		handle.cachedNoise = id;
		handle.source = Hullabaloo.Noise(id);
		// The handle is still returned, invalid, with the id cached, so a later Play tries the
		// lookup again.
		if(handle.source == null)
		{
			Debug.LogWarning("Unable to find noise: " + id);
			return handle;
		}
		handle.key = handle.source.key;
		return handle;
	}

	public static NoiseHandle OneShot(string id)
	{
		// Configures the shared sentinel handle; calling Play on it resets it and returns null, so
		// the result should not be kept.
		return fireAndForget.Noise(id);
	}

	public NoiseHandle Noise(string id)
	{

		if(Valid())
			Stop();
		source = Hullabaloo.Noise(id);
		cachedNoise = id;
		// Cached settings from earlier setter calls are pushed onto the fresh source, and it
		// starts at the tracked transform if there is one, else at the cached position.
		if(source)
		{
			source.volume = cachedVolume;
			source.pan = cachedPan;
			source.pitch = cachedPitch;
			source.track = cachedTrack;
			source.offset = cachedOffset;
			source.offsetLocal = cachedLocal;
			source.transform.position = (cachedTrack != null) ? cachedTrack.position : cachedPosition;
			key = source.key;
		}
		else
		{
			key = -1;
		}
		return this;
	}

	public NoiseHandle Duck(float duck, float duration)
	{
		if(Valid())
		{
			source.duckDuration = duration;
			source.duck = duck;
		}
		return this;
	}

	public NoiseHandle Pitch(float p)
	{
		cachedPitch = p;
		if(Valid())
			source.pitch = p;
		return this;
	}

	public NoiseHandle Pan(float p)
	{
		cachedPan = p;
		if(Valid())
			source.pan = p;
		return this;
	}

	public float GetTotalDuration()
	{
		if(Valid())
			return source.GetTotalDuration();
		return 0;
	}

	public float GetPitch()
	{
		if(Valid())
			return source.pitch;
		return cachedPitch;
	}

	public float GetPan()
	{
		if(Valid())
			return source.pan;
		return cachedPan;
	}

	public NoiseHandle Volume(float v)
	{
		// Out-of-range input is clamped before caching, for example 1.4 becomes 1 and -0.2 becomes
		// 0.
		v = Mathf.Clamp01(v);
		cachedVolume = v;
		if(Valid())
			source.volume = v;
		return this;
	}

	public float GetVolume()
	{
		if(Valid())
			return source.volume;
		return cachedVolume;
	}

	public NoiseHandle Track(Transform t)
	{
		// This overload also clears any offset left by the three-argument Track.
		cachedOffset = Vector3.zero;
		cachedLocal = false;
		cachedTrack = t;
		if(Valid())
			source.Track(t);
		return this;
	}

	public NoiseHandle Track(Transform t, Vector3 offset, bool local)
	{
		cachedOffset = offset;
		cachedLocal = local;
		cachedTrack = t;
		if(Valid())
			source.Track(t, offset, local);
		return this;
	}

	public Transform Tracking(Transform t)
	{
		if(Valid())
			return source.track;
		return null;
	}

	public NoiseHandle ModRange(Vector2 m)
	{
		if(Valid())
			source.ModRange(m);
		return this;
	}

	public NoiseHandle Place(Vector3 p)
	{
		cachedPosition = p;
		// Placing at a fixed point drops tracking, so a later Noise uses this position.
		cachedTrack = null;
		if(Valid())
			source.Place(p);
		return this;
	}

	public Vector3 Position()
	{
		if(Valid())
			return source.transform.position;
		return Vector3.zero;
	}

	public NoiseHandle Repeat()
	{
		autoRepeat = true;
		return this;
	}

	public NoiseHandle Play()
	{
		autoRepeat = false;
		if(!Valid())
			Noise(cachedNoise);
		if(Valid())
		{
			// A looping noise without an owner would never be shelved and stopped, so it is
			// refused.
			if(owner == null && source.looped)
				Debug.LogError("Attempting to play an unattended looping Noise.");
			else
				source.Play();
		}
		// The one-shot handle is reset right after playing so the next OneShot starts from
		// defaults; repeats play on a copy driven by a coroutine.
		if(this == fireAndForget) // Is this the one-shot NoiseHandle factory object?
		{
			// Do we need to spin up a coroutine to play repeats?
			if(Valid() && source.noises.repetitions > 1)
				Hullabaloo.inst.StartCoroutine(RepeatAtIntervals(this));
			Reset();
			return null;
		}
		return this;
	}

	private IEnumerator RepeatAtIntervals(NoiseHandle templateHandle)
	{
		// The copy has no owner or source, so each Play fetches the cached noise afresh with the
		// template's cached settings.
		var localHandle = new NoiseHandle(templateHandle);
		NoiseGroup ng = templateHandle.source.noises;
		// Starts at 1 because the first play already happened: with repetitions 3, it waits and
		// plays twice more.
		int repetitions = 1;
		while(repetitions < ng.repetitions)
		{
			repetitions++;

			yield return new WaitForSeconds(ng.repetitionInterval);

			localHandle.Play();
		}
	}

	public bool Playing()
	{
		if(!Valid())
			return false;
		return !source.paused;
	}

	public string GetNoiseID() { return cachedNoise; }

	public NoiseHandle Pause()
	{
		if(Valid())
			source.Pause();
		return this;
	}

	public NoiseHandle Resume()
	{
		if(Valid())
			source.Resume();
		return this;
	}

	public NoiseHandle Stop()
	{
		autoRepeat = false;
		if(Valid())
		{
			source.Stop();
			source = null;
			key = -1;
		}
		return this;
	}

	public NoiseHandle Loop(bool l)
	{
		if(l && owner == null)
			Debug.LogError("Attempting to force loop an unattended Noise.");
		else
		{
			if(Valid())
				source.looped = l;
		}
		return this;
	}

	public bool Looping()
	{
		return Valid() && source.looped;
	}

	public float GetParameter()
	{
		if(Valid())
			return source.parameter;
		return 0f;
	}

	public NoiseHandle SetParameter(float p)
	{
		if(Valid())
			source.parameter = p;
		return this;
	}

	public NoiseHandle Decay(float duration)
	{
		autoRepeat = false;
		if(Valid())
		{
			// A paused source is stopped at once; a non-looping one with zero duration is left to
			// finish by itself; in every case the handle detaches.
			if(source.paused)
				source.Stop();
			else if(source.looped || duration > 0)
				source.Decay(duration);
			source = null;
			key = -1;
		}
		return this;
	}

	public NoiseHandle Ramp(float duration)
	{
		if(Valid())
			source.Ramp(duration);
		return this;
	}

	public NoiseHandle DecayAfter(float delay, float duration = 0f)
	{
		if(Valid())
		{
			if(source.paused)
				source.Stop();
			else if(source.looped || duration > 0)
				source.DecayAfter(delay, duration);
			source = null;
			key = -1;
		}
		return this;
	}

	public bool Valid()
	{
		// The key check makes a handle invalid once its source has been reused for a different
		// noise.
		if(!source) return false;
		if(source.key != key) return false;
		return true;
	}
}
