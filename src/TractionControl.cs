/*
 * Scales the requested drive power down when a sampled wheel slips past the peak of its friction
 * curve, or passes the power through unchanged when passThrough is set.
 */
using UnityEngine;

[RequireComponent(typeof(Vehicle))]
public class TractionControl : MonoBehaviour
{
    public bool passThrough = true;
    public float lateralModeration = 0.5f;
    public float longitudinalModeration = 0.5f;
    public float lateralSensitivity = 1.0f;
    public Vehicle vehicle;
    void OnValidate()
    {
        if (!vehicle)
            vehicle = GetComponent<Vehicle>();
    }


    public float ModeratePower(float desiredPower)
    {
        if (passThrough)
            return desiredPower;

        // Only wheels 0 and 2 are checked, sideways before forward, and the first wheel over its
        // limit decides. With extremumSlip 0.4 and sensitivity 1, a sideways slip of 0.5 returns
        // half power at the default moderation.
        if (Mathf.Abs(vehicle.wheels[0].sidewaysSlip) > vehicle.wheels[0].sidewaysFriction.extremumSlip * lateralSensitivity)
            return desiredPower * lateralModeration;

        if (Mathf.Abs(vehicle.wheels[2].sidewaysSlip) > vehicle.wheels[2].sidewaysFriction.extremumSlip * lateralSensitivity)
            return desiredPower * lateralModeration;

        if (Mathf.Abs(vehicle.wheels[0].forwardSlip) > vehicle.wheels[0].forwardFriction.extremumSlip)
            return desiredPower * longitudinalModeration;

        if (Mathf.Abs(vehicle.wheels[2].forwardSlip) > vehicle.wheels[2].forwardFriction.extremumSlip)
            return desiredPower * longitudinalModeration;

        return desiredPower;

    }
}
