using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Sits on or under the Tweaks singleton and holds the starting values of the tweaks, one line each
/// in the form Tweak.Export writes: "Int:(key|value)", "Delimited:(key|value)", "Float:(key|value)",
/// "String:(key|value)" or "Col:(key|value)". Tweaks.ResetAll puts them all back.
/// </summary>
public class DefaultTweaks : MonoBehaviour
{
	public List<string> defaults = new List<string>();

	/// <summary>
	/// Sets every listed tweak to its default value, creating it if it does not exist yet.
	/// Lines that are not in the export form are skipped.
	/// </summary>
	public void ApplyDefaults()
	{
		foreach (string line in defaults)
		{
			int open = line.IndexOf(":(");
			int close = line.LastIndexOf(')');
			if (open < 0 || close < open)
				continue;
			string type = line.Substring(0, open);
			string body = line.Substring(open + 2, close - open - 2);
			int bar = body.IndexOf('|');
			if (bar < 0)
				continue;
			string key = body.Substring(0, bar);
			string value = body.Substring(bar + 1);
			switch (type)
			{
				case "Int":
					Tweaks.SetInt(key, int.Parse(value));
					break;
				case "Delimited":
					Tweaks.SetInt(key, int.Parse(value));
					TWK.registry[key].MakeDelimited();
					break;
				// Export writes floats in the current culture, so they are read back in it.
				case "Float":
					Tweaks.SetFloat(key, float.Parse(value));
					break;
				case "String":
					Tweaks.SetString(key, value);
					break;
				case "Col":
					Tweaks.SetColor(key, ParseColour(value));
					break;
			}
		}
	}

	/// <summary>
	/// Reads Color.ToString's "RGBA(r, g, b, a)" form, or an HTML colour such as "#FF8000".
	/// </summary>
	static Color ParseColour(string s)
	{
		Color c;
		if (!s.StartsWith("RGBA("))
		{
			ColorUtility.TryParseHtmlString(s, out c);
			return c;
		}
		string[] parts = s.Substring(5, s.Length - 6).Split(',');
		return new Color(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture),
			float.Parse(parts[2], CultureInfo.InvariantCulture), float.Parse(parts[3], CultureInfo.InvariantCulture));
	}
}
