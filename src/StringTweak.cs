/*
 * Stores a tweak as text. Colour, float and int inputs are turned into strings, and numeric and
 * colour reads parse that text back. Comparison is textual, against the other tweak's string form.
 */
using System;
using UnityEngine;

public class StringTweak : Tweak
{
    public string value = "";

    public override string Export(string key)
    {
        return "String:(" + key + "|" + value + ")";
    }

    public override Tweak Set(Color c)
    {
        value = c.ToString();
        return this;
    }

    public override Tweak Set(float f)
    {
        // Uses the current culture's format, so the decimal separator follows the machine locale.
        value = f.ToString();
        return this;
    }

    public override Tweak Set(int i)
    {
        value = i.ToString();
        return this;
    }

    public override Tweak Set(string s)
    {
        value = s;
        return this;
    }

    public override float AsFloat()
    {
        // float.Parse throws a FormatException when the text is not a number.
        return float.Parse(value);
    }

    public override int AsInt()
    {
        return int.Parse(value);
    }

    public override string AsString()
    {
        return value;
    }

    public override object AsObject()
    {
        return value;
    }

    /// <summary>
    /// Starts from white, then lets ColorUtility parse the text as an HTML colour such as
    /// "#00FF00".
    /// </summary>
    public override Color AsColor()
    {
        Color c = Color.white;
        ColorUtility.TryParseHtmlString(value, out c);
        return c;
    }

    public override int Compare(Tweak other)
    {
        // Compares text rather than numbers, so "10" sorts before "9". Any tweak type can be the
        // other side because its AsString is used.
        return value.CompareTo(other.AsString());
    }

    public override char TypeChar()
    {
        return 'S';
    }
}
