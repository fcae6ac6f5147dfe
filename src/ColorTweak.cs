/*
 * Holds a Unity Color tweak that can be set from a Color or from an HTML colour string. It reads
 * back as a Color, a string or a boxed object, and exports with the type letter C.
 */
using UnityEngine;

public class ColorTweak : Tweak
{
    public Color value;

    public override string Export(string key)
    {
        // Color.ToString gives the RGBA form, for example RGBA(1.000, 0.000, 0.000, 1.000).
        return "Col:(" + key + "|" + value + ")";
    }

    public override Tweak Set(Color c)
    {
        value = c;
        return this;
    }

    public override Tweak Set(float f)
    {
        // Float and int inputs are refused with an error log, and value stays as it was.
        Debug.LogError("Trying to set a colour tweak to a float.");
        return this;
    }

    public override Tweak Set(int i)
    {
        Debug.LogError("Trying to set a colour tweak to an int.");
        return this;
    }

    public override Tweak Set(string s)
    {
        // Accepts the HTML forms ColorUtility understands, such as "#FF0000" or "red".
        ColorUtility.TryParseHtmlString(s, out value);
        return this;
    }

    public override string AsString()
    {
        return value.ToString();
    }

    public override Color AsColor()
    {
        return value;
    }

    public override object AsObject()
    {
        return value;
    }

    public override char TypeChar()
    {
        return 'C';
    }
}
