/*
 * Models a gearbox with upgradeable working ratios. A shift drops the clutch and counts down
 * before the new gear engages, and each fixed step derives engine RPM from the average wheel speed
 * times the current ratio. ForceFixedUpdate must run every physics step, because it both completes
 * pending shifts and writes the engine RPM; it also drives the damage effects. Only the gear goes
 * into snapshots, and Retrieve restores it settled, with the clutch engaged.
 */
using System;
using UnityEngine;

// Manages the gears.
public class Gearbox : MonoBehaviour, ISnapshot
{
    public float[] ratios;
    /// <summary>
    /// Working copy, so Upgrade can blend without touching the serialized ratios. Index 0 is
    /// neutral: shifts never go below 1, and ForceFixedUpdate stops early in gear 0.
    /// </summary>
    private float[] liveRatios;

    public float autoChangeTime;

    public Vehicle vehicle;
    public WheelCollider[] wheels;

    public int inGear = 1;
    public int targetGear = 1;

    public float inputRpm;
    public float clutch = 1;
    public float changeTimer;
    public float powerRating;
    public int gearChanges;
    public float damage;
    public float damageReport;
    public float puffOil = -1000f;
    private float disallowChangeDownTimer;
    private float disallowChangeUpTimer;
    public bool broken;
    public bool worn;
    private bool raceBegun;
    private GameObject damageFX;
    private Animator carParticleAnimator;
    private void Awake()
    {
        liveRatios = (float[])ratios.Clone();
    }

    public void Upgrade(Gearbox to, int speed, int gearchange)
    {
        for (int i = 0; i < ratios.Length; ++i)
        {
            // Each upgrade level is a fifteenth of the way to the target's ratios, e.g. speed 5
            // goes a third of the way. The ratios always blend from the base array, and the target
            // must have at least as many ratios.
            liveRatios[i] = Mathf.Lerp(ratios[i], to.ratios[i], Mathf.InverseLerp(0, 15, speed));
        }

        autoChangeTime = Mathf.Lerp(autoChangeTime, to.autoChangeTime, Mathf.InverseLerp(0, 15, gearchange));
    }

    void Start()
    {
        // BeginRace is registered with ReadySteady under R_CanDrive and puts the car in first
        // gear.
        ReadySteady.WaitForIt("R_CanDrive", BeginRace);
        damageFX = gameObject.FindInChildren("VFX_DAMAGE_Gearbox");
        carParticleAnimator= GetComponent<Animator>();
    }

    void Update()
    {

    }

    // Start in gear all the time now.
    // Otherwise the middle of the grid gets clogged up!
    private void BeginRace()
    {
        inGear = 1;
        targetGear = 1;
        raceBegun = true;
        
        // Reset puff timing
        puffOil = -1000f; 
    }

    /// <summary>
    /// Refuses while a shift is pending (clutch 0 or target differs from gear), when broken, in
    /// neutral or in top gear. A worn box has a one-in-ten chance of adding 0.5 to 1 second to the
    /// shift.
    /// </summary>
    public bool ChangeUp()
    {
        // Refuse to change if ...
        if (clutch == 0 || targetGear != inGear || broken || inGear == 0)
            return false;

        if (inGear == liveRatios.Length - 1)
            return false;

        targetGear = inGear + 1;
        changeTimer = autoChangeTime;

        if (worn && UnityEngine.Random.Range(0, 10) == 0)
        {
            changeTimer += UnityEngine.Random.Range(0.5f, 1f);
            Debug.Log("Slow Gearchange");
        }

        clutch = 0;
        gearChanges++;
        return true;
    }

    public bool ChangeDown()
    {
        // Refuse to change if ...
        if (clutch == 0 || targetGear != inGear || broken || inGear == 0)
            return false;

        // Downshifts stop at first gear, so neutral is never selected here.
        if (inGear == 1)
            return false;

        targetGear = inGear - 1;
        changeTimer = autoChangeTime;

        if(worn && UnityEngine.Random.Range(0,10) == 0)
        {
            changeTimer += UnityEngine.Random.Range(0.5f, 1f);
            Debug.Log("Slow Gearchange");
        }

        clutch = 0;
        gearChanges++;
        return true;
    }

    /// <summary>
    /// Predicts the RPM after a downshift from the ratio between gears, e.g. 6000 at ratio 1.0
    /// going to a ratio of 1.5 gives 9000. It returns 1e6 while a shift is pending or in neutral,
    /// and the current RPM in first gear.
    /// </summary>
    public float ChangeDownRPM()
    {
        if (clutch == 0 || targetGear != inGear || inGear == 0)
            return 1e6f;

        if (inGear == 1)
            return inputRpm;

        return inputRpm * liveRatios[inGear - 1] / liveRatios[inGear];
    }

    private void DoGearChange()
    {
        if (targetGear != inGear)
        {
            // The countdown only runs while a shift is pending; the clutch re-engages on the step
            // the timer drops below zero.
            changeTimer -= Time.fixedDeltaTime;

            if (changeTimer < 0)
            {
                inGear = targetGear;
                clutch = 1;
            }
        }
    }

    public void NudgeGearUp()
    {
        if (clutch == 0 || targetGear != inGear || inGear == 0)
            return;

        if (inGear == liveRatios.Length - 1)
            return;

        // ChangeUp still refuses a broken box, but the timers below are set either way.
        ChangeUp();

        disallowChangeDownTimer = 1f;
        disallowChangeUpTimer = 0f;
    }

    public void NudgeGearDown()
    {
        if (clutch == 0 || targetGear != inGear || inGear == 0)
            return;

        if (inGear == 1)
            return;

        ChangeDown();

        disallowChangeDownTimer = 0f;
        disallowChangeUpTimer = 1f;
    }

    public void ForceFixedUpdate()
    {
        // This runs first, so a shift that completes on this step already uses the new ratio
        // below.
        DoGearChange();

        // Bail early if we're in neutral.
        if (inGear == 0)
            return;

        inputRpm = 0f;
        for (int w = 0; w < wheels.Length; ++w)
        {
            inputRpm += wheels[w].rpm;
        }
        // The sum is multiplied by the ratio and then divided by the wheel count, e.g. wheels at
        // 500 and 700 in ratio 3 give 1800.
        inputRpm *= liveRatios[inGear];
        inputRpm /= wheels.Length;

        if (float.IsNaN(inputRpm))
        {
            Debug.LogWarning("NAN: gearbox inputRPM", this);
        }

        // While the clutch is out, the engine RPM is left alone during the shift.
        if (clutch > 0)
        {
            vehicle.engine.RPM = inputRpm;
        }

        if (damageFX)
        {
            // A puffOil time still in the future shows the full effect. Otherwise damage above 70
            // shows it, at full strength when broken and scaled from 70 to 200 when not, e.g. 135
            // gives 0.5.
            if(puffOil > Time.time)
            {
                damageFX.SetActive(true);
                carParticleAnimator.SetFloat("GearboxDamage", 1f);
            }
            else if(damage > 70)
            {
                damageFX.SetActive(true);

                if (broken)
                {
                    carParticleAnimator.SetFloat("GearboxDamage", 1f);
                }
                else
                {
                    carParticleAnimator.SetFloat("GearboxDamage",
                        Mathf.InverseLerp(70f, 200f, damage));
                }
            }
            else
            {
                damageFX.SetActive(false);
            }
        }
    }

    public void Store(float[] buffer, ref int offset)
    {
        // The gear is stored as a float and cast back to int in Retrieve.
        buffer[offset++] = inGear;
    }

    public void Retrieve(float[] buffer, ref int offset)
    {
        inGear = (int)buffer[offset++];
        // Target matches gear and the clutch is engaged, so any shift pending at save time is
        // dropped on restore.
        targetGear = inGear;
        clutch = 1;
    }

    public bool Include()
    {
        return true;
    }
}
