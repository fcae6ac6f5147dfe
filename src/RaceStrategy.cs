using System;
using UnityEngine;

//This goes into tracks, not driver strokes
[System.Serializable]
public class RaceStrategy
{
    public string trackName;
    public float fuelLoad;
    public GameObject wheelChoice;
}
