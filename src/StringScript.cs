using System;
using System.Collections.Generic;
using MoonSharp.Interpreter;

/// <summary>
/// Lua scripts that go with a text of the string table. The text "[KEY]" and its alternatives
/// "[KEY_ALT1]", "[KEY_ALT2]"... (as Locale.GetAlt reads them) may each have a script,
/// "[KEY_SCRIPT]" or "[KEY_ALT1_SCRIPT]", that defines prep() (whether that alternative fits now)
/// and execute() (what it does to the career); either may be left out. A script sees each context
/// box under its name: "function execute() FalloutChar.RelMod = -1 end". Scripts are read as texts,
/// so they hold no braces.
/// </summary>
public static class StringScript
{
    /// <summary>
    /// One alternative, at random, among those whose prep() does not answer false; -1 when the
    /// text is not in the table or every alternative refuses.
    /// </summary>
    public static int Prep(string key)
    {
        List<int> usable = new List<int>();
        for (int alt = 0; Locale.Exists(Variant(key, alt, "")); alt++)
        {
            DynValue prep = Load(key, alt).Globals.Get("prep");
            if (prep.Type != DataType.Function || prep.Function.Call().CastToBool())
            {
                usable.Add(alt);
            }
        }
        if (usable.Count == 0) return -1;
        return usable[UnityEngine.Random.Range(0, usable.Count)];
    }

    /// <summary>
    /// Runs the execute() of the alternative's script, if it has one.
    /// </summary>
    public static void Execute(string key, int alt)
    {
        DynValue execute = Load(key, alt).Globals.Get("execute");
        if (execute.Type == DataType.Function)
        {
            execute.Function.Call();
        }
    }

    /// <summary>
    /// "[KEY]{x}" with alt 2 and suffix "_SCRIPT" gives "[KEY_ALT2_SCRIPT]{x}"; alt 0 adds no "_ALT".
    /// </summary>
    static string Variant(string key, int alt, string suffix)
    {
        int close = key.IndexOf(']');
        if (!key.StartsWith("[") || close < 0) return key + (alt > 0 ? "_ALT" + alt : "") + suffix;
        return key.Substring(0, close) + (alt > 0 ? "_ALT" + alt : "") + suffix + key.Substring(close);
    }

    /// <summary>
    /// A sandboxed script with the context boxes as globals, after running the alternative's
    /// script text (none leaves it empty).
    /// </summary>
    static Script Load(string key, int alt)
    {
        Script script = new Script(CoreModules.Preset_SoftSandbox);
        foreach (KeyValuePair<string, ContextBox> box in ContextBox.all)
        {
            script.Globals[box.Key] = Proxy(script, box.Value);
        }
        string code = Locale.Get(Variant(key, alt, "_SCRIPT"), false);
        if (code != "")
        {
            script.DoString(code);
        }
        return script;
    }

    /// <summary>
    /// A table whose fields read and write the box: reading Caller.Happiness asks the boxed context,
    /// writing Caller.RelMod = 1 sets it.
    /// </summary>
    static Table Proxy(Script script, ContextBox box)
    {
        Table proxy = new Table(script);
        proxy.MetaTable = new Table(script);
        proxy.MetaTable["__index"] = (Func<Table, string, DynValue>)((t, k) => ToLua(box[k]));
        proxy.MetaTable["__newindex"] = (Action<Table, string, DynValue>)((t, k, v) => box[k] = v.ToObject());
        return proxy;
    }

    static DynValue ToLua(object o)
    {
        if (o == null) return DynValue.Nil;
        if (o is bool b) return DynValue.NewBoolean(b);
        if (o is int || o is float || o is double) return DynValue.NewNumber(Convert.ToDouble(o));
        return DynValue.NewString(o.ToString());
    }
}
