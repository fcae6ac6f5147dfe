/*
 * Drives HUD damage indicators for six car components. Each ComponentMetadata colours its images
 * by a damage value and pushes them along local z by a damage report, easing them back over time.
 * ComponentMonitor reads the vehicle's component state each physics step, feeds each indicator,
 * then zeroes the reports so each hit acts once. ComponentMetadata.Awake must run before its
 * Update, because Update offsets from the positions that Awake records.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ComponentMetadata
{
    public Image[] monitors;

    /// <summary>
    /// Filled by Awake; until then Update would index a null array.
    /// </summary>
    private Vector3[] defaultPositions;
    public Color damage_Zero;
    public Color damage_Moderate;
    public Color damage_High;
    public Color damage_Destroyed;

    public float debugDamage;

    public float damageReportDirection = 1f;

    public void Awake()
    {
        defaultPositions = new Vector3[monitors.Length];
        for(int i = 0; i < monitors.Length; i++)
        {
            defaultPositions[i] = monitors[i].transform.localPosition;
        }
    }

    public void Update(float damageReport, float damage, RacingContext rc)
    {
        debugDamage = damage;
        Color32 healthColour;

        // Damage bands: 0–50 blends zero to moderate, 50–100 blends moderate to high, 100–105
        // flashes between black and high on sin(6t), and 105 or more shows the destroyed colour.
        // For example, damage 25 sits halfway between the zero and moderate colours.
        if (damage < 50f)
        {
            healthColour = Color32.Lerp(damage_Zero, damage_Moderate, Mathf.InverseLerp(0, 50, damage));
        }
        else if (damage < 100f)
        {
            healthColour = Color32.Lerp(damage_Moderate, damage_High, Mathf.InverseLerp(50, 100, damage));
        }
        else if (damage < 105f)
        {
            healthColour = Color32.Lerp(Color.black, damage_High, (Mathf.Sin(Time.time*6f)*0.5f + 0.5f));
        }
        else
        {
            healthColour = damage_Destroyed;
        }

        for (int i = 0; i < monitors.Length; i++)
        {
            Image monitor = monitors[i];
            monitor.color = healthColour;

            Vector3 newpos = monitor.transform.localPosition - defaultPositions[i];
            // The offset decays by 10% each call but never falls below the current report, and
            // damageReportDirection sets its sign. An offset of 10 with report 0 becomes 9; with
            // report 12 it jumps to 12.
            newpos.z *= 0.9f;

            newpos.z  = Mathf.Max(damageReport, Mathf.Abs(newpos.z)) * damageReportDirection;
            newpos   += defaultPositions[i];
            monitor.transform.localPosition = newpos;
        }
    }

}

public class ComponentMonitor : MonoBehaviour
{
    public RacingContext racingContext;
    public ComponentMetadata frontWing;
    public ComponentMetadata rearWing;
    public ComponentMetadata engine;
    public ComponentMetadata brakes;
    public ComponentMetadata suspension;
    public ComponentMetadata gearbox;

    WearMonitor monitor;

    void Awake()
    {
        frontWing.Awake();
        rearWing.Awake();
        engine.Awake();
        brakes.Awake();
        suspension.Awake();
        gearbox.Awake();
    }

    void Start()
    {
        
    }

    /// <summary>
    /// Reliability is ignored. Capping wear at 100 keeps wear-only values in the gradient bands, so
    /// they never reach the flashing or destroyed colours.
    /// </summary>
    private float WearAsDamage(float reliability, float wear)
    {
        return Mathf.Min(wear, 100f);
    }


    void FixedUpdate()
    {
        Vehicle vehicle = racingContext.vehicle;
        if (monitor == null)
        {
            // The WearMonitor is looked up once, on first use, and then only stored.
            monitor = vehicle.GetComponent<WearMonitor>();
        }

        frontWing .Update(vehicle.frontWing.damageReport, vehicle.frontWing.damage, racingContext);
        rearWing  .Update(vehicle.rearWing .damageReport, vehicle.rearWing .damage, racingContext);
        // A broken part reports 105 (destroyed colour) and a worn part 102 (flashing band);
        // otherwise the reported value is capped wear. The suspension indicator reads the chassis.
        engine    .Update(vehicle.engine   .damageReport, vehicle.engine   .broken  ? 105f : vehicle.engine   .worn ? 102f : WearAsDamage(TWK.UEngineReliability   , racingContext.engineWear   ), racingContext);
        brakes    .Update(vehicle.brakes   .damageReport, vehicle.brakes   .broken  ? 105f : vehicle.brakes   .worn ? 102f : WearAsDamage(TWK.UBrakesReliability    , racingContext.brakesWear   ), racingContext);
        suspension.Update(vehicle.chassis  .damageReport, vehicle.chassis  .broken  ? 105f : vehicle.chassis  .worn ? 102f : WearAsDamage(TWK.USuspensionReliability , racingContext.suspensionWear), racingContext);
        gearbox   .Update(vehicle.gearbox  .damageReport, vehicle.gearbox  .broken  ? 105f : vehicle.gearbox  .worn ? 102f : WearAsDamage(TWK.UGearboxReliability    , racingContext.gearboxWear  ), racingContext);

        // Zeroing after reading makes each report a one-step kick, which the 0.9 decay in
        // ComponentMetadata.Update then fades out.
        vehicle.frontWing.damageReport = vehicle.rearWing.damageReport = vehicle.engine.damageReport = vehicle.brakes.damageReport = vehicle.chassis.damageReport = vehicle.gearbox.damageReport = 0f;
    }
    
}
