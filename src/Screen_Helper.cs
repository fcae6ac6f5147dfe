/*
 * Builds a name-to-template lookup on Awake from the inspector list. A later entry with a repeated
 * name replaces the earlier one.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TemplateEntry
{
    public string name;
    public GameObject template;
}

public class ScreenHelper : MonoBehaviour
{
    public List<TemplateEntry> entries;
    public Dictionary<string, GameObject> dict;

    private void Awake()
    {
        dict = new Dictionary<string, GameObject>();
        foreach (TemplateEntry e in entries)
        {
            dict[e.name] = e.template;
        }
    }
}
