using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Rewired;

/// <summary>
/// Shared helpers: value conversion, text formatting, hierarchy searches, UI text setters, the
/// float buffer that rewind snapshots are written into, and small list and maths utilities.
/// </summary>
public static class MyExtensions
{
	// --- Conversion -------------------------------------------------------------------------------

	/// <summary>
	/// Numbers are truncated toward zero, bools give 1 or 0, text is parsed, a tweak (what the Tweaks
	/// context answers) gives its value; anything else gives 0.
	/// </summary>
	public static int ToInt(this object o)
	{
		if (o is int i) return i;
		if (o is Tweak t) return t.AsInt();
		if (o is float f) return (int)f;
		if (o is double d) return (int)d;
		if (o is bool b) return b ? 1 : 0;
		if (o is string s) return s.ToInt();
		if (o is IConvertible c) return (int)c.ToDouble(CultureInfo.InvariantCulture);
		return 0;
	}

	/// <summary>
	/// Bools give 1 or 0, text is parsed, a tweak gives its value; anything else that is not a number
	/// gives 0.
	/// </summary>
	public static float ToFloat(this object o)
	{
		if (o is float f) return f;
		if (o is Tweak t) return t.AsFloat();
		if (o is int i) return i;
		if (o is double d) return (float)d;
		if (o is bool b) return b ? 1f : 0f;
		if (o is string s) return s.ToFloat();
		if (o is IConvertible c) return (float)c.ToDouble(CultureInfo.InvariantCulture);
		return 0f;
	}

	/// <summary>
	/// Whole numbers parse directly; decimal text such as "2.7" is truncated to 2.
	/// </summary>
	public static int ToInt(this string s)
	{
		int i;
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
		return (int)float.Parse(s, CultureInfo.InvariantCulture);
	}

	public static float ToFloat(this string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// --- Number and time text ---------------------------------------------------------------------

	/// <summary>
	/// Thousands separated by commas: 1250000 gives "1,250,000".
	/// </summary>
	public static string Delimit(this int i)
	{
		return i.ToString("#,0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Money as shown to the player: a dollar sign and the delimited amount, e.g. "$1,250".
	/// </summary>
	public static string ToBux(this int bux)
	{
		return (bux < 0 ? "-$" : "$") + Math.Abs((long)bux).ToString("#,0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The English suffix alone: 1 "st", 2 "nd", 3 "rd", 11 to 13 "th", 0 "th". With localise the
	/// locale table's entry for the suffix is used where it has one ("[ORDINAL_ST]" and so on).
	/// </summary>
	public static string Ordinal(this int i, bool localise = true)
	{
		int n = Math.Abs(i);
		string suffix = "th";
		if (n % 100 < 11 || n % 100 > 13)
		{
			switch (n % 10)
			{
				case 1: suffix = "st"; break;
				case 2: suffix = "nd"; break;
				case 3: suffix = "rd"; break;
			}
		}
		if (localise)
		{
			string key = "[ORDINAL_" + suffix.ToUpperInvariant() + "]";
			if (Locale.Exists(key))
				return Locale.Get(key);
		}
		return suffix;
	}

	/// <summary>
	/// The number followed by its suffix, e.g. "3rd".
	/// </summary>
	public static string WithOrdinal(this int i, bool localise = true)
	{
		return i.ToString() + i.Ordinal(localise);
	}

	/// <summary>
	/// A race position in racing shorthand: 3 gives "P3".
	/// </summary>
	public static string PlayerOrder(this int position)
	{
		return "P" + position;
	}

	/// <summary>
	/// Seconds as minutes, seconds and hundredths, e.g. 65.237 gives "1:05.24" (to the nearest
	/// hundredth). A time equal to none means "no time" and shows "-:--.--"; pass -1 where 0 is a
	/// real value, such as a winning margin.
	/// </summary>
	public static string MinutesSecondsHundredths(this float seconds, float none = 0f)
	{
		if (seconds == none)
			return "-:--.--";
		long hundredths = (long)Math.Round(Math.Abs((double)seconds) * 100.0);
		string sign = seconds < 0f ? "-" : "";
		return sign + (hundredths / 6000) + ":" + (hundredths / 100 % 60).ToString("00") + "." + (hundredths % 100).ToString("00");
	}

	// --- Localisation -----------------------------------------------------------------------------

	public static string Loc(this string key)
	{
		return Locale.Get(key);
	}

	/// <summary>
	/// Localises text that is a known key and returns any other text unchanged.
	/// </summary>
	public static string LocOrNot(this string text)
	{
		return Locale.Exists(text) ? Locale.Get(text) : text;
	}

	/// <summary>
	/// Appends each parameter in braces, the form the locale fills into its text:
	/// "[LAP_RECORD]".WithParams("1:05.23") gives "[LAP_RECORD]{1:05.23}".
	/// </summary>
	public static string WithParams(this string key, params object[] parms)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder(key);
		foreach (object p in parms)
		{
			sb.Append('{').Append(p).Append('}');
		}
		return sb.ToString();
	}

	// --- Rich text for the debug console ----------------------------------------------------------

	public static string RTGreen(string s)
	{
		return "<color=green>" + s + "</color>";
	}

	public static string RTBlue(string s)
	{
		return "<color=blue>" + s + "</color>";
	}

	public static string RTRed(string s)
	{
		return "<color=red>" + s + "</color>";
	}

	// --- Hierarchy --------------------------------------------------------------------------------

	/// <summary>
	/// Depth-first search of the descendants (not the object itself), inactive ones included;
	/// null when no descendant has the name.
	/// </summary>
	public static Transform FindInChildren(this Transform t, string name)
	{
		foreach (Transform child in t)
		{
			if (child.name == name)
				return child;
			Transform found = child.FindInChildren(name);
			if (found != null)
				return found;
		}
		return null;
	}

	public static GameObject FindInChildren(this GameObject go, string name)
	{
		Transform found = go.transform.FindInChildren(name);
		return found != null ? found.gameObject : null;
	}

	/// <summary>
	/// Depth-first search of every loaded object, inactive ones included.
	/// </summary>
	public static GameObject FindEvenInactive(string name)
	{
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>(true))
		{
			if (t.name == name)
				return t.gameObject;
		}
		return null;
	}

	/// <summary>
	/// Searches all loaded objects level by level from the roots, so the shallowest match wins.
	/// </summary>
	public static GameObject FindEvenInactiveBreadthFirst(string name)
	{
		List<Transform> roots = new List<Transform>();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>(true))
		{
			if (t.parent == null)
				roots.Add(t);
		}
		return BreadthFirst(roots, name);
	}

	/// <summary>
	/// Searches the descendants level by level, inactive ones included.
	/// </summary>
	public static GameObject FindEvenInactiveBreadthFirst(this GameObject go, string name)
	{
		List<Transform> children = new List<Transform>();
		foreach (Transform child in go.transform)
		{
			children.Add(child);
		}
		return BreadthFirst(children, name);
	}

	static GameObject BreadthFirst(List<Transform> start, string name)
	{
		Queue<Transform> queue = new Queue<Transform>(start);
		while (queue.Count > 0)
		{
			Transform t = queue.Dequeue();
			if (t.name == name)
				return t.gameObject;
			foreach (Transform child in t)
			{
				queue.Enqueue(child);
			}
		}
		return null;
	}

	/// <summary>
	/// Finds the first name anywhere, then each following name somewhere below the previous one:
	/// {"SAVE_SLOT1", "Active"} is the "Active" object inside "SAVE_SLOT1".
	/// </summary>
	public static GameObject FindSparsePath(string[] path)
	{
		GameObject go = FindEvenInactive(path[0]);
		for (int i = 1; i < path.Length && go != null; i++)
		{
			go = go.FindInChildren(path[i]);
		}
		return go;
	}

	/// <summary>
	/// Looks at the transform itself and then each parent in turn, whether active or not.
	/// </summary>
	public static T GetComponentInParentEvenInactive<T>(this Transform t)
	{
		for (; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null)
				return c;
		}
		return default(T);
	}

	/// <summary>
	/// The component on the named descendant; null when there is no such descendant.
	/// </summary>
	public static T GetComponentInChild<T>(this GameObject go, string name)
	{
		GameObject child = go.FindInChildren(name);
		return child != null ? child.GetComponent<T>() : default(T);
	}

	/// <summary>
	/// The components on every descendant with the name.
	/// </summary>
	public static T[] GetComponentsInChildren<T>(this GameObject go, string name)
	{
		List<T> found = new List<T>();
		foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
		{
			if (t != go.transform && t.name == name)
				found.AddRange(t.GetComponents<T>());
		}
		return found.ToArray();
	}

	public static Image GetImage(this GameObject go, string name)
	{
		return go.FindInChildren(name).GetComponent<Image>();
	}

	public static TMP_Text GetChildTextObject(this GameObject go, string name)
	{
		return go.FindInChildren(name).GetComponentInChildren<TMP_Text>(true);
	}

	/// <summary>
	/// Sets the layer of the object and all its descendants.
	/// </summary>
	public static void SetLayerRecursively(this GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform)
		{
			child.gameObject.SetLayerRecursively(layer);
		}
	}

	/// <summary>
	/// Destroys the children from index first up to, not including, index end (at the end of the
	/// frame, as Destroy does).
	/// </summary>
	public static void DestroyChildren(this Transform t, int first = 0, int end = int.MaxValue)
	{
		for (int i = Math.Min(end, t.childCount) - 1; i >= first; i--)
		{
			UnityEngine.Object.Destroy(t.GetChild(i).gameObject);
		}
	}

	public static void DestroyChildren(this GameObject go, int first = 0, int end = int.MaxValue)
	{
		go.transform.DestroyChildren(first, end);
	}

	/// <summary>
	/// Replaces the tokens of the nearest Subtext component on this object or a parent; with none
	/// the text is returned as it is.
	/// </summary>
	public static string Subtext(this Component c, string text)
	{
		Subtext sub = c.GetComponentInParent<Subtext>();
		return sub != null ? sub.InlineSub(text) : text;
	}

	// --- UI text ----------------------------------------------------------------------------------

	/// <summary>
	/// Sets the text of the named descendant: a tag shows its text, as SetUnlocalisedText does; a
	/// plain text is set as it is.
	/// </summary>
	public static void SetChildText(this GameObject go, string name, string text)
	{
		go.GetChildTextObject(name).text = text.Loc();
	}

	/// <summary>
	/// Sets the text of the named descendant to the localised form of the key.
	/// </summary>
	public static void SetChildLocalisedText(this GameObject go, string name, string key)
	{
		go.GetChildTextObject(name).text = key.Loc();
	}

	public static void SetText(this GameObject go, string text)
	{
		go.GetComponentInChildren<TMP_Text>(true).text = text;
	}

	public static void SetLocalisedText(this GameObject go, string key)
	{
		go.GetComponentInChildren<TMP_Text>(true).text = key.Loc();
	}

	public static void SetLocalisedText(this TMP_Text tx, string key)
	{
		tx.text = key.Loc();
	}

	/// <summary>
	/// Takes text that has not been localised yet (a key, maybe with parameters) and shows it
	/// localised.
	/// </summary>
	public static void SetUnlocalisedText(this TMP_Text tx, string key)
	{
		tx.text = key.Loc();
	}

	public static void BringChildIntoView(this ScrollRect scrollRect, RectTransform child)
	{
		// The scroll rect's own rectangle is the view; the content moves by however far the child
		// sticks out past its edges.
		RectTransform view = (RectTransform)scrollRect.transform;
		Vector3[] corners = new Vector3[4];
		child.GetWorldCorners(corners);
		Vector3 min = view.InverseTransformPoint(corners[0]);
		Vector3 max = view.InverseTransformPoint(corners[2]);
		Rect r = view.rect;
		Vector2 shift = Vector2.zero;
		if (scrollRect.vertical)
		{
			if (max.y > r.y + r.height) shift.y = r.y + r.height - max.y;
			else if (min.y < r.y) shift.y = r.y - min.y;
		}
		if (scrollRect.horizontal)
		{
			if (min.x < r.x) shift.x = r.x - min.x;
			else if (max.x > r.x + r.width) shift.x = r.x + r.width - max.x;
		}
		scrollRect.content.anchoredPosition += shift;
		scrollRect.velocity = Vector2.zero;
	}

	// --- Rewind buffer ----------------------------------------------------------------------------
	// Values are written one after another from offset, which advances past them: a bool takes one
	// float, a Vector3 three (x, y, z), a Quaternion four (x, y, z, w). Pulls read in the same order.

	public static void Push(this float[] buffer, ref int offset, bool value)
	{
		buffer[offset++] = value ? 1f : 0f;
	}

	public static void Push(this float[] buffer, ref int offset, Vector3 value)
	{
		buffer[offset++] = value.x;
		buffer[offset++] = value.y;
		buffer[offset++] = value.z;
	}

	public static void Push(this float[] buffer, ref int offset, Quaternion value)
	{
		buffer[offset++] = value.x;
		buffer[offset++] = value.y;
		buffer[offset++] = value.z;
		buffer[offset++] = value.w;
	}

	public static bool PullBool(this float[] buffer, ref int offset)
	{
		return buffer[offset++] != 0f;
	}

	public static Vector3 PullVector3(this float[] buffer, ref int offset)
	{
		Vector3 v = new Vector3(buffer[offset], buffer[offset + 1], buffer[offset + 2]);
		offset += 3;
		return v;
	}

	public static Quaternion PullQuat(this float[] buffer, ref int offset)
	{
		Quaternion q = new Quaternion(buffer[offset], buffer[offset + 1], buffer[offset + 2], buffer[offset + 3]);
		offset += 4;
		return q;
	}

	/// <summary>
	/// Sets every entry to value.
	/// </summary>
	public static void Reset<T>(this T[] array, T value)
	{
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = value;
		}
	}

	// --- Collections ------------------------------------------------------------------------------

	/// <summary>
	/// Adds the item unless the list already holds it; true when it was added.
	/// </summary>
	public static bool AddIfNew<T>(this List<T> list, T item)
	{
		if (list.Contains(item))
			return false;
		list.Add(item);
		return true;
	}

	public static bool Contains<T>(this T[] array, T item)
	{
		return Array.IndexOf(array, item) >= 0;
	}

	public static bool ContainsString(IEnumerable<string> strings, string s)
	{
		foreach (string entry in strings)
		{
			if (entry == s)
				return true;
		}
		return false;
	}

	/// <summary>
	/// The context whose UID is the given one, or null.
	/// </summary>
	public static T Find<T>(this IEnumerable<T> contexts, string uid) where T : IContext
	{
		foreach (T c in contexts)
		{
			if (c != null && c.UID() == uid)
				return c;
		}
		return default(T);
	}

	/// <summary>
	/// Removes the entry at index and returns it.
	/// </summary>
	public static T ExtractAt<T>(this List<T> list, int index)
	{
		T item = list[index];
		list.RemoveAt(index);
		return item;
	}

	public static T[] SubArray<T>(this T[] array, int start, int length)
	{
		T[] result = new T[length];
		Array.Copy(array, start, result, 0, length);
		return result;
	}

	/// <summary>
	/// The entry with the smallest distance; the first of equals wins.
	/// </summary>
	public static T Closest<T>(this List<T> list, Func<T, float> distance)
	{
		T best = default(T);
		float bestDistance = float.MaxValue;
		foreach (T item in list)
		{
			float d = distance(item);
			if (d < bestDistance)
			{
				bestDistance = d;
				best = item;
			}
		}
		return best;
	}

	/// <summary>
	/// Makes swaps random swaps drawn from its own generator seeded with time (callers pass a frame
	/// count or a saved seed), so the same seed always gives the same order and the engine's Random
	/// is left alone.
	/// </summary>
	public static void Shuffle<T>(this IList<T> list, int time, int swaps = 100)
	{
		if (list.Count < 2)
			return;
		System.Random rng = new System.Random(time);
		for (int i = 0; i < swaps; i++)
		{
			int a = rng.Next(list.Count);
			int b = rng.Next(list.Count);
			T t = list[a];
			list[a] = list[b];
			list[b] = t;
		}
	}

	// --- Maths ------------------------------------------------------------------------------------

	/// <summary>
	/// Remainder that is never negative: -1 PosMod 4 gives 3.
	/// </summary>
	public static int PosMod(this int i, int m)
	{
		int r = i % m;
		return r < 0 ? r + m : r;
	}

	/// <summary>
	/// Unclamped linear blend from a to b by t.
	/// </summary>
	public static float Lerp(this float t, float a, float b)
	{
		return a + (b - a) * t;
	}

	/// <summary>
	/// The point t of the way from range.x to range.y (t clamped to 0..1).
	/// </summary>
	public static float Lerp(this float t, Vector2 range)
	{
		return Mathf.Lerp(range.x, range.y, t);
	}

	/// <summary>
	/// Turns a per-frame blend rate meant for 60 frames a second into the rate for this frame's
	/// length, so easing runs at the same speed at any frame rate (0 while time is stopped).
	/// </summary>
	public static float FR_LerpScaled(this float rate)
	{
		return 1f - Mathf.Pow(1f - rate, Time.deltaTime * 60f);
	}

	/// <summary>
	/// A curve from 0 to 1 over t in 0..1 whose start and end slopes are 1 plus startBend and 1
	/// plus endBend: (0, 0) is linear, (0, -1) eases out to a stop, (-1, 0) eases in.
	/// </summary>
	public static float Ease(float t, float startBend, float endBend)
	{
		t = Mathf.Clamp01(t);
		float t2 = t * t;
		float t3 = t2 * t;
		return (t3 - 2f * t2 + t) * (1f + startBend) + (-2f * t3 + 3f * t2) + (t3 - t2) * (1f + endBend);
	}

	/// <summary>
	/// Straight-line distance between two colours in RGB.
	/// </summary>
	public static float DistanceTo(this Color a, Color b)
	{
		float dr = a.r - b.r;
		float dg = a.g - b.g;
		float db = a.b - b.b;
		return Mathf.Sqrt(dr * dr + dg * dg + db * db);
	}

	// --- Platform, input and time -----------------------------------------------------------------

	public static bool RunningOnMobile()
	{
		return Application.isMobilePlatform;
	}

	/// <summary>
	/// The axis of whichever player is pushing it furthest, in either direction.
	/// </summary>
	public static float GetAnyPlayerAxis(string axis)
	{
		float best = 0f;
		foreach (Player p in ReInput.players.Players)
		{
			float v = p.GetAxis(axis);
			if (Mathf.Abs(v) > Mathf.Abs(best))
				best = v;
		}
		return best;
	}

	/// <summary>
	/// Whole minutes of real time since 1 January 1970 (UTC), for cooldowns that last across runs.
	/// </summary>
	public static int ThisMinute()
	{
		return (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 60);
	}

	/// <summary>
	/// A random number from a fresh generator, independent of the engine's seeded Random.
	/// </summary>
	public static int TrueRandomInt()
	{
		return new System.Random().Next();
	}

	// --- JSON -------------------------------------------------------------------------------------

	public static string ToJSON(this object obj)
	{
		return JsonHelper.ToJSON(obj);
	}

	/// <summary>
	/// Replaces the dictionary's entries with those in the text; the text is parsed first, so a
	/// parse error leaves the dictionary unchanged.
	/// </summary>
	public static void FromJSON<TKey, TValue>(this Dictionary<TKey, TValue> dict, string json)
	{
		Dictionary<TKey, TValue> loaded = JsonHelper.FromJSON<Dictionary<TKey, TValue>>(json);
		dict.Clear();
		if (loaded == null)
			return;
		foreach (KeyValuePair<TKey, TValue> kvp in loaded)
		{
			dict[kvp.Key] = kvp.Value;
		}
	}
}
