/*
 * Holds an integer tweak that can be set from float, int, string or object input. Its display text
 * is optionally digit-delimited and is cached in the base class's cachedString until the value
 * changes. Saving and export always write plain digits, so Set(string) can read them back.
 */
using UnityEngine;

public class IntTweak : Tweak
{
    private int cachedValue = int.MinValue;
    

    public int value;

    public override string Export(string key)
    {
        // A delimited tweak is exported under its own prefix, but the value part is still plain
        // digits.
        if (delimit)
        {
            return "Delimited:(" + key + "|" + value + ")";
        }
        else
        {
            return "Int:(" + key + "|" + value + ")";
        }
    }

    public override Tweak Set(Color c)
    {
        Debug.LogError("Trying to set an int tweak to a colour.");
        return this;
    }

    public override Tweak Set(float f)
    {
        // The cast truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
        value = (int)f;
        return this;
    }

    public override Tweak Set(int i)
    {
        value = i;
        return this;
    }

    public override Tweak Set(string s)
    {
        // int.Parse throws on text that is not a whole number, for example "3.5".
        value = int.Parse(s);
        return this;
    }

    public override Tweak Set(object o)
    {
        value = o.ToInt();
        return this;
    }

    public override float AsFloat()
    {
        return value;
    }

    public override int AsInt()
    {
        return value;
    }

    /// <summary>
    /// Bypasses the delimited display text, so saved text stays plain digits that int.Parse in
    /// Set(string) accepts.
    /// </summary>
    public override string AsSaveString()
    {
        return value.ToString();
    }

    public override string AsString()
    {
        // The text is rebuilt only when value differs from the last value formatted. Repeated
        // calls with an unchanged value reuse the same string.
        if (value != cachedValue)
        {
            cachedValue = value;
            if (delimit)
            {
                cachedString = value.Delimit();
            }
            else
            {
                cachedString = value.ToString();
            }

        }
        return cachedString;
    }

    public override object AsObject()
    {
        return value;
    }

    public override char TypeChar()
    {
        return 'I';
    }
}
