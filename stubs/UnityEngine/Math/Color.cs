// Stand-in for UnityEngine.Color.
using System;
using System.Globalization;

namespace UnityEngine
{
	[Serializable]
	public struct Color : IEquatable<Color>
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1f;
		}

		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.921568632f, 0.0156862754f, 1f); } }
		public static Color magenta { get { return new Color(1f, 0f, 1f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		// Hue, saturation and value each in 0..1.
		public static void RGBToHSV(Color rgbColor, out float H, out float S, out float V)
		{
			float max = Math.Max(rgbColor.r, Math.Max(rgbColor.g, rgbColor.b));
			float min = Math.Min(rgbColor.r, Math.Min(rgbColor.g, rgbColor.b));
			float delta = max - min;
			V = max;
			if (max <= 0f || delta <= 0f)
			{
				H = 0f;
				S = 0f;
				return;
			}
			S = delta / max;
			float h;
			if (rgbColor.r >= max)
			{
				h = (rgbColor.g - rgbColor.b) / delta;
			}
			else if (rgbColor.g >= max)
			{
				h = 2f + (rgbColor.b - rgbColor.r) / delta;
			}
			else
			{
				h = 4f + (rgbColor.r - rgbColor.g) / delta;
			}
			h /= 6f;
			if (h < 0f)
			{
				h += 1f;
			}
			H = h;
		}

		// Hue wraps around; saturation and value are not clamped (the HDR form), alpha is 1.
		public static Color HSVToRGB(float H, float S, float V)
		{
			if (S == 0f)
			{
				return new Color(V, V, V, 1f);
			}
			float h = (H - (float)Math.Floor(H)) * 6f;
			int sector = (int)Math.Floor(h);
			float f = h - sector;
			float p = V * (1f - S);
			float q = V * (1f - S * f);
			float t = V * (1f - S * (1f - f));
			switch (sector)
			{
				case 0: return new Color(V, t, p, 1f);
				case 1: return new Color(q, V, p, 1f);
				case 2: return new Color(p, V, t, 1f);
				case 3: return new Color(p, q, V, 1f);
				case 4: return new Color(t, p, V, 1f);
				default: return new Color(V, p, q, 1f);
			}
		}

		public static bool operator ==(Color lhs, Color rhs)
		{
			float dr = lhs.r - rhs.r;
			float dg = lhs.g - rhs.g;
			float db = lhs.b - rhs.b;
			float da = lhs.a - rhs.a;
			return dr * dr + dg * dg + db * db + da * da < 9.99999944e-11f;
		}

		public static bool operator !=(Color lhs, Color rhs)
		{
			return !(lhs == rhs);
		}

		public bool Equals(Color other)
		{
			return r.Equals(other.r) && g.Equals(other.g) && b.Equals(other.b) && a.Equals(other.a);
		}

		public override bool Equals(object other)
		{
			return other is Color c && Equals(c);
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(r, g, b, a);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}
}
