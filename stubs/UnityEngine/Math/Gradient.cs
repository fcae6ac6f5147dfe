// Stand-in for UnityEngine.Gradient, UnityEngine.GradientColorKey and UnityEngine.GradientAlphaKey.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey(Color col, float time)
		{
			color = col;
			this.time = time;
		}
	}

	[Serializable]
	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;

		public GradientAlphaKey(float alpha, float time)
		{
			this.alpha = alpha;
			this.time = time;
		}
	}

	// Blend mode: colour and alpha keys are each interpolated linearly and held past the end keys.
	[Serializable]
	public class Gradient
	{
		GradientColorKey[] m_ColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		GradientAlphaKey[] m_AlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		/// <summary>
		/// Nothing shown here sets the keys, so with the default keys this gives opaque white;
		/// Unity's Gradient takes keys through SetKeys, colorKeys and alphaKeys.
		/// </summary>
		public Color Evaluate(float time)
		{
			Color c = Color.white;
			int n = m_ColorKeys.Length;
			if (n > 0)
			{
				if (time <= m_ColorKeys[0].time)
				{
					c = m_ColorKeys[0].color;
				}
				else if (time >= m_ColorKeys[n - 1].time)
				{
					c = m_ColorKeys[n - 1].color;
				}
				else
				{
					int i = 0;
					while (time >= m_ColorKeys[i + 1].time)
					{
						i++;
					}
					float t = (time - m_ColorKeys[i].time) / (m_ColorKeys[i + 1].time - m_ColorKeys[i].time);
					c = Color.Lerp(m_ColorKeys[i].color, m_ColorKeys[i + 1].color, t);
				}
			}
			float alpha = 1f;
			int m = m_AlphaKeys.Length;
			if (m > 0)
			{
				if (time <= m_AlphaKeys[0].time)
				{
					alpha = m_AlphaKeys[0].alpha;
				}
				else if (time >= m_AlphaKeys[m - 1].time)
				{
					alpha = m_AlphaKeys[m - 1].alpha;
				}
				else
				{
					int i = 0;
					while (time >= m_AlphaKeys[i + 1].time)
					{
						i++;
					}
					float t = (time - m_AlphaKeys[i].time) / (m_AlphaKeys[i + 1].time - m_AlphaKeys[i].time);
					alpha = Mathf.Lerp(m_AlphaKeys[i].alpha, m_AlphaKeys[i + 1].alpha, t);
				}
			}
			return new Color(c.r, c.g, c.b, alpha);
		}
	}
}
