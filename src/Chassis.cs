/*
 * Applies aerodynamic drag to the vehicle's rigidbody and, while the chassis is worn, occasional
 * random jolts. Upgrade blends mass and drag toward another chassis according to upgrade levels on
 * a 0–15 scale.
 */
using System;
using UnityEngine;

public class Chassis : MonoBehaviour
{
    public float mass; //Physics.
    public Vector3 dragCoefficient; //Physics.

    public float puffSparks = -1000;
    public bool broken;
    public bool worn;
    public float damage;
    public float damageReport;
    public Vehicle vehicle;

    public void Upgrade(Chassis to, int accel, int aero)
    {
        // Level 0 keeps the current value, 15 reaches the target, and levels in between blend
        // linearly (accel 5 moves one third of the way). Levels above 15 clamp to the target.
        mass            = Mathf.Lerp(mass, to.mass, Mathf.InverseLerp(0, 15, accel));
        dragCoefficient = Vector3.Lerp(dragCoefficient, to.dragCoefficient, Mathf.InverseLerp(0, 15, aero));
    }

    public void ForceFixedUpdate()
    {
        Vector3 v = this.transform.worldToLocalMatrix.MultiplyVector(this.vehicle.rigid.velocity) * 0.6923077f;
        Vector3 forceCoefficient = this.dragCoefficient * (0.5f * Environment.inst.airDensity);
        if (this.vehicle.slipstream)
        {
            // Slipstream changes only the forward (local z) drag.
            forceCoefficient.z *= this.vehicle.slipstream.dragModifier;
        }

        forceCoefficient.Scale(v * 0.5f);
        // The two scalings give each axis Cd·k·v·|v|, which keeps the sign of the velocity.
        // Negating the force below makes drag oppose motion on each axis.
        forceCoefficient.Scale(new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)));

        forceCoefficient = this.transform.localToWorldMatrix.MultiplyVector(forceCoefficient);
        this.vehicle.rigid.AddForce(-forceCoefficient);

        if (worn)
        {
            // About one call in 100 applies an impulse at one of wheels 0–3: sideways ±speed and
            // upward between half and full speed.
            if (UnityEngine.Random.Range(0, 100) == 0)
            {
                float randomForce = this.vehicle.rigid.velocity.magnitude * 1f;

                this.vehicle.rigid.AddForceAtPosition(this.vehicle.transform.right * UnityEngine.Random.Range(-randomForce, randomForce) + this.vehicle.transform.up * UnityEngine.Random.Range(randomForce / 2f, randomForce), this.vehicle.wheels[UnityEngine.Random.Range(0, 4)].transform.position, ForceMode.Impulse);
            }
        }
    }
}
