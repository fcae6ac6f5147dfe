using System.Linq;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// What the HullabalooLibrary prefab holds, as the Persistent root's spawn would: Hullabaloo with
/// its three mixer groups and its two listeners, and one NoiseGroup a sound (named by its id) with
/// one Noise, whose clip is the id in lower case. The library comes back inactive, so that a test
/// can add to it before it wakes.
/// </summary>
public static class SoundScene
{
	public static GameObject Library(params string[] ids)
	{
		GameObject lib = new GameObject("HullabalooLibrary");
		lib.SetActive(false);
		Hullabaloo hb = lib.AddComponent<Hullabaloo>();
		hb.audioSourceCount = 8;
		hb.noiseSourceCount = 8;
		hb.musicMixer = new AudioMixerGroup();
		hb.gameMixer = new AudioMixerGroup();
		hb.uiMixer = new AudioMixerGroup();
		hb.liveListener = Child(lib, "Listener").AddComponent<AudioListener>();
		hb.altListener = Child(lib, "AltListener").AddComponent<AudioListener>();
		foreach (string id in ids)
		{
			GameObject group = Child(lib, id);
			Noise noise = Child(group, id + " (1)").AddComponent<Noise>();
			noise.clip = new AudioClip { name = id.ToLower() };
			group.AddComponent<NoiseGroup>().noises = new[] { noise };
		}
		return lib;
	}

	public static NoiseGroup Group(GameObject lib, string id)
	{
		return lib.transform.Find(id).GetComponent<NoiseGroup>();
	}

	/// <summary>
	/// The pooled AudioSource that is playing the clip, or null.
	/// </summary>
	public static AudioSource Playing(string clip)
	{
		return Object.FindObjectsOfType<AudioSource>().FirstOrDefault(s => s.isPlaying && s.clip.name == clip);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent.transform, false);
		return g;
	}
}
