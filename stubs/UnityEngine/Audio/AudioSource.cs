// Stand-in for UnityEngine.AudioSource, AudioClip, AudioListener and their enums: they keep the values set on them and make no sound. A played clip counts as playing until Stop, or until its length has passed when it does not loop.
using System;
using UnityEngine.Audio;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
	public enum AudioSourceCurveType { CustomRolloff = 0, SpatialBlend = 1, ReverbZoneMix = 2, Spread = 3 }

	public class AudioClip : Object
	{
		[SerializeField] float m_Length;

		/// <summary>
		/// Nothing here sets m_Length, so unless it was serialized it stays 0, and a non-looping
		/// play ends as soon as unscaled time moves on.
		/// </summary>
		public float length { get { return m_Length; } }
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] float m_Pitch = 1f;
		[SerializeField] bool m_Loop;
		[SerializeField] bool m_PlayOnAwake = true;
		[SerializeField] float m_SpatialBlend;
		[SerializeField] float m_PanStereo;
		[SerializeField] float m_MinDistance = 1f;
		[SerializeField] float m_MaxDistance = 500f;
		[SerializeField] AudioRolloffMode m_RolloffMode = AudioRolloffMode.Logarithmic;
		[SerializeField] AudioMixerGroup m_OutputAudioMixerGroup;
		[SerializeField] AnimationCurve[] m_CustomCurves = new AnimationCurve[4];

		[NonSerialized] bool playing;
		[NonSerialized] bool paused;
		[NonSerialized] float startTime;
		[NonSerialized] float pauseTime;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = Mathf.Clamp(value, -3f, 3f); } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
		public float spatialBlend { get { return m_SpatialBlend; } set { m_SpatialBlend = Mathf.Clamp01(value); } }
		public float panStereo { get { return m_PanStereo; } set { m_PanStereo = Mathf.Clamp(value, -1f, 1f); } }
		public float minDistance { get { return m_MinDistance; } set { m_MinDistance = Mathf.Max(0f, value); } }
		public float maxDistance { get { return m_MaxDistance; } set { m_MaxDistance = Mathf.Max(0f, value); } }
		public AudioRolloffMode rolloffMode { get { return m_RolloffMode; } set { m_RolloffMode = value; } }
		public AudioMixerGroup outputAudioMixerGroup { get { return m_OutputAudioMixerGroup; } set { m_OutputAudioMixerGroup = value; } }

		/// <summary>
		/// Pitch is ignored, so at pitch 2 a clip still counts as playing for its full length here,
		/// where Unity would finish it in half the time.
		/// </summary>
		float Now { get { return Time.unscaledTime; } }
		float Elapsed { get { return (paused ? pauseTime : Now) - startTime; } }

		public bool isPlaying
		{
			get
			{
				if (!playing || paused || m_Clip == null) return false;
				return m_Loop || Elapsed <= m_Clip.length;
			}
		}

		public void Play()
		{
			playing = m_Clip != null;
			paused = false;
			startTime = Now;
		}
		public void Stop()
		{
			playing = false;
			paused = false;
		}
		public void Pause()
		{
			if (!playing || paused) return;
			paused = true;
			pauseTime = Now;
		}
		public void UnPause()
		{
			if (!paused) return;
			paused = false;
			startTime += Now - pauseTime;
		}

		public void SetCustomCurve(AudioSourceCurveType type, AnimationCurve curve) { m_CustomCurves[(int)type] = curve; }
	}
}
