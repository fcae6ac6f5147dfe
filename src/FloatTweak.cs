using System;
using System.Globalization;
using UnityEngine;

public class FloatTweak : Tweak
{
    /// <summary>
    /// float.MinValue stands in as a value not seen yet, so the first AsString builds its string.
    /// </summary>
    private float cachedValue = float.MinValue;

    public float value;

    // Used by export
    public override string Export(string key)
    {
        return "Float:(" + key + "|" + value + ")";
    }

    // Used by UI when the source is a colour component and this is the alpha.
    public override Tweak Set(Color c)
    {
        Debug.LogError("Trying to set a float tweak to a colour.");
        return this;
    }

    // Used by UI when the source is a float.
    public override Tweak Set(float f)
    {
        value = f;
        return this;
    }

    // Used by UI when the source is an integer.
    public override Tweak Set(int i)
    {
        value = i;
        return this;
    }

    // Used by UI when the source is a string input.
    public override Tweak Set(string s)
    {
        // Invariant culture reads a dot as the decimal point whatever the machine locale is;
        // throws on text that is not a number.
        value = float.Parse(s, CultureInfo.InvariantCulture);
        return this;
    }

    // Used by the bindings, TWK.Bind<Type>(...), to set the value of a UI field that may be one of multiple type
    public override Tweak Set(object o)
    {
        value = ((object)o).ToFloat();
        return this;
    }

    // Used by callbacks and bindings for float returns
    public override float AsFloat()
    {
        return value;
    }

    // Used by callbacks and bindings for integer returns
    public override int AsInt()
    {
        // Truncates toward zero, e.g. 3.7 gives 3.
        return (int)value;
    }

    // Used by callbacks and bindings for string returns, since the new tweak management uses objects
    // without any of the underlying conversions.
    public override string AsString()
    {
        if (value != cachedValue)
        {
            cachedValue = value;
            // Written in the invariant culture, so Set(string) can parse the text back
            // whatever the machine locale is.
            cachedString = value.ToString(CultureInfo.InvariantCulture);
        }
        return cachedString;
    }

    public override object AsObject()
    {
        return value;
    }

    public override char TypeChar()
    {
        return 'F';
    }
}
