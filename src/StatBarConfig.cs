/*
 * Serializable Inspector data for one stat bar: label, stat name and maximum value.
 */
using UnityEngine;

[System.Serializable]
public class StatBarConfig
{
    public string displayName;
    public string statName;
    public int maxValue;
}
