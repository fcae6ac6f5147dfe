/*
 * Stores any boxed value, whether Color, float, int, string or other object, exactly as given, for
 * runtime-only use. Numeric reads convert the stored object through ToFloat and ToInt, and string
 * reads call its ToString.
 */
using System;
using UnityEngine;

public class ObjectTweak : RuntimeOnlyTweak
{
    /// <summary>
    /// Starts null, so a Set call must come before AsString, which calls ToString on it directly.
    /// </summary>
    private System.Object value;

    public override Tweak Set(Color c)
    {
        value = c;
        return this;
    }

    public override Tweak Set(float f)
    {
        value = f;
        return this;
    }

    public override Tweak Set(int i)
    {
        value = i;
        return this;
    }

    public override Tweak Set(string s)
    {
        value = s;
        return this;
    }

    public override Tweak Set(System.Object o)
    {
        value = o;
        return this;
    }

    public override float AsFloat()
    {
        return ((object)value).ToFloat();
    }

    public override int AsInt()
    {
        return ((object)value).ToInt();
    }


    public override string AsString()
    {
        return value.ToString();
    }

    public override int Compare(Tweak other)
    {
        // Returns -1 for every comparison instead of the base numeric comparison, so it is never
        // reported equal to or greater than another tweak.
        return -1;
    }

    public override object AsObject()
    {
        return value;
    }
}
