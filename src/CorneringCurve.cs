/*
 * Looks up a cornering speed from grip tables indexed by curvature (curve × 100), one table per
 * fuel band of 20 units. Below the last band it blends linearly between neighbouring tables.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class HandlingProfile //For a different fuel level
{
	public float[] gripCurve;
}

public class CorneringCurve : MonoBehaviour
{
	public HandlingProfile[] corneringData;
	public AnimationCurve brakeCurve; 

	public float GetSpeedForCurve(float curve, float fuel)
    {
        
        int fuelCap = (corneringData.Length-1);
        // Example: fuel 30 with curve 0.123 gives fuelIndex 1, frac 0.5 and index 12, returning
        // the midpoint of tables 1 and 2 at entry 12. Indices past a table's end clamp to its last
        // entry.
        int fuelIndex = Mathf.Min(fuelCap, (int)fuel/20);

        int index = Mathf.Min((int)(curve * 100f), corneringData[fuelIndex].gripCurve.Length - 1 );

        if (fuelIndex == fuelCap)
        {
            return corneringData[fuelIndex].gripCurve[index];
        }

        var frac = ((fuel - fuelIndex*20) / 20);

        var cap1 = Mathf.Min((int)(curve * 100f), corneringData[fuelIndex].gripCurve.Length - 1);
        var cap2 = Mathf.Min((int)(curve * 100f), corneringData[fuelIndex + 1].gripCurve.Length - 1);

        return Mathf.Lerp(corneringData[fuelIndex].gripCurve[cap1], corneringData[fuelIndex + 1].gripCurve[cap2], frac);
    }
}
