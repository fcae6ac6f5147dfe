/*
 * Resolves string queries against named data providers that can be swapped at runtime. Providers
 * implement IContext, either as plain objects (BaseContext) or as MonoBehaviours
 * (BaseMonoContext), and register under their UID in one shared registry. A ContextBox is a named
 * slot holding one provider. ContextQuery parses text such as "Box.query" into a box and a query,
 * then reads or writes through whatever provider the box holds at that moment, so rebinding a box
 * redirects every query that uses it. Box-to-provider bindings are saved and restored as career
 * data by provider UID, so a provider must already be registered when loading runs for its box to
 * be rebound.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Contract for a provider: reads go through Contextualise and writes through ContextSet. UID is
/// the key used both in the registry and in saved box bindings.
/// </summary>
public interface IContext {
	string UID();
	object this[string key] {get; set;}
	object Contextualise(string key);
	void ContextSet(string query, object value);
	void RegisterProvider();
	string ListProperties();
	void SaveCareerData();
	void LoadCareerData();
}
public abstract class BaseContext : IContext {
	/// <summary>
	/// Both BaseContext and BaseMonoContext register here by UID, so a later provider with the same
	/// UID replaces the earlier one.
	/// </summary>
	public static Dictionary<string, IContext> registry = new Dictionary<string, IContext>();

	public abstract string UID();
	public object this[string key] {
		get { return Contextualise(key); }
		set { ContextSet(key,value); }
	}
	public virtual object Contextualise(string key) { return "UNKNOWN " + key; }
	public void RegisterProvider() { registry[UID()]=this; }
	public virtual void ContextSet(string query, object value) { Debug.Log("Failed to set " + query + " on "+UID()); } // I want this to play ugly, so it earn its keep
	public virtual string ListProperties() { return "UNDEFINED"; }
	public virtual void SaveCareerData() {}
	public virtual void LoadCareerData() {}
}
public abstract class BaseMonoContext : MonoBehaviour, IContext {
	public abstract string UID();
	public object this[string key] {
		get { return Contextualise(key); }
		set { ContextSet(key,value); }
	}
	/// <summary>
	/// Unlike BaseContext, whose fallback echoes the key after "UNKNOWN ", this default ignores the
	/// key and returns "UNDEFINED".
	/// </summary>
	public virtual object Contextualise(string key) { return "UNDEFINED"; }
	public void RegisterProvider() { BaseContext.registry[UID()]=this; }
	public virtual void ContextSet(string query, object value) { Debug.Log("Failed to set " + query + " on "+UID()); } // I want this to play ugly, so it earn its keep
	public virtual string ListProperties() { return "UNDEFINED"; }
	public virtual void SaveCareerData() {}
	public virtual void LoadCareerData() {}

}

//Free Context returns the key itself and serves as the placeholder when contexts are expected, but may not be ready yet
public class ContextFree : BaseContext {
	/// <summary>
	/// Created on first use of ContextFree, and its constructor registers it under "ContextFree".
	/// Every new ContextBox points at this instance until it is rebound, so its queries echo their
	/// own key.
	/// </summary>
	public static ContextFree inst = new ContextFree();
	public ContextFree () { RegisterProvider(); }
	public override object Contextualise(string key) { return key; }
	public override string UID() { return "ContextFree"; }
}

public static class Context {
	/// <summary>
	/// Gets or creates the named box and replaces its provider with ico. Queries that already hold
	/// this box read from the new provider on their next access.
	/// </summary>
	public static ContextBox Box(string key, IContext ico) {
		ContextBox CB = ContextBox.Get(key);
		CB.unboxed = ico;
		return CB;
	}
}



//ContextBox is a class instance so that it can be added to a classes fields, like ForceContextUpdate etc
//But it's also worth putting into a named registry because it can be used as a key if there are multiple possible values

public class ContextBox {
	public static Dictionary<string, ContextBox> all;
	public IContext unboxed = ContextFree.inst;
	/// <summary>
	/// Runs once, on first use of ContextBox, so the save and load handlers are subscribed a single
	/// time.
	/// </summary>
	static ContextBox()
	{
		all = new Dictionary<string, ContextBox>();
		CareerData.saveAllCareerData+=SaveCareerData;
		CareerData.loadAllCareerData+=LoadCareerData;
	}

	public object this[string key] {
		get {
			// A box left empty by a load that found no provider reads as null instead of throwing.
			if (unboxed!=null) return unboxed.Contextualise(key);
			return null;
		}
		set {
			unboxed.ContextSet(key,value);
		}
	}

	/// <summary>
	/// Boxes are never removed, so the same name always returns the same instance.
	/// </summary>
	public static ContextBox Get(string key) {
		ContextBox CB;
		if (all.TryGetValue(key, out CB)) return CB;
		CB = new ContextBox();
		all[key]=CB;
		return CB;
	}


	public static void SaveCareerData() {
		System.Text.StringBuilder SB = new System.Text.StringBuilder(1000);
		foreach (var kvp in all) {
			UnityEngine.Object obj = kvp.Value.unboxed as UnityEngine.Object;
			// The first test lets through providers that are not Unity objects. The second uses
			// Unity's overloaded comparison, which treats a destroyed component as null, so
			// bindings to destroyed MonoBehaviour providers are not saved.
			if (ReferenceEquals(obj, null) || obj != null) {
				if (kvp.Value.unboxed!=null) {
					// Only the provider's UID is stored for each box. The box names are joined
					// with a trailing '|', e.g. "Locale|Race|".
					CareerData.SaveString("CTX_"+kvp.Key, kvp.Value.unboxed.UID());
					SB.Append(kvp.Key);
					SB.Append("|");
				}
			}
		}
		CareerData.SaveString("BoxedContexts",SB.ToString());
	}

	public static void LoadCareerData() { 
		Debug.Log("LOADING ICONTEXTS");
		// With no saved data the split gives a single empty entry. Empty entries, including the
		// one after the trailing '|', are skipped.
		string[] layout = CareerData.LoadString("BoxedContexts","").Split('|');
		foreach (string k in layout) {
			if (k!="") {
				string U = CareerData.LoadString("CTX_"+k,"");

				ContextBox CB = ContextBox.Get(k);
				// If no provider with the saved UID has registered yet, TryGetValue sets unboxed
				// to null.
				BaseContext.registry.TryGetValue(U,out CB.unboxed);
				if (CB.unboxed != null)
					Debug.Log("Loaded and boxed " + CB.unboxed.UID() + " as context "+k);
			}
		}
	}
}


public class ContextQuery {
	public ContextBox boxedContext;
	public string query;

	public object this[string key] {get => boxedContext[key];}

	public ContextQuery() {}

	/// <summary>
	/// Only the first '.' splits, so "Race.driver.name" gives box "Race" and query "driver.name".
	/// Without a '.', a query starting with '[' uses the "Locale" box, and any other uses the box
	/// registered under the empty name.
	/// </summary>
	public ContextQuery(string s) { //If constructed without a context, interpret in this way
		if (s!="") {
			int D = s.IndexOf('.');
			if (D==-1) { boxedContext = ContextBox.Get((s[0]=='[') ? "Locale":""); query = s; } 
			else { boxedContext = ContextBox.Get(s.Substring(0,D)); query = s.Substring(D+1); }
		} else {
			boxedContext = ContextBox.Get("");
			query = s;
		}
	}

	public ContextQuery(string s, ContextBox cb) {
		boxedContext = cb;
		query= s;
	}

	public virtual string AsString() {
		if (boxedContext==null) return "NULL";
		object o = boxedContext[query];
		if (o==null) return "NULL";
		return o.ToString();
	}

	public float AsFloat() {
		// Without a box this returns a fixed value instead of reading.
		if (boxedContext==null) return 123.4f;
		return boxedContext[query].ToFloat();
	}

	public int AsInt() {
		if (boxedContext==null) return 1234;
		return boxedContext[query].ToInt();
	}

	public T As<T>() {
		if (boxedContext==null) return default(T);
		object o = boxedContext[query];
		// No conversion is tried: a stored int read with As<float>() is not a float, so it returns
		// default, which is 0.
		if (o is T) return (T)o;
		return default(T);
	}

	public int Compare(string other) {
		// Uses the value's string form with String.CompareTo, which orders by the current culture.
		return boxedContext[query].ToString().CompareTo(other);
	}
	public int Compare(float other) {
		return boxedContext[query].ToFloat().CompareTo(other);
	}
	public int Compare(int other) {
		return boxedContext[query].ToInt().CompareTo(other);
	}

	/// <summary>
	/// Writes skip the box indexer and go straight to the held provider. With the base ContextSet,
	/// this only logs a failure.
	/// </summary>
	public void Set(string s) {
		boxedContext.unboxed.ContextSet(query,s);
	}

	public void Set(int s) {
		boxedContext.unboxed.ContextSet(query,s);
	}
	public void Set(float s) {
		boxedContext.unboxed.ContextSet(query,s);
	}
}
