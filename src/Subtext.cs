using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SubtextEntry
{
    public string key; // token with which we're replacing
    public string value; // replace token with whatever this says
}

public class Subtext : MonoBehaviour
{
    public List<SubtextEntry> entries;

	/// <summary>
	/// Keys are replaced in list order, so a later key can match text produced by an earlier value.
	/// </summary>
	public string InlineSub(string input)
	{
        for (int i = 0; i < entries.Count; ++i)
        {
            input = input.Replace(entries[i].key, entries[i].value);
        }

        return input;
    }
}
