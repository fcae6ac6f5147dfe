/*
 * Rescales raw reputation inputs through configured modulators. Each ReputationModulator maps a
 * value from its input range to its output range. Awake indexes the list assigned in the Inspector
 * by type into a static dictionary shared by all instances.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ReputationModulator
{
    public string type;
    [Tooltip("The expected range of input values supplied by code")]
    public Vector2 inputRange;
    [Tooltip("The range to which the input range is mapped\nbefore being added to player rep.\nNOTE: player rep is clamped to -1/+1")]
    public Vector2 outputRange;

    public float Apply(float input)
    {
        // Clamps before interpolating, so inputs outside inputRange pin to an end. With input
        // range (0, 10) and output range (-0.5, 0.5), an input of 15 gives 0.5 and an input of 5
        // gives 0.
        return Mathf.Lerp(outputRange.x, outputRange.y, Mathf.Clamp01(Mathf.InverseLerp(inputRange.x, inputRange.y, input)));
    }
}
public class ControversyTracker : MonoBehaviour
{
    public static float playerReputation;
    public List<ReputationModulator> reputationModulators;
    private static Dictionary<string, ReputationModulator> modulatorDict = new Dictionary<string, ReputationModulator>(); 

    public static void ChangeRep(string type, float amt)
    {
    }
    private void Awake()
    {
        foreach(ReputationModulator r in reputationModulators)
        {
            // A later modulator with the same type replaces an earlier one.
            modulatorDict[r.type] = r;
        }
    }
}
