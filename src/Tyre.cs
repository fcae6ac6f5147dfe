/*
 * Simulates one wheel's tyre. On each physics step, called from outside with the vehicle speed, it
 * reads the ground contact, looks up the surface, builds up wear and impairment, and writes new
 * friction curves into the WheelCollider. Update only drives visuals from that state, and
 * HandleImpact adds wear from collisions. Awake caches the collider's friction curves and
 * ApplyUpgrades then adjusts those caches, so ApplyUpgrades must run after Awake. Store and
 * Retrieve carry five values in a fixed order for snapshot rewinds.
 */
using Perks;
using System;
using UnityEngine;

public class Tyre : MonoBehaviour, ISnapshot
{

    /// <summary>
    /// One static downward ray is shared by every tyre, and its origin is reset before each cast.
    /// </summary>
    private static Ray wheelRay = new Ray(Vector3.zero, Vector3.down);

    private WheelHit hit;

    public WheelFrictionCurve sidewaysFriction;
    public WheelFrictionCurve forwardFriction;
    public WheelFrictionCurve forwardFrictionCache;
    public WheelFrictionCurve sidewaysFrictionCache;
    public AnimationCurve moistureMod;
    public string contactTag = "";
    public AnimationCurve stiffness;
    public AnimationCurve extremum;
    public AnimationCurve performanceCurve;
    public AnimationCurve powerCurve;
    public float maxGripWear = 0;
    public float maxGrip = 0;
    public float toe;
    public WheelCollider wheel;
    public GameObject wholeModel;
    public GameObject burstModel;
    public GameObject wheelSpinModel;
    public float wheelSpin;
    public float wear = 0;
    public float totalWearThisRace = 0;
    public float blowOut = 0;
    public float curveScale = 1;
    public float wearFactor = 1;
    public float wearRate = 0;
    public float impairment = 0;
    public float tractionControl;
    public Material[] tyreMaterials;
    public Material wheelSpinMaterial;
    public float forwardSlip;
    public float sidewaysSlip;
    public float RPM;
    private int textureOffsetPropertyID;

    public Color defaultColor = new Color(70f/255, 70f/255, 70f/255);
    public Color impairedColor = new Color(70f / 255, 70f / 255, 70f / 255);
    public SurfaceData touchingSurface;
    public float surfaceGrip = 0;
    public float damageReport;
    public float impairmentModifier;
    public string tyreTypeName;
    public bool buckled;
    public Vector3 groundNormal;
    void OnValidate()
    {
        if (wheel == null)
        {
            wheel = GetComponent<WheelCollider>();
        }
    }

    /// <summary>
    /// Keeps the last known surface's onTrack value while the wheel is airborne or the tag is
    /// unknown.
    /// </summary>
    private bool onTrack = true;
    private float excessBraking;
    private MeshRenderer slipVisual;
    bool aiCar = true;
    public float stiffnessScale = 1;
    void Awake()
    {
        Transform t = transform.Find("SlipVisualiser");

        if (t)
        {
            if (TWK.VisualiseG > 0)
            {
                slipVisual = t.GetComponent<MeshRenderer>();
            }
            else
            {
                t.gameObject.SetActive(false);
            }
        }

        if (wholeModel != null)
            tyreMaterials = wholeModel.GetComponent<MeshRenderer>().materials;

        if (wheelSpinModel)
            wheelSpinMaterial = wheelSpinModel.GetComponent<MeshRenderer>().material;

        wheel = GetComponent<WheelCollider>();
        sidewaysFriction = wheel.sidewaysFriction;
        forwardFriction = wheel.forwardFriction;
        sidewaysFrictionCache = wheel.sidewaysFriction;
        forwardFrictionCache = wheel.forwardFriction;

        // Forward friction levels off at 1 beyond its asymptote slip, in both the live curve and
        // the cache.
        forwardFriction.asymptoteValue = forwardFrictionCache.asymptoteValue = 1f;

        wheel.forwardFriction = forwardFriction;
        maxGrip = 0;

        // Samples the stiffness curve at whole wear values from 0 to 100 and records the peak and
        // the first wear at which it occurs.
        for (int i = 0; i <= 100; i++)
        {
            float v = stiffness.Evaluate(i) * stiffnessScale;
            if (v > maxGrip)
            {
                maxGrip = v;
                maxGripWear = i;
            }
        }
    }

    public bool ForceFixedUpdate(float vehicleSpeed, bool isAICar, bool pitting)
    {
        aiCar = isAICar;

        float moistureGripFactor = 1f;
        float puddleFill = 0;

        surfaceGrip = 0;
        contactTag = "";
        // Uses the impairment from the previous step: 55 gives 0.5, and the cap of 100 gives about
        // 0.09.
        impairmentModifier = Mathf.InverseLerp(110, 0, impairment);

        // perks
        float offTrackHandling = PerkRegistry.offTrackHandling;
        float impairmentReduction = PerkRegistry.impairmentReduction;

        if (wheel.GetGroundHit(out hit))
        {
            surfaceGrip = 1;
            touchingSurface = null;
            groundNormal = hit.normal;

            if (Environment.inst.surfaceTable.TryGetValue(hit.collider.tag, out touchingSurface))
            {
                // Only surfaces with suspensionWear above 1 add to the damage report, at most 1
                // per step.
                damageReport += Mathf.Clamp01(touchingSurface.suspensionWear - 1);

                // Grip blends from dry to wet by the surface's moisture, then the off-track perk
                // pulls it toward 1; a perk value of 1 removes surface grip differences and,
                // below, all surface drag.
                surfaceGrip = Mathf.Lerp(touchingSurface.grip, touchingSurface.wetgrip, touchingSurface.moistureLevel);
                surfaceGrip = Mathf.Lerp(surfaceGrip, 1, offTrackHandling);
                contactTag = hit.collider.tag;

                puddleFill = touchingSurface.moistureLevel;

                forwardSlip = hit.forwardSlip;
                sidewaysSlip = hit.sidewaysSlip;

                float drag = Mathf.Lerp(touchingSurface.drag, 0, offTrackHandling);
                wheel.attachedRigidbody.AddForceAtPosition(wheel.attachedRigidbody.velocity * drag, transform.position, ForceMode.Force);

                // Forward slip weighs 2.3 times as much as sideways slip, and the sum scales with
                // wheel load and step time. When the tag is missing from the table, this rate
                // keeps its previous value.
                wearRate = (Mathf.Abs(hit.forwardSlip * 2.3f) + Mathf.Abs(hit.sidewaysSlip * 1f)) * hit.force * (Time.fixedDeltaTime * wearFactor * touchingSurface.wearFactor);

                if (!isAICar)
                {
                    // The perk scales positive rates toward zero but leaves recovery untouched: a
                    // rate of 2 with perk 0.5 becomes 1, while -1 stays -1.
                    float impairmentRate = Mathf.Lerp(touchingSurface.impairmentRate, Mathf.Min(touchingSurface.impairmentRate, 0), impairmentReduction);
                    impairment = Mathf.Clamp(impairment + impairmentRate * vehicleSpeed * Time.fixedDeltaTime, 0, 100);

                    // colour impairment color
                    if (impairmentRate > 0)
                        impairedColor = Color.Lerp(impairedColor, touchingSurface.impairmentColor, 0.05f);

                    // Impairment lowers player wear linearly, halving it at 65; at the cap of 100
                    // about 23 percent remains.
                    wearRate *= Mathf.InverseLerp(130, 0, impairment);
                }

                onTrack = touchingSurface.onTrack;
            }
            else
            {
                Debug.Log("NO SURFACE DEFINED FOR " + hit.collider.tag + " ON " + hit.collider.name);
            }

            wheelRay.origin = hit.point + Vector3.up * 1f;
            // check for wet
            if (Physics.Raycast(wheelRay, 2.0f, Environment.waterLayerMask))
            {
                // quick hack to check underside
                puddleFill = Mathf.Max(puddleFill, Environment.inst.puddleFill);

                // Standing water sets the contact tag only when the fill is above 0.1.
                if (puddleFill > 0.1f)
                    contactTag = "Puddle";
            }

            // only apply tyre wear for cars that aren't in the pit 
            if (wearFactor != 0 && TWK.TyreWearEnabled == 1 && !pitting)
            {
                // A full puddle, fill 1, stops wear, and a stiffnessScale of 3 leaves the rate
                // unchanged.
                wearRate *= (1f - puddleFill);
                wearRate *= stiffnessScale / 3.0f;
                totalWearThisRace += wearRate;

                if (isAICar)
                {
                    // Any AI wear below 100 is clamped to at most 90 on each step.
                    if (wear < 100)
                        wear = Mathf.Min(90, wear + wearRate);
                }
                else
                {
                    // Player wear climbs at the full rate up to 100, then goes on past 100 at one
                    // fifth of the rate.
                    wear = wear < 100 ? Mathf.Min(100, wear + wearRate) : wear + (wearRate*0.2f);
                    moistureGripFactor = Mathf.Lerp(moistureMod.Evaluate(puddleFill), 1, PerkRegistry.dryGripInWetMod);
                }
            }

            if (float.IsNaN(wheel.rpm))
            {
                Debug.LogWarning("NAN: Wheel RPM", this);
            }

            tractionControl = 1;
        }
        else
        {
            tractionControl = 1;
            groundNormal = Vector3.zero;
        }


        // Beyond blowOut the tyre grips with a fixed stiffness of 0.3 instead of the curve value.
        float stiff = wear <= blowOut ? stiffness.Evaluate(wear):0.3f;
        // Lerp clamps its factor, so speeds of 10 or more give 1, a standstill gives 0.4 and a
        // speed of 5 gives 0.7.
        float speedFF = (Mathf.Lerp(0.4f, 1.0f, Mathf.Abs(vehicleSpeed / 10)));

        // surfaceGrip is 0 while airborne, so sideways stiffness drops to zero without ground
        // contact.
        sidewaysFriction.stiffness = stiff * performanceCurve.Evaluate(impairment) * speedFF * stiffnessScale * 0.6f * moistureGripFactor * surfaceGrip;

        sidewaysFriction.extremumSlip = sidewaysFrictionCache.extremumSlip * curveScale;
        sidewaysFriction.asymptoteSlip = sidewaysFrictionCache.asymptoteSlip * curveScale;

        wheel.sidewaysFriction = sidewaysFriction;

        // Forward stiffness rises from 20 percent at speed 12 or below to full at 60, then is
        // multiplied by the impairment factor.
        forwardFriction.stiffness = forwardFrictionCache.stiffness * Mathf.Clamp(vehicleSpeed / 60, 0.2f, 1f) * impairmentModifier;

        wheel.forwardFriction = forwardFriction;

        RPM = wheel.rpm;

        if (slipVisual)
        {
            float s = Mathf.Abs(sidewaysSlip);
            // The visualiser stretches with sideways slip relative to the extremum and turns red
            // past it.
            slipVisual.transform.localScale = new Vector3(0.5f, 0.5f, s / sidewaysFriction.extremumSlip);

            if (s > sidewaysFriction.extremumSlip)
            {
                slipVisual.material.color = Color.red;
            }
            else
            {
                slipVisual.material.color = Color.white;
            }
        }

        return onTrack;
    }

    void Update()
    {
        if (wholeModel == null || burstModel == null)
            return;

        // The tyre switches to the burst model once wear exceeds blowOut.
        bool wholeTyre = wear <= blowOut;
        wholeModel.SetActive(wholeTyre);
        burstModel.SetActive(!wholeTyre);

        if (!aiCar)
        {
            // now 0 - 100 rather than blowout - 100

            float wornness = 1f - (1f - Mathf.Clamp01(wear * 0.01f)) * (1f - Mathf.Clamp01(impairment / 100));

            // wornness combines wear and impairment as independent fractions: wear 50 and
            // impairment 20 give 1 - 0.5 * 0.8 = 0.6. The texture offset stops at 0.99.
            tyreMaterials[0].SetTextureOffset("_MainTex", -1 * Vector2.up * Mathf.Clamp(wornness, 0, 0.99f));

            Color c = Color.Lerp(defaultColor, impairedColor, Mathf.Clamp01(impairment/50));

            // Blur grows with wheel speed, up to 0.5 at 1000 rpm.
            c.a = Mathf.InverseLerp(0, 1000, Mathf.Abs(wheel.rpm)) * 0.5f;

            tyreMaterials[1].SetFloat("_Blur", c.a);
            tyreMaterials[0].SetColor("_Color", c);
        }

        // Wheelspin shows only the forward slip beyond the cached extremum, clamped to the range 0
        // to 1.
        float wheelSlip = Mathf.Clamp01(Mathf.Abs(forwardSlip) - forwardFrictionCache.extremumSlip);
        
        if (wheelSpinMaterial)
            wheelSpinMaterial.SetColor("_Color", Color.Lerp(Color.clear, Color.white, wheelSlip));

        // The larger of the scaled slip and the last ExcessBraking amount wins, and that amount
        // persists until it is replaced.
        wheelSpin = Mathf.Max(wheelSlip * 100, excessBraking);
    }
    public void ExcessBraking(float amt)
    {
        excessBraking = amt;
    }

    public void HandleImpact(float impact, Vector3 drag, string tag)
    {
        SurfaceData sd = null;
        // Impact damage applies only while wear is below blowOut, tyre wear is enabled and the tag
        // names a known surface.
        if (wear < blowOut && TWK.TyreWearEnabled == 1 && Environment.inst.surfaceTable.TryGetValue(tag, out sd))
        {
            float dmg = sd.impactDamage.Evaluate(impact) + sd.abrasionDamage.Evaluate(drag.magnitude);
            wear += dmg;
            totalWearThisRace += dmg;
            damageReport += dmg;
        }
    }

    public bool Include()
    {
        return wheel != null;
    }

    /// <summary>
    /// Must stay in step with Retrieve: five floats in the same order.
    /// </summary>
    public void Store(float[] buffer, ref int offset)
    {
        buffer[offset++] = wheel.suspensionDistance;
        buffer[offset++] = wheel.steerAngle;
        buffer[offset++] = wear;
        buffer[offset++] = totalWearThisRace;
        buffer[offset++] = impairment;
    }

    public void Retrieve(float[] buffer, ref int offset)
    {

        wheel.suspensionDistance = buffer[offset++];
        wheel.steerAngle = buffer[offset++];
        wear = buffer[offset++];
        totalWearThisRace = buffer[offset++];
        impairment = buffer[offset++];
    }

    public void ApplyUpgrades(int tier, int grip, int speed, float gripHCAP = 0f, float wearHCAP = 1f)
    {
        // Tyres whose name contains "rear" get a tier grip bonus, largest at tier 1; other tiers
        // add nothing.
        if (name.Contains("rear"))
        {
            switch (tier)
            {
                case 5: stiffnessScale += 0.3f; break;
                case 4: stiffnessScale += 0.45f; break;
                case 3: stiffnessScale += 0.6f; break;
                case 2: stiffnessScale += 0.7f; break;
                case 1: stiffnessScale += 1.0f; break;
            }
        }

        stiffnessScale += UpgradeTree.inst.appliedTyreGripModifier;
        wearFactor *= UpgradeTree.inst.appliedTyreWearModifier;
        stiffnessScale += gripHCAP;
        wearFactor *= wearHCAP;

        if (PerkRegistry.warmTyres)
        {
            // Warm tyres start with 8 to 12 wear and wear 10 percent more slowly.
            wear = UnityEngine.Random.Range(8f, 12f);
            wearFactor *= 0.9f;
        }

        // After its peak the sideways curve stays flat at the peak value. The asymptote slip moves
        // toward extremumSlip + 0.1 by (speed - grip) * 0.1, so a gap of 5 moves it halfway and a
        // gap of 0 or less leaves it unchanged.
        sidewaysFrictionCache.asymptoteValue = sidewaysFriction.asymptoteValue = sidewaysFrictionCache.extremumValue;
        sidewaysFrictionCache.asymptoteSlip = sidewaysFriction.asymptoteSlip = Mathf.Lerp(sidewaysFrictionCache.asymptoteSlip, sidewaysFrictionCache.extremumSlip + 0.1f, Mathf.Clamp01((speed - grip) * 0.1f));
    }
}
