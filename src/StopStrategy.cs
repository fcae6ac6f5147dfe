/*
 * Serializable holder for a fuel load and two tyre choices.
 */
using UnityEngine;

[System.Serializable]
public class StopStrategy{
    public int fuelLoad = 0;
    public string tyreChoice;
    public string wetTyreChoice;
}
