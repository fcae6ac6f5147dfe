/*
 * Applies one wing's aerodynamic force to the car every physics step. Drag grows with the square
 * of each local velocity component, and downforce grows with the square of forward speed scaled by
 * a damage-based efficacy curve. The downforce also sets curveScale on either the front or the
 * rear wheel pair. Damage builds up from impacts and jiggle: at 105 the detachable mesh is
 * released as a free physics body, and below 105 it stays attached and wobbles on a damped spring.
 * As a snapshot it stores only damage, and restoring a lower damage puts the mesh back.
 */
using UnityEngine;

public class Wing : MonoBehaviour, ISnapshot
{
    public bool isFront;
    public Vector3 drag;
    public float lift;
    public AnimationCurve efficacy;
    public AnimationCurve impactDamage;
    public GameObject detatchableMesh;
    Vehicle vehicle;
    const float scale = 0.1f;

    public float liftModifier;
    public float speedToLiftModifier;
    public float downforce;
    public float downforceProportion = 1;

    public Vector3 worldForce;
    Rigidbody rigid;

    public float damage;
    public float damageReport;

    public float tyreFrictionProportion;

    public Vector3 meshPosition;
    public Quaternion meshRotation;

    public Transform meshParent;

    /// <summary>
    /// aero is mapped from 0..15 onto 0..1. Lift moves toward double and drag toward the other
    /// wing's drag. For example, aero 5 multiplies lift by about 1.333. Repeated calls compound,
    /// since each one starts from the current values.
    /// </summary>
    public void Upgrade(Wing to, int aero)
    {
        lift = Mathf.Lerp(lift, lift * 2.0f, Mathf.InverseLerp(0, 15, aero));
        drag = Vector3.Lerp(drag, to.drag, Mathf.InverseLerp(0, 15, aero));
    }

    void Start()
    {
        vehicle = GetComponentInParent<Vehicle>();
        rigid = GetComponentInParent<Rigidbody>();

        if (detatchableMesh != null)
        {
            meshPosition = detatchableMesh.transform.localPosition;
            meshRotation = detatchableMesh.transform.localRotation;
            meshParent = detatchableMesh.transform.parent;
        }

        // A negative z drag turns forward motion into a backward force.
        drag.z = -Mathf.Abs(drag.z);

        // The integer overload gives a fixed tilt of -5 to 4 degrees per axis, scaled in later by
        // damage.
        damageAngles = new Vector3(Random.Range(-5, 5), Random.Range(-5, 5), Random.Range(-5, 5));
    }

    void FixedUpdate()
    {
        Vector3 vel = rigid.velocity;
        Transform trans = transform;
        // Velocity is expressed in the wing's local axes and then squared with its sign kept. For
        // example, 10 forward becomes 100.
        Vector3 motion = new Vector3(Vector3.Dot(vel, trans.right), Vector3.Dot(vel, trans.up), Vector3.Dot(vel, trans.forward));
        motion.x *= Mathf.Abs(motion.x);
        motion.y *= Mathf.Abs(motion.y);
        motion.z *= Mathf.Abs(motion.z);

        Vector3 relativeForce = Vector3.Scale(motion, drag);
        if (vehicle.slipstream)
        {
            relativeForce.z *= vehicle.slipstream.dragModifier;
        }

        float efficacyM = efficacy.Evaluate(damage);
        // Reverse motion is clamped to zero, so it produces no lift.
        motion.z = Mathf.Max(0.0f, motion.z + speedToLiftModifier);

        downforce = lift * motion.z * efficacyM;


        relativeForce.y += downforce;

        // downforceProportion scales only the force applied to the car, not the stored worldForce.
        worldForce = transform.TransformVector(relativeForce) * 0.55f;
        rigid.AddForceAtPosition(worldForce * downforceProportion, transform.position, ForceMode.Force);

        // curveScale is 1 - proportion * downforce / (2 * mass). For example, mass 700, downforce
        // 1400 and proportion 0.5 give 0.5.
        float vehicleWeight = vehicle.chassis.mass * 2f;


        if (isFront)
        {
            vehicle.wheels[1].curveScale = 1 - tyreFrictionProportion * downforce / vehicleWeight;
            vehicle.wheels[3].curveScale = 1 - tyreFrictionProportion * downforce / vehicleWeight;
        }
        else
        {
            vehicle.wheels[0].curveScale = 1 - tyreFrictionProportion * downforce / vehicleWeight;
            vehicle.wheels[2].curveScale = 1 - tyreFrictionProportion * downforce / vehicleWeight;
        }

        // Below 105, a detached mesh (for example after a snapshot restore) is reattached here at
        // its stored local pose.
        if (damage < 105 && detatchableMesh != null)
        {
            if (detatchableMesh.transform.parent == null)
            {
                detatchableMesh.transform.SetParent(meshParent);
                detatchableMesh.GetComponent<Collider>().enabled = false;
                Rigidbody rigidbody = detatchableMesh.GetComponent<Rigidbody>();
                rigidbody.isKinematic = true;
                rigidbody.mass = 1f;
                rigidbody.velocity = Vector3.zero;
                rigidbody.angularVelocity = Vector3.zero;
                detatchableMesh.transform.localPosition = meshPosition;
                detatchableMesh.transform.localRotation = meshRotation;
            }
            float damageMode = Mathf.InverseLerp(10, 100, damage);

            if (damage < 10)
            {
                jiggle = jiggleVel = Vector3.zero;
            }
            else
            {
                float bounceForceOffset = vel.magnitude;
                // A random kick fires with chance speed/10000 per step, so a speed of 50 gives 0.5
                // percent.
                if (Random.Range(0, 10000) < bounceForceOffset)
                {
                    jiggleVel += new Vector3(Random.Range(-bounceForceOffset, bounceForceOffset), Random.Range(-bounceForceOffset, bounceForceOffset), Random.Range(-bounceForceOffset, bounceForceOffset)) * 0.002f * damageMode;
                }

                // As damage rises from 10 to 100, the spring weakens from -0.5 to -0.1 and damping
                // eases from 0.95 to 0.995, so heavier damage wobbles looser and longer.
                Vector3 antiForce = jiggle * (Mathf.Lerp(-0.5f, -0.1f, damageMode));
                float limiter = Mathf.Lerp(0.95f, 0.995f, damageMode);

                jiggleVel += antiForce;
                jiggle += jiggleVel;

                jiggle *= limiter;
                jiggleVel *= limiter;
            }

            detatchableMesh.transform.localEulerAngles = jiggle + damageAngles * damageMode;
        }
    }


    /// <summary>
    /// The impact size is mapped through the damage curve and a perk modifier. The impact force is
    /// applied only to a piece released by this hit.
    /// </summary>
    public void HandleImpact(float impact, Vector3 drag, string tag, Vector3 force, Vector3 pos)
    {
        if (!CONT.WorldEvent.enableDamage) return;
        float impactDamageFactor = impactDamage.Evaluate(impact);
        impactDamageFactor *= Perks.PerkRegistry.collisionDamageMod;
        Rigidbody createdRigid = ApplyDamage(impactDamageFactor);
        if (createdRigid != null)
        {
            createdRigid.AddForceAtPosition(force, pos);
        }

        float frce = force.magnitude;
        ApplyJiggle(frce * scale);
    }

    /// <summary>
    /// damage and damageReport grow by the same amount. A rigidbody is returned only on the call
    /// that releases the mesh.
    /// </summary>
    Rigidbody ApplyDamage(float damageCaused)
    {
        damage += damageCaused;
        damageReport += damageCaused;

        if (damage >= 105 && detatchableMesh != null && detatchableMesh.transform.parent != null)
        {
            detatchableMesh.transform.SetParent(null, true);
            detatchableMesh.GetComponent<Collider>().enabled = true;
            Rigidbody rigidbody = detatchableMesh.GetComponent<Rigidbody>();
            rigidbody.isKinematic = false;
            rigidbody.mass = 10f;
            // The freed piece starts with the car's velocity at its position, so it does not jump.
            rigidbody.velocity = rigid.GetPointVelocity(rigidbody.position);
            rigidbody.angularVelocity = rigid.angularVelocity;
            return rigidbody;
        }

        return null;
    }

    public void ApplyJiggle(float jiggleForce)
    {
        jiggleForce = Mathf.Abs(jiggleForce);
        // Jiggle adds damage only above 40 damage, ramping up to full at 100. At 70 damage the
        // factor is 0.5.
        ApplyDamage(jiggleForce * 0.005f * Mathf.InverseLerp(40, 100f, damage));

        jiggleVel += new Vector3(Random.Range(-jiggleForce, jiggleForce), Random.Range(-jiggleForce, jiggleForce), Random.Range(-jiggleForce, jiggleForce)) * scale;
    }

    Vector3 jiggle;
    Vector3 jiggleVel;

    public bool Include()
    {
        return true;
    }

    /// <summary>
    /// Writes one value, and Retrieve must read back exactly one.
    /// </summary>
    public void Store(float[] buffer, ref int offset)
    {
        buffer[offset++] = damage;
    }

    public void Retrieve(float[] buffer, ref int offset)
    {
        float oldDamage = damage;
        damage = buffer[offset++];


        // This restores a state from before the mesh detached. FixedUpdate then reparents it.
        if (oldDamage >= 105 && damage < 105 && detatchableMesh != null)
        {
            Rigidbody rigidbody = detatchableMesh.GetComponent<Rigidbody>();
            rigidbody.isKinematic = true;
            rigidbody.mass = 1f;
            rigidbody.velocity = Vector3.zero;
            rigidbody.angularVelocity = Vector3.zero;
            detatchableMesh.transform.localPosition = meshPosition;
            detatchableMesh.transform.localRotation = meshRotation;
        }
    }

    Vector3 damageAngles;
}
