using System.Collections.Generic;
using System.IO;
using System.Text;
using TMPro;
using UnityEngine;

/// <summary>
/// The game's text table, read from Locale/strings.txt beside the game's dll: one "KEY=text" a
/// line, "\n" for a line break, "#" starting a comment. A tag "[KEY]" names a text; parameters
/// follow it in braces, "[KEY]{a}{b}", and fill "{0}", "{1}" in the text. A parameter that is
/// itself a tag is localised first. In a text, "{Box.Query}" (or any other non-number in braces)
/// is read through a ContextQuery, and a "[KEY]" that the table holds is replaced by its text.
/// </summary>
public static class Locale
{
	/// <summary>
	/// Keyed by the name inside the brackets. Null until the file is first needed.
	/// </summary>
	static Dictionary<string, string> strings;

	/// <summary>
	/// Every text localised from a tag, with the tag and the text it was given, so that
	/// ReparseTaggedTexts can redo them.
	/// </summary>
	static Dictionary<TMP_Text, (string tag, string shown)> tagged = new Dictionary<TMP_Text, (string tag, string shown)>(ReferenceEqualityComparer.Instance);

	static void Load()
	{
		strings = new Dictionary<string, string>();
		string path = Path.Combine(Path.GetDirectoryName(typeof(Locale).Assembly.Location), "Locale", "strings.txt");
		if (!File.Exists(path))
		{
			Debug.LogWarning("Locale: no strings at " + path);
			return;
		}
		foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
		{
			int eq = line.IndexOf('=');
			if (line.StartsWith("#") || eq <= 0)
				continue;
			strings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
		}
	}

	/// <summary>
	/// The table name of a tag: "[KEY]{x}" gives "KEY". Anything else is its own name.
	/// </summary>
	static string Name(string key)
	{
		int close = key.IndexOf(']');
		if (key.StartsWith("[") && close > 0)
			return key.Substring(1, close - 1);
		return key;
	}

	static bool IsTag(string s)
	{
		return !string.IsNullOrEmpty(s) && s[0] == '[' && s.IndexOf(']') > 0;
	}

	/// <summary>
	/// The text for a tag with its parameters filled in. A string that is not a tag comes back
	/// as it is. An unknown key gives the key itself, or "" when returnIDIfNotFound is false.
	/// </summary>
	public static string Get(this string key, bool returnIDIfNotFound = true)
	{
		return Translate(key, null, returnIDIfNotFound);
	}

	/// <summary>
	/// As Get, with parms added after any parameters the key carries in braces.
	/// </summary>
	public static string Get(string key, params object[] parms)
	{
		return Translate(key, parms, true);
	}

	/// <summary>
	/// Prefers the gender's own text, "[KEY_M]" or "[KEY_F]", and falls back to "[KEY]".
	/// </summary>
	public static string GetGendered(string key, string gender, bool returnIDIfNotFound = true)
	{
		if (!IsTag(key))
			return key;
		int close = key.IndexOf(']');
		string variant = key.Substring(0, close) + "_" + gender + key.Substring(close);
		return Translate(Exists(variant) ? variant : key, null, returnIDIfNotFound);
	}

	/// <summary>
	/// Alternative alt of a text: "[KEY_ALT2]" for alt 2, and "[KEY]" for alt 0 or when that
	/// alternative does not exist.
	/// </summary>
	public static string GetAlt(string key, int alt)
	{
		if (alt > 0 && IsTag(key))
		{
			int close = key.IndexOf(']');
			string variant = key.Substring(0, close) + "_ALT" + alt + key.Substring(close);
			if (Exists(variant))
				return Get(variant);
		}
		return Get(key);
	}

	/// <summary>
	/// The word for a character's gender, "M" or "F".
	/// </summary>
	public static string Gender(string gender)
	{
		return Get(gender == "F" ? "[GENDER_F]" : "[GENDER_M]");
	}

	/// <summary>
	/// First name then last name; just the last name when there is no first name.
	/// </summary>
	public static string FullName(string firstName, string lastName)
	{
		if (string.IsNullOrEmpty(firstName))
			return lastName;
		return firstName + " " + lastName;
	}

	/// <summary>
	/// Whether the table holds the key, given as "[KEY]" (parameters are ignored) or as a bare
	/// name.
	/// </summary>
	public static bool Exists(string key)
	{
		if (strings == null)
			Load();
		return strings.ContainsKey(Name(key));
	}

	/// <summary>
	/// Adds or replaces a text at run time, e.g. the button icons for the current controller.
	/// </summary>
	public static void Set(string key, string value)
	{
		if (strings == null)
			Load();
		strings[Name(key)] = value;
	}

	/// <summary>
	/// Localises every text under the object (inactive ones too) whose text is a tag.
	/// </summary>
	public static void LocaliseObject(this GameObject go)
	{
		foreach (TMP_Text t in go.GetComponentsInChildren<TMP_Text>(true))
			Localise(t);
	}

	/// <summary>
	/// Localises every text of every loaded object whose text is a tag.
	/// </summary>
	public static void LocaliseScene()
	{
		foreach (TMP_Text t in UnityEngine.Object.FindObjectsOfType<TMP_Text>(true))
			Localise(t);
	}

	/// <summary>
	/// Localises again every text that was localised from a tag and still shows that result,
	/// so changed texts (e.g. button icons) show. Destroyed texts are forgotten.
	/// </summary>
	public static void ReparseTaggedTexts()
	{
		foreach (TMP_Text t in new List<TMP_Text>(tagged.Keys))
		{
			if (t == null)
				tagged.Remove(t);
			else
				Localise(t);
		}
	}

	/// <summary>
	/// A text that is a tag, or still shows what its remembered tag gave, gets the tag's text
	/// and is remembered; any other text is left alone and forgotten.
	/// </summary>
	static void Localise(TMP_Text t)
	{
		string tag;
		(string tag, string shown) entry;
		if (IsTag(t.text))
			tag = t.text;
		else if (tagged.TryGetValue(t, out entry) && entry.shown == t.text)
			tag = entry.tag;
		else
		{
			tagged.Remove(t);
			return;
		}
		string shown = Get(tag);
		tagged[t] = (tag, shown);
		t.text = shown;
	}

	static string Translate(string key, object[] extra, bool returnIDIfNotFound)
	{
		if (!IsTag(key))
			return key;
		if (strings == null)
			Load();
		int close = key.IndexOf(']');
		string text;
		if (!strings.TryGetValue(key.Substring(1, close - 1), out text))
			return returnIDIfNotFound ? key : "";
		List<string> parms = ReadParams(key, close + 1);
		if (extra != null)
		{
			foreach (object o in extra)
				parms.Add(Param(o == null ? "" : o.ToString()));
		}
		return Fill(text, parms);
	}

	/// <summary>
	/// The brace groups after the tag, each to its matching brace, so a parameter may itself be
	/// a tag with parameters.
	/// </summary>
	static List<string> ReadParams(string key, int start)
	{
		List<string> parms = new List<string>();
		int depth = 0;
		int from = 0;
		for (int i = start; i < key.Length; i++)
		{
			if (key[i] == '{')
			{
				if (depth++ == 0)
					from = i + 1;
			}
			else if (key[i] == '}' && depth > 0 && --depth == 0)
				parms.Add(Param(key.Substring(from, i - from)));
		}
		return parms;
	}

	static string Param(string p)
	{
		return IsTag(p) ? Translate(p, null, true) : p;
	}

	/// <summary>
	/// Fills "{n}" with parameter n (left as it is when there is none), any other "{...}" with
	/// its context query, and a "[KEY]" the table holds with its text.
	/// </summary>
	static string Fill(string text, List<string> parms)
	{
		StringBuilder sb = new StringBuilder(text.Length);
		int i = 0;
		while (i < text.Length)
		{
			char c = text[i];
			int end = (c == '{') ? text.IndexOf('}', i) : (c == '[') ? text.IndexOf(']', i) : -1;
			if (end > i)
			{
				string inner = text.Substring(i + 1, end - i - 1);
				int n;
				if (c == '{' && int.TryParse(inner, out n))
				{
					sb.Append(n >= 0 && n < parms.Count ? parms[n] : text.Substring(i, end - i + 1));
					i = end + 1;
					continue;
				}
				if (c == '{')
				{
					sb.Append(new ContextQuery(inner).AsString());
					i = end + 1;
					continue;
				}
				if (strings.ContainsKey(inner))
				{
					sb.Append(Fill(strings[inner], new List<string>()));
					i = end + 1;
					continue;
				}
			}
			sb.Append(c);
			i++;
		}
		return sb.ToString();
	}
}
