// Stand-in for UnityEngine.AnimationCurve and UnityEngine.Keyframe.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
			inTangent = 0f;
			outTangent = 0f;
		}

	}

	// Non-weighted cubic Hermite between keys; outside the key range the end values hold (clamp).
	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] m_Keys = new Keyframe[0];

		public AnimationCurve()
		{
		}

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		public Keyframe[] keys
		{
			get { return (Keyframe[])m_Keys.Clone(); }
			set
			{
				Keyframe[] k = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
				Keyframe[] sorted = new Keyframe[k.Length];
				int[] order = new int[k.Length];
				float[] times = new float[k.Length];
				for (int i = 0; i < k.Length; i++)
				{
					order[i] = i;
					times[i] = k[i].time;
				}
				Array.Sort(times, order);
				for (int i = 0; i < k.Length; i++)
				{
					sorted[i] = k[order[i]];
				}
				m_Keys = sorted;
			}
		}

		public int length
		{
			get { return m_Keys.Length; }
		}

		/// <summary>
		/// This always holds the end values outside the key range. Unity follows preWrapMode and
		/// postWrapMode, which clamp by default.
		/// </summary>
		public float Evaluate(float time)
		{
			int n = m_Keys.Length;
			if (n == 0)
			{
				return 0f;
			}
			if (n == 1 || time <= m_Keys[0].time)
			{
				return m_Keys[0].value;
			}
			if (time >= m_Keys[n - 1].time)
			{
				return m_Keys[n - 1].value;
			}
			int i = 0;
			while (i < n - 2 && time >= m_Keys[i + 1].time)
			{
				i++;
			}
			Keyframe k0 = m_Keys[i];
			Keyframe k1 = m_Keys[i + 1];
			float dt = k1.time - k0.time;
			if (dt <= 0f)
			{
				return k1.value;
			}
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
			{
				return k0.value;
			}
			float s = (time - k0.time) / dt;
			float s2 = s * s;
			float s3 = s2 * s;
			float h00 = 2f * s3 - 3f * s2 + 1f;
			float h10 = s3 - 2f * s2 + s;
			float h01 = -2f * s3 + 3f * s2;
			float h11 = s3 - s2;
			return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
		}
	}
}
