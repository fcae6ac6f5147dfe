/*
 * Simulates a vehicle's brakes. Apply sets each wheel's brake torque from the input and drives the
 * braking sound and the brake-light timer. ForceFixedUpdate turns the kinetic energy lost while
 * braking into disc temperature, cools it, and updates the glowing disc and pulsing tail light.
 * Upgrade blends torque and mass toward another Brakes. ReadyForTrack must run before Apply
 * because Apply uses sfx.
 */
using UnityEngine;

public class Brakes : MonoBehaviour
{
    public float mass;
    public float specificHeatCapacity;
    public float brakeTorque;
    public AnimationCurve fade;
    public AnimationCurve wear;
    public float cooling;
    public Vehicle vehicle;
    public float temperature;
    public float handicap = 1f;
    public float heatAbsorption;
    public bool applied;
    public float energy;
    public float energyChange;
    public float stuckOn;
    public bool broken;
    public bool worn;
    public float damage;
    public float damageReport;
    public float puffSparks = -1000f;
    public NoiseHandle sfx;
    public GameObject brakeLight;
    private float brakeLightOnUntil;
    private float brakeLightBlinkRate;
    private Material brakeMaterial;

    private void OnValidate()
    {
        if (!vehicle) vehicle = GetComponent<Vehicle>();
    }
    
    public void ReadyForTrack()
    {
        // The braking sound starts silent and follows this transform; Apply sets its volume and
        // pitch from then on.
        sfx = NoiseHandle.Obtain(gameObject, "Braking").Track(transform).Volume(0f).Play();
        puffSparks = -1000f;
    }
    
    public void Upgrade(Brakes to, int accel, int braking)
    {
        // InverseLerp maps levels 0..15 to 0..1 and clamps, so braking 6 moves torque 40% of the
        // way toward to.brakeTorque; mass blends by the accel level instead.
        this.brakeTorque = Mathf.Lerp(this.brakeTorque, to.brakeTorque, Mathf.InverseLerp(0f, 15f, (float) braking));
        this.mass = Mathf.Lerp(this.mass, to.mass, Mathf.InverseLerp(0f, 15f, (float) accel));
    }
    
    void Start()
    {
        // Energy needed to raise the disc by one degree; ForceFixedUpdate divides the absorbed
        // energy by this.
        heatAbsorption = specificHeatCapacity * mass;
        brakeLight = MyExtensions.FindInChildren(gameObject, "VFX_Tail_Light");
        brakeLightBlinkRate = Random.Range(5.5f, 6.5f);
        
        try
        {
            // Takes the first wheel's brake materials and keeps index 1 as the disc material that
            // gets tinted. It assigns the same array as shared materials on every wheel so one
            // tint shows on all discs. A missing child or renderer throws, which is swallowed and
            // leaves brakeMaterial null.
            var mats = MyExtensions
                .FindInChildren(vehicle.wheels[0].transform, "Wheel_Brake")
                .GetComponent<MeshRenderer>().materials;
            brakeMaterial = mats[1];
            
            foreach (var wheel in vehicle.wheels)
                MyExtensions
                    .FindInChildren(wheel.transform, "Wheel_Brake")
                    .GetComponent<MeshRenderer>().sharedMaterials = mats;
        }
        catch {}
        
    }

    public void Apply(float amt, float actualSpeed = 0, float sensibleSpeed = 0)
    {
        // applied reflects only the caller's input; stuckOn is added afterwards, so a stuck brake
        // adds torque without counting as applied.
        applied = amt > 0f;
        
        amt += stuckOn;
        
        // Worn brakes keep a tenth of the heat capacity, so the same energy raises their
        // temperature ten times as much.
        heatAbsorption = specificHeatCapacity * mass * (worn ? 0.1f : 1f);

        float damageFactor = 1f;
        for (var i = 0; i < vehicle.wheels.Length; i++)
        {
            // Each wheel gets half of brakeTorque scaled by input and handicap; e.g. amt 1,
            // brakeTorque 2000, handicap 1 gives 1000 per wheel.
            vehicle.wheels[i].wheel.brakeTorque = damageFactor * amt * brakeTorque * handicap * 0.5f;
            if (amt > 0f)
                vehicle.wheels[i].ExcessBraking(Mathf.Max(0, actualSpeed - sensibleSpeed));
            else vehicle.wheels[i].ExcessBraking(0);
        }
        if (applied) {
            float vel = vehicle.rigid.velocity.magnitude;
            // Volume eases 20% per call toward (speed-5)*0.3 clamped to 0..1, so it is silent
            // below 5 and full from about 8.3; pitch rises with speed.
            sfx.Volume(Mathf.Lerp(sfx.GetVolume(), Mathf.Clamp((vel - 5) * 0.3f, 0f, 1f), 0.2f)).Pitch(0.5f + vel / 100f);
            // Keeps the brake light pulsing for one second after the last applied call.
            brakeLightOnUntil = Time.fixedTime + 1f;
        }
        else sfx.Volume(0f);
    }

    static Color orange = new Color(1f, 0.365195f, 0f, 1f);
    
    public void ForceFixedUpdate()
    {
        float velSqr = vehicle.rigid.velocity.sqrMagnitude;
        float kinEnergy = 0.5f * vehicle.totalMass * velSqr;
        if (applied)
        {
            // Only a drop in kinetic energy while braking heats the disc; energy is stored every
            // step as the reference for the next comparison.
            if (kinEnergy < energy)
            {
                energyChange = energy - kinEnergy;
                temperature += energyChange / heatAbsorption;
            }
        }
        else energyChange = 0f;
        energy = kinEnergy;
        // cooling is a per-step multiplier, so a value below 1 decays temperature geometrically
        // toward zero.
        temperature *= cooling;

        // Lights
        float pulseLevel = 0.05f * (0.6f + Environment.inst.rainRate);
        // While the light timer runs, the integer part of time*blinkRate changes about six times a
        // second, and the scale doubles on even counts.
        if (Time.fixedTime < brakeLightOnUntil && (((int) (Time.fixedTime * brakeLightBlinkRate)) & 0x1) == 0)
            pulseLevel *= 2f;
        var brakeColour = Color.black;
        // Glow starts at 400 and reaches full red at 900; e.g. 650 gives red 0.5 and green 0.1.
        float redAmt = Mathf.Clamp01((temperature - 400f) / 500f);
        brakeColour.r = redAmt;
        brakeColour.g = redAmt * redAmt * 0.4f;
        if (brakeMaterial) brakeMaterial.color = brakeColour;
        brakeLight.transform.localScale = Vector3.one * pulseLevel;
    }

    void Update()
    {
    }
}
