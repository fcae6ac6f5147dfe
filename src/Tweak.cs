using UnityEngine;

/// <summary>
/// A typed setting value; the base type hands back neutral defaults and ignores every Set, so
/// subclasses override only what they support.
/// </summary>
public class Tweak
{
    /// <summary>
    /// Subclasses use this to hold a string so AsString does not have to build one on every call.
    /// </summary>
    protected string cachedString = "";
    public SaveType saveType;
    public bool delimit;

    public enum SaveType
    {
        None,
        Global,
        Career,
    }

    /// <summary>
    /// Returns itself so it can be chained where a tweak is created.
    /// </summary>
    public Tweak MakeDelimited()
    {
        delimit = true;
        return this;
    }

    // Used for export, where each tweak is written with a type prefix, key and value.
    public virtual string Export(string key)
    {
        return "UNDEFINED EXPORT FOR " + key;
    }

    // Used for bindings and callbacks
    public virtual float AsFloat()
    {
        return 0;
    }

    // Used for bindings and callbacks
    public virtual int AsInt()
    {
        return 0;
    }

    public override string ToString()
    {
        return AsString();
    }

    public virtual string AsSaveString()
    {
        return AsString();
    }

    // Used for bindings and callbacks
    public virtual string AsString()
    {
        return "";
    }

    // Used for bindings and callbacks
    public virtual Color AsColor()
    {
        return Color.white;
    }

    // Used for bindings and callbacks
    public virtual object AsObject()
    {
        return 0;
    }

    public virtual Tweak Set(string s)
    {
        return this;
    }

    public virtual Tweak Set(float f)
    {
        return this;
    }


    public virtual Tweak Set(int i)
    {
        return this;
    }

    public virtual Tweak Set(Color c)
    {
        return this;
    }

    public virtual Tweak Set(object o)
    {
        return this;
    }

    /// <summary>
    /// Compares by AsFloat, so types without a number form all give 0 and count as equal.
    /// </summary>
    public virtual int Compare(Tweak other)
    {
        float own = AsFloat();
        float foreign = other.AsFloat();
        if (own > foreign)
        {
            return 1;
        }
        if (own < foreign)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// 'X' marks a type with no character of its own.
    /// </summary>
    public virtual char TypeChar()
    {
        return 'X';
    }
}
