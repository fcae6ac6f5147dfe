// Stand-in for UnityEngine.Audio's AudioMixer and AudioMixerGroup: a mixer keeps the exposed values set on it; no sound is mixed.
using System;
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		[NonSerialized] Dictionary<string, float> exposed = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			exposed[name] = value;
			return true;
		}
		public bool GetFloat(string name, out float value) { return exposed.TryGetValue(name, out value); }
	}

	public class AudioMixerGroup : Object
	{
		[SerializeField] AudioMixer m_AudioMixer = new AudioMixer();

		public AudioMixer audioMixer { get { return m_AudioMixer; } }
	}
}
