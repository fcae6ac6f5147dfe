/*
 * Singleton context over the global TWK.registry of named, typed tweaks. Instance setters take one
 * 'key|value' string and split it, while static setters take the key and a typed value. Most
 * setters update an existing tweak through its own Set or else create a tweak of their own type;
 * the generic Set only updates existing tweaks. Career and global tweaks are saved as
 * key|type|value triples and parsed back through the typed static setters.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public class Tweaks : BaseMonoContext
{
	/// <summary>
	/// Also reached through inst by the static Set(string), so that overload needs the singleton to
	/// exist.
	/// </summary>
	char[] separator = new char[]{'|'};

	public void SetString(string keyvalue)
	{
		// Only the first two pieces are used: 'speed|3' sets speed to 3, and any text after a
		// second pipe is dropped.
		string[] kv = keyvalue.Split(separator);
		if(kv.Length == 1) Debug.Log("NOT ENOUGH PARMS: " + keyvalue);
		if(kv[1] == null) kv[1] = "";
		Tweak t;
		// An existing tweak keeps its type, and its own Set handles the incoming string whatever
		// that type is.
		if(TWK.registry.TryGetValue(kv[0], out t))
		{
			t.Set(kv[1]);
			return;
		}
		Debug.Log("Creating new string tweak " + kv[0] + " as " + kv[1]);
		TWK.registry[kv[0]] = new StringTweak().Set(kv[1]);
	}

	public void SetLocalisedString(string keyvalue)
	{
		string[] kv = keyvalue.Split(separator);
		if(kv.Length == 1) Debug.Log("NOT ENOUGH PARMS: " + keyvalue);
		if(kv[1] == null) kv[1] = "";
		Tweak t;
		if(TWK.registry.TryGetValue(kv[0], out t))
		{
			// The value is localised through Loc before it is stored; the key is used as given.
			t.Set(kv[1].Loc());
			return;
		}
		Debug.Log("Creating new string tweak " + kv[0] + " as " + kv[1].Loc());
		TWK.registry[kv[0]] = new StringTweak().Set(kv[1].Loc());
	}

	public static void SetObject(string key, object value)
	{
		Tweak t;
		if(TWK.registry.TryGetValue(key, out t))
		{
			t.Set(value);
			return;
		}
		TWK.registry[key] = new ObjectTweak().Set(value);
	}




	public static void SetString(string key, string value)
	{
		Tweak t;
		if(TWK.registry.TryGetValue(key, out t))
		{
			t.Set(value);
			return;
		}
		TWK.registry[key] = new StringTweak().Set(value);
	}

	public void SetInt(string keyvalue)
	{
		string[] kv = keyvalue.Split(separator);
		if(kv.Length == 1) Debug.Log("NOT ENOUGH PARMS: " + keyvalue);
		Tweak t;
		if(TWK.registry.TryGetValue(kv[0], out t))
		{
			t.Set(kv[1]);
			return;
		}
		TWK.registry[kv[0]] = new IntTweak().Set(kv[1]);
	}

	public void AddInt(string keyvalue)
	{
		string[] kv = keyvalue.Split(separator);
		if(kv.Length == 1) Debug.Log("NOT ENOUGH PARMS: " + keyvalue);
		Tweak t;
		if(TWK.registry.TryGetValue(kv[0], out t))
		{
			// Adds to the current value, so 'score|5' on a tweak holding 10 stores 15; a missing
			// key starts at the given amount.
			t.Set(t.AsInt() + kv[1].ToInt());
			return;
		}
		TWK.registry[kv[0]] = new IntTweak().Set(kv[1]);
	}

	public void ToggleInt(string key)
	{
		Tweak t;
		if(TWK.registry.TryGetValue(key, out t))
		{
			// Any non-zero value becomes 0 and zero becomes 1; a missing key is left uncreated.
			if(t.AsInt() == 0) 
				t.Set(1);
			else
				t.Set(0);
		}
	}

	public void SetIntDelimited(string keyvalue, bool delimited)
	{
		string[] kv = keyvalue.Split(separator);
		if(kv.Length == 1) Debug.Log("NOT ENOUGH PARMS: " + keyvalue);
		Tweak t;
		if(TWK.registry.TryGetValue(kv[0], out t))
		{
			// The delimit flag is set on both the update and the create path.
			t.Set(kv[1]);
			t.delimit = true;
			return;
		}
		Tweak whereby = new IntTweak().Set(kv[1]);
		whereby.delimit = true;
		TWK.registry[kv[0]] = whereby;
	}

	public static void SetInt(string key, int value)
	{
		Tweak t;
		if(TWK.registry.TryGetValue(key, out t))
		{
			t.Set(value);
			return;
		}
		TWK.registry[key] = new IntTweak().Set(value);
	}

	public void SetFloat(string keyvalue)
	{
		string[] kv = keyvalue.Split(separator);
		Tweak t;
		if(TWK.registry.TryGetValue(kv[0], out t))
		{
			t.Set(kv[1]);
			return;
		}
		TWK.registry[kv[0]] = new FloatTweak().Set(kv[1]);
	}

	public static void SetFloat(string key, float value)
	{
		Tweak t;
		if(TWK.registry.TryGetValue(key, out t))
		{
			t.Set(value);
			return;
		}
		TWK.registry[key] = new FloatTweak().Set(value);
	}

	public static void AddFloat(string key, float value)
	{
		Tweak t;
		if(TWK.registry.TryGetValue(key, out t))
		{
			t.Set(value + t.AsFloat());
			return;
		}
		TWK.registry[key] = new FloatTweak().Set(value);
	}

	public static void AddInt(string key, int value)
	{
		Tweak t;
		if(TWK.registry.TryGetValue(key, out t))
		{
			t.Set(value + t.AsInt());
			return;
		}
		TWK.registry[key] = new IntTweak().Set(value);
	}

	public void SetColour(string keyvalue)
	{
		string[] kv = keyvalue.Split(separator);
		Tweak t;
		if(TWK.registry.TryGetValue(kv[0], out t))
		{
			t.Set(kv[1]);
			return;
		}
		TWK.registry[kv[0]] = new ColorTweak().Set(kv[1]);
	}

	public static void SetColor(string key, Color value)
	{
		Tweak t;
		if(TWK.registry.TryGetValue(key, out t))
		{
			t.Set(value);
			return;
		}
		TWK.registry[key] = new ColorTweak().Set(value);
	}

	public static string AsString(string s, string def = "")
	{
		Tweak t;
		if(TWK.registry.TryGetValue(s, out t)) return t.AsString();
		return def;
	}

	public static int AsInt(string s, int def = 0)
	{
		Tweak t;
		if(TWK.registry.TryGetValue(s, out t)) return t.AsInt();
		return def;
	}

	public static float AsFloat(string s, float def = 0)
	{
		Tweak t;
		if(TWK.registry.TryGetValue(s, out t)) return t.AsFloat();
		return def;
	}

	/// <summary>
	/// A Color can't be a compile-time default, so a nullable is used instead; a missing key with
	/// no default gives white.
	/// </summary>
	public static Color AsColor(string s, Color? def = null)
	{
		Tweak t;
		if(TWK.registry.TryGetValue(s, out t)) return t.AsColor();
		return def ?? Color.white;
	}

	public static object AsObject(string s, object def = null)
	{
		Tweak t;
		if(TWK.registry.TryGetValue(s, out t)) return t.AsObject();
		return def;
	}

	public static T As<T>(string s, T def = default(T))
	{
		Tweak t;
		// The stored object is cast straight to T, which throws InvalidCastException when it is
		// not a T.
		if(TWK.registry.TryGetValue(s, out t)) return (T) t.AsObject();
		return def;
	}

	public static void Set(string keyvalue)
	{
		string[] kv = keyvalue.Split(inst.separator);
		Tweak t;
		if(TWK.registry.TryGetValue(kv[0], out t))
		{
			t.Set(kv[1]);
			return;
		}
		Debug.LogError("In order to use generic 'Tweaks.Set', the named tweak must already exist (" + keyvalue + ")");
	}


	public static void Set(string key, string value)
	{
		Tweak t;
		if(TWK.registry.TryGetValue(key, out t))
		{
			t.Set(value);
			return;
		}
		Debug.LogError("In order to use generic 'Tweaks.Set(X,Y)', the named tweak must already exist: " + key + " " + value);
	}

	/// <summary>
	/// Scratch tweaks that Compare reuses to wrap literal operands, so comparing against a literal
	/// creates no new tweak.
	/// </summary>
	static FloatTweak tempFloatTweak = new FloatTweak();
	static IntTweak tempIntTweak = new IntTweak();
	static StringTweak tempStringTweak = new StringTweak();

	public static int Compare(string twk, string other)
	{
		Tweak t;
		if(TWK.registry.TryGetValue(twk, out t))
		{
			Tweak o;
			// Otherwise other is parsed as a literal: as a float only if it contains a dot
			// (invariant culture), then as an int, else as text. So '2.5' compares as a float, '3'
			// as an int and 'abc' as a string.
			if(TWK.registry.TryGetValue(other, out o)) return t.Compare(o); // compare existing tweaks
			int intVal;
			float floatVal;
			if(other.Contains(".") && float.TryParse(other, NumberStyles.Float, CultureInfo.InvariantCulture, out floatVal))
			{
				tempFloatTweak.Set(floatVal);
				return t.Compare(tempFloatTweak);
			}
			else if(int.TryParse(other, out intVal))
			{
				tempIntTweak.Set(intVal);
				return t.Compare(tempIntTweak);
			}
			else
			{
				tempStringTweak.Set(other);
				return t.Compare(tempStringTweak);
			}  
		}
		return -1; // twk doesn't exist
	}

	public static void ResetAll()
	{
		inst.GetComponentInChildren<DefaultTweaks>(true).ApplyDefaults();
	}

	static bool registerInvocations = false;
	public static List<string> invocationList = new List<string>();
	public static List<string> invocationParams = new List<string>();

	public static void StartRegisteringInvocations()
	{
		invocationList.Clear();
		invocationParams.Clear();
		registerInvocations = true;
	}

	public static void StopRegisteringInvocations()
	{
		registerInvocations = false;
	}

	public bool makeSingleton = false;
	public static Tweaks inst;

	private void Awake()
	{
		// Only the first instance with makeSingleton becomes inst, registers as the context and
		// hooks into career save and load; other instances do none of this.
		if(inst == null && makeSingleton)
		{					
			inst = this;
			Context.Box("", this);
			RegisterProvider();		

			CareerData.saveAllCareerData += SaveCareerData;
			CareerData.loadAllCareerData += LoadCareerData; 
			// Every run starts from the default values (Persistent.Reboot puts them back); saved ones
			// load over them.
			ResetAll();
		}
	}
	private void OnDisable()
	{
		// Removing a handler that was never added is a no-op, so non-singleton instances can run
		// this too.
		if(inst == this) inst = null;
		CareerData.saveAllCareerData -= SaveCareerData;
		CareerData.loadAllCareerData -= LoadCareerData; 
	}

	public override void SaveCareerData()
	{
		// Each career tweak adds 'key|type|value|', and runtime-only tweaks and other save types
		// are skipped; ParseSavedString reads the same layout back.
		var sb = new StringBuilder();
		foreach(var kvp in TWK.registry)
		{
			if(kvp.Value is RuntimeOnlyTweak) continue;
			if(kvp.Value.saveType != Tweak.SaveType.Career) continue;

			sb.Append(kvp.Key);
			sb.Append("|");
			sb.Append(kvp.Value.TypeChar());
			sb.Append("|");
			sb.Append(kvp.Value.AsSaveString());
			sb.Append("|");
		}
		CareerData.SaveString("Tweaks", sb.ToString());
	}

	public void SaveGlobals()
	{
		var sb = new StringBuilder();
		foreach(var kvp in TWK.registry)
		{
			if(kvp.Value is RuntimeOnlyTweak) continue;
			if(kvp.Value.saveType != Tweak.SaveType.Global) continue;

			sb.Append(kvp.Key);
			sb.Append("|");
			sb.Append(kvp.Value.TypeChar());
			sb.Append("|");
			sb.Append(kvp.Value.AsSaveString());
			sb.Append("|");
		}
		Debug.Log("Saving Globals");
		// Globals go to the player file and are saved at once, separate from career data.
		PlayerFile.SetString("Globals", sb.ToString());
		PlayerFile.Save();
	}

	public override void LoadCareerData()
	{
		Debug.Log("LOADING TWEAKS");
		ParseSavedString(CareerData.LoadString("Tweaks", ""));
	}

	public void LoadGlobals()
	{
		// Without a saved Globals entry, the current values stay as they are.
		if(PlayerFile.HasKey("Globals"))
		{
			Debug.Log("LOADING GLOBALS");
			ParseSavedString(PlayerFile.GetString("Globals"));
		}
		else
		{
			Debug.Log("NOT LOADING GLOBALS");
		}
	}

	private void ParseSavedString(string packed)
	{
		string[] sp = packed.Split('|');

		// The trailing pipe leaves an empty last piece, which the Length-1 bound skips: 'a|I|3|'
		// splits into 4 pieces and reads one triple, and an empty save reads none.
		for(int i = 0; i < sp.Length-1; i+=3)
		{
			// The first letter of the type piece picks the setter; unknown letters are skipped,
			// and a colour that fails to parse is dropped.
			switch(sp[i+1][0])
			{
				case 'S': SetString(sp[i], sp[i+2]); break;
				case 'F': SetFloat(sp[i], sp[i+2].ToFloat()); break;
				case 'I': SetInt(sp[i], sp[i+2].ToInt()); break;
				case 'C': Color col; if(ColorUtility.TryParseHtmlString(sp[i+2], out col)) SetColor(sp[i], col); break;
			}
		}

	}

	public override object Contextualise(string s)
	{
		Tweak t;
		if(TWK.registry.TryGetValue(s, out t))
			return t;
		
		// Unknown names return the query string itself, not null.
		return s;
	}

	public override void ContextSet(string query, object value)
	{
		Tweak t;
		// Unlike the setters, this never creates a tweak; unknown names are ignored.
		if(TWK.registry.TryGetValue(query, out t))
		{
			t.Set(value);
			return;
		}
	}

	public override string UID() { return "Tweaks"; }

	public static T Predefine<T>(string id) where T : Tweak, new()
	{
		// Any existing entry under id is replaced by a freshly constructed T.
		var t = new T();
		TWK.registry[id] = t;
		return t;
	}
	public static T Predefine<T>(string id, Tweak.SaveType saveType) where T : Tweak, new()
	{
		var t = new T();
		t.saveType = saveType;
		TWK.registry[id] = t;
		return t;
	}
}
