/*
 * Tracks per-vehicle component wear during a race once a two-second settle delay has passed. Each
 * physics step adds engine, brake, gearbox and suspension wear to the racing context, plus
 * per-wheel tyre wear and damage. Each component is first flagged worn above 100 wear. Above 105,
 * its failure is scheduled 1 to 30 seconds ahead; when that time passes, the matching failure
 * method breaks the part with sound, pit messages and camera shake. The PatchUp methods reverse
 * this and clear the wear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// This script monitors a vehicle for a given race to determine damage penalties
public class WearMonitor : MonoBehaviour
{
    public double parEngineWear;
    public double parBrakingWork;
    public double parPowerDelivered;
    public double parLateralG;
    public double parSuspensionAbuse;

    public double counter;
    
    public double totalEnginePowerOutput;
    public double totalBrakingWork;
    public double totalPowerDelivered;
    public double totalLateralGSustained;
    public double totalSuspensionAbuse;
    
    public double enginePowerOutput;
    public double brakingWork;
    public double powerDelivered;
    public double lateralGSustained;
    public double suspensionAbuse;

    public UpgradeNode installedEngine;
    public UpgradeNode installedGearbox;
    public UpgradeNode installedSuspension;
    public UpgradeNode installedBrakes;

    private Vehicle vehicle;
    private Vector3 oldRigidVel;
    private int lapsComplete;

    /// <summary>
    /// 0 means no failure is pending. A positive value is the Time.time at which the failure fires.
    /// After firing, it is pushed about 100000 seconds ahead, so the failure neither fires again
    /// nor gets rescheduled until a repair resets it to 0.
    /// </summary>
    private float suspensionFailureTime;    
    private float engineFailureTime;
    private float gearboxFailureTime;
    private float brakesFailureTime;

    /// <summary>
    /// Per-component multipliers applied to the wear added in FixedUpdate. perGearChangeWear is
    /// added once for each newly counted gear change.
    /// </summary>
    public float engineWearScale;
    public float suspensionWearScale;
    public float brakesWearScale;
    public float gearboxWearScale;
    public float perGearChangeWear;

    /// <summary>
    /// Scales the off-track tyre load into suspension wear.
    /// </summary>
    public float tyreAbuseScale;

    /// <summary>
    /// Each wheel's height along the vehicle's up axis at the previous physics step, indexed 0 to 3
    /// like vehicle.wheels. Used to get the change per step.
    /// </summary>
    private float[] suspensionDistances = new float[4];

    /// <summary>
    /// FixedUpdate does nothing until Settle sets this from the world event's damage switch.
    /// </summary>
    private bool doMonitoring;

    /// <summary>
    /// The last gear-change count seen on the gearbox, so only changes since the previous step add
    /// wear.
    /// </summary>
    private int countedGearChanges;
    
    void Start()
    {
        doMonitoring = false;
        vehicle = GetComponent<Vehicle>();
        // The coroutine runs until its first wait immediately, and only enables monitoring after
        // two seconds.
        StartCoroutine(Settle());
        engineFailureTime = 0;
        suspensionFailureTime = 0;
        gearboxFailureTime = 0;
        brakesFailureTime = 0;
    }

    /// <summary>
    /// The spring stiffness recorded when the suspension snapped. It stays 0 until then, which
    /// tells PatchUpSuspension whether there is anything to restore.
    /// </summary>
    private float originalSuspensionSpring;

    /// <summary>
    /// Repairs all four components silently, so none of the cleared wear is added to
    /// TWK.RepairedWear.
    /// </summary>
    public void ValetCar()
	{
        PatchUpBrakes(true);
        PatchUpEngine(true);
        PatchUpGearbox(true);
        PatchUpSuspension(true);
	}

    private void BlowUpEngine()
    {
        // Keeping this nonzero also stops the worn and scheduling checks in FixedUpdate from
        // acting on the engine again.
        engineFailureTime = Time.time + 100000;

        vehicle.engine.broken = true;

        Hullabaloo.AutoPlay("DamageEngine");

        // Queues a message in this vehicle's own racing context, then a multiplayer message naming
        // this vehicle. The audio clips for both come from the single-player context's feedback.
        vehicle.racingContext.feedback.QueuePitMessage("[ENGINE_DESTROYED]", "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageDestroyed, null, 0f, false, false);
        Context.Box("MPlayer", vehicle.racingContext);
        InRaceFeedback.QueuePitMessageMultiplayer("[MP_PLAYER_ENGINE_FAIL]", "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageRivalProblem, vehicle);

        vehicle.racingContext.raceCamera.Jiggle(0.1f, 1.9f, 0.9f);
        vehicle.racingContext.raceCamera.PosJiggle(0.2f, 1.9f, 0.9f);
    }
    
    /// <summary>
    /// Clears the failure timer, wear and broken and worn flags, so FixedUpdate can flag and
    /// schedule the engine afresh.
    /// </summary>
    public void PatchUpEngine(bool silent = false)
    {
        engineFailureTime = 0f;

        if (!silent)
        {
            // Only wear above 50 is credited, and it must be read before the reset below. Wear of
            // 120 adds 70, while wear of 40 adds 0.
            TWK.RepairedWear += Mathf.Max(0, vehicle.racingContext.engineWear - 50.0f);
        }

        vehicle.racingContext.engineWear = 0f;
        vehicle.engine.broken = false;
        vehicle.engine.worn = false;
    }

    private void SnapSuspension()
    {
        vehicle.chassis.broken = true;

        // The integer Random.Range excludes its maximum, so the index is 0 to 3 and the buckle is
        // up to 4 degrees per axis.
        BuckleWheel(vehicle, UnityEngine.Random.Range(0, 4), 4f);

        suspensionFailureTime = Time.time + 100000;

        // Picks wheel 1 or wheel 3 with roughly even odds.
        int too = UnityEngine.Random.Range(0, 1f) > 0.5 ? 1 : 3;
        // The stiffness is recorded before the spring is softened to 10, so the repair can restore
        // it.
        originalSuspensionSpring = vehicle.wheels[too].wheel.suspensionSpring.spring;
        JointSpring js = vehicle.wheels[too].wheel.suspensionSpring;
        js.spring = 10;
        // JointSpring is a struct, so the modified copy has to be assigned back for the wheel to
        // change.
        vehicle.wheels[too].wheel.suspensionSpring = js;

        // A random toe of up to 5 either way on the softened wheel.
        vehicle.wheels[too].toe = UnityEngine.Random.Range(-5f, 5f);

        Hullabaloo.AutoPlay("DamageSuspension");
        
        vehicle.racingContext.feedback.QueuePitMessage("[SUSPENSION_DESTROYED]", "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageDestroyed, null, 0f, false, false);
        Context.Box("MPlayer", vehicle.racingContext);
        InRaceFeedback.QueuePitMessageMultiplayer("[MP_PLAYER_SUSPENSION_FAIL]", "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageRivalProblem, vehicle);

        vehicle.racingContext.raceCamera.Jiggle(0.05f, 1.9f, 0.9f);
        vehicle.racingContext.raceCamera.PosJiggle(0.1f, 0.2f, 0.9f);
    }
    
    /// <summary>
    /// Undoes both the worn stage and a snap. Every wheel is unbuckled, and the spring and toe are
    /// reset on wheels 1 and 3.
    /// </summary>
    public void PatchUpSuspension(bool silent = false)
    {
        vehicle.chassis.broken = false;
        vehicle.chassis.worn = false;

        suspensionFailureTime = 0f;

        if (!silent)
        {
            TWK.RepairedWear += Mathf.Max(0, vehicle.racingContext.suspensionWear - 50.0f);
        }

        vehicle.racingContext.suspensionWear = 0f;

        foreach (var tyre in vehicle.wheels)
        {
            tyre.buckled = false;
            // Sets the model that BuckleWheel rotates back to a fixed rest angle, discarding every
            // accumulated buckle.
            tyre.transform.GetChild(0).GetChild(0).localEulerAngles = new Vector3(0,0,-90);
        }

        // Wheels 1 and 3 get back the stiffness recorded when the suspension last snapped.
        if (originalSuspensionSpring > 0)
        {
            // Which of the two wheels was softened is not stored, so both get the recorded
            // stiffness.
            JointSpring js = vehicle.wheels[1].wheel.suspensionSpring; js.spring = originalSuspensionSpring;
            vehicle.wheels[1].wheel.suspensionSpring = js;
            js = vehicle.wheels[3].wheel.suspensionSpring; js.spring = originalSuspensionSpring;
            vehicle.wheels[3].wheel.suspensionSpring = js;
        }

        vehicle.wheels[1].toe = 0;
        vehicle.wheels[3].toe = 0;
    }

    private void JamGearbox()
    {
        // As with the engine, the distant time marks the gearbox as already failed.
        gearboxFailureTime = Time.time + 100000;

        vehicle.gearbox.broken = true;

        vehicle.racingContext.feedback.QueuePitMessage("[GEARBOX_DESTROYED]", "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageDestroyed, null, 0f, false, false);
        Hullabaloo.AutoPlay("DamageGearbox");
        Context.Box("MPlayer", vehicle.racingContext);
        InRaceFeedback.QueuePitMessageMultiplayer("[MP_PLAYER_GEARBOX_FAIL]", "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageRivalProblem, vehicle);
        
        vehicle.racingContext.raceCamera.Jiggle(0.05f, 1.9f, 0.9f);
        vehicle.racingContext.raceCamera.PosJiggle(0.1f, 1.9f, 0.9f);
    }
    
    /// <summary>
    /// Clears the gearbox timer, wear and flags; wear above 50 is credited unless silent.
    /// </summary>
    public void PatchUpGearbox(bool silent = false)
    {
        gearboxFailureTime = 0f;

        if (!silent)
        {
            TWK.RepairedWear += Mathf.Max(0, vehicle.racingContext.gearboxWear - 50.0f);
        }

        vehicle.racingContext.gearboxWear = 0f;
        vehicle.gearbox.broken = false;
        vehicle.gearbox.worn = false;
    }

    private void DestroyBrakes()
    {
        vehicle.brakes.broken = true;
        brakesFailureTime = Time.time + 100000;
        
        // The handicap stays between 0.1 and 0.2 until repair sets it back to 1.
        vehicle.brakes.handicap = UnityEngine.Random.Range(0.1f, 0.2f);

        // One of wheels 1 and 3 gets heavy damping of 7 to 15, compared with the 0.25 the repair
        // restores.
        int toe = UnityEngine.Random.Range(0, 1f) > 0.5 ? 1 : 3;
        vehicle.wheels[toe].wheel.wheelDampingRate = UnityEngine.Random.Range(7f, 15f);
        // Turns on the brake damage effect on that same wheel, found by child object name.
        vehicle.wheels[toe].transform.FindInChildren("VFX_DAMAGE_Brakes").gameObject.SetActive(true);
        
        vehicle.racingContext.feedback.QueuePitMessage("[BRAKES_DESTROYED]", "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageDestroyed, null, 0f, false, false);
        Context.Box("MPlayer", vehicle.racingContext);

        Hullabaloo.AutoPlay("DamageBrakes");

        InRaceFeedback.QueuePitMessageMultiplayer("[MP_PLAYER_BRAKES_FAIL]", "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageRivalProblem, vehicle);

        vehicle.racingContext.raceCamera.Jiggle(0.05f, 1.9f, 0.9f);
        vehicle.racingContext.raceCamera.PosJiggle(0.1f, 1.9f, 0.9f);
    }
    
    /// <summary>
    /// Resets both wheels 1 and 3, because the broken-brake pass does not record which wheel it
    /// damaged.
    /// </summary>
    public void PatchUpBrakes(bool silent = false)
    {
        vehicle.brakes.broken = false;
        vehicle.brakes.worn= false;
        brakesFailureTime = 0f;

        if (!silent)
        {
            TWK.RepairedWear += Mathf.Max(0, vehicle.racingContext.brakesWear - 50.0f);
        }

        vehicle.racingContext.brakesWear = 0f;
        
        vehicle.brakes.handicap = 1f;
        
        vehicle.wheels[1].wheel.wheelDampingRate = 0.25f;
        vehicle.wheels[3].wheel.wheelDampingRate = 0.25f;
        
        vehicle.wheels[1].transform.FindInChildren("VFX_DAMAGE_Brakes").gameObject.SetActive(false);
        vehicle.wheels[3].transform.FindInChildren("VFX_DAMAGE_Brakes").gameObject.SetActive(false);
    }
	void Update()
	{
    }

    /// <summary>
    /// A wheel with no surface data adds 0, which lowers the four-wheel average below.
    /// </summary>
    float SurfaceSuspensionWear(SurfaceData sd)
    {
        if (sd == null)
        {
            return 0f;
        }
        else
        {
            return sd.suspensionWear;
        }
    }

    /// <summary>
    /// Order per step: stop if not monitoring or the race is finished, fire any due failures, flag
    /// worn components, schedule failures, then add this step's wear and tyre effects.
    /// </summary>
    void FixedUpdate()
    {
        if (!doMonitoring) return;

        if(vehicle.raceRecord.finishedRace)
        {
            return;
        }

        // A due engine failure waits until throttle is above 0.5, so it can stay pending for some
        // time.
        if(engineFailureTime != 0 && Time.time > engineFailureTime && vehicle.engine.throttle > 0.5f)
        {
            BlowUpEngine();
        }

		if (suspensionFailureTime != 0 && Time.time > suspensionFailureTime)
		{
            SnapSuspension();
        }

        if (gearboxFailureTime != 0 && Time.time > gearboxFailureTime)
        {
            JamGearbox();
		}

        if (brakesFailureTime != 0 && Time.time > brakesFailureTime && vehicle.brakes.applied) //First condition checks if it's valid to trigger a brake failure. Second condition is needed or else it'll lock up the car and the car is unable to move.
        {
            DestroyBrakes();
		}

        // The worn flag is raised once per repair cycle, and only while no failure is pending or
        // done. Two random wheels, possibly the same one, buckle by up to 3 degrees per axis.
        if (!vehicle.chassis.worn && suspensionFailureTime == 0 && vehicle.racingContext.suspensionWear > 100f)
        {
            vehicle.chassis.worn = true;
            BuckleWheel(vehicle, UnityEngine.Random.Range(0, 4), 3f);
            BuckleWheel(vehicle, UnityEngine.Random.Range(0, 4), 3f);

            vehicle.racingContext.feedback.QueuePitMessage("[SUSPENSION_CRITICAL]", "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageCritical, null, 0f, false, false);
        }

        if (!vehicle.engine.worn && engineFailureTime == 0 && vehicle.racingContext.engineWear > 100f)
        {
            vehicle.engine.worn = true;
            vehicle.racingContext.feedback.QueuePitMessage("[ENGINE_CRITICAL]", "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageCritical, null, 0f, false, false);
        }

        if (!vehicle.brakes.worn && brakesFailureTime == 0 && vehicle.racingContext.brakesWear > 100f)
        {
            vehicle.brakes.worn = true;
            vehicle.racingContext.feedback.QueuePitMessage("[BRAKES_CRITICAL]", "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageCritical, null, 0f, false, false);
        }

        if (!vehicle.gearbox.worn && gearboxFailureTime == 0 && vehicle.racingContext.gearboxWear > 100f)
        {
            vehicle.gearbox.worn = true;
            vehicle.racingContext.feedback.QueuePitMessage("[GEARBOX_CRITICAL]", "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageCritical, null, 0f, false, false);
        }

        // Wear of 106 at Time.time 60 schedules the suspension to fail at some point between 61
        // and 91.
        if (suspensionFailureTime == 0 && vehicle.racingContext.suspensionWear > 105f)
        {
            suspensionFailureTime = Time.time + UnityEngine.Random.Range(1f, 30f);
        }

        if (engineFailureTime == 0 && vehicle.racingContext.engineWear > 105f)
        {
            engineFailureTime = Time.time + UnityEngine.Random.Range(1f, 30f);
        }

        if(brakesFailureTime == 0 && vehicle.racingContext.brakesWear > 105f)
        {
            brakesFailureTime = Time.time + UnityEngine.Random.Range(1f, 30f);
        }

        if (gearboxFailureTime == 0 && vehicle.racingContext.gearboxWear > 105f)
        {
            gearboxFailureTime = Time.time + UnityEngine.Random.Range(1f, 30f);
        }

        // EVENT - MECHANICAL SYMPATHY
        // Damage scale is driven by vehicle speed. Higher speed = more wear.
        float wearScale = vehicle.rigid.velocity.magnitude * Time.fixedDeltaTime * 0.001f;
        // The world event multiplier is applied separately to each wear increment below, not
        // folded into wearScale.
        float perk = CONT.WorldEvent.componentWear;

        // EVENT - PERK SYSTEM MECHANICAL SYMPATHY
        // Perks scale the component wear on top of the World Event modifier.
        wearScale *= Perks.PerkRegistry.componentWearMod;

        // Monitor for driveline stress. Engine power demand increases wear.
        vehicle.racingContext.engineWear += perk * wearScale * Mathf.Clamp01(vehicle.control.accelerationIntent) * engineWearScale * (vehicle.slipstream.boosting ? 2f : 1f);
        
        // Monitor for brake stress. Any negative acceleration intent values are considered braking.
        vehicle.racingContext.brakesWear -= perk * wearScale * Mathf.Clamp(vehicle.control.accelerationIntent, -1, 0) * brakesWearScale;

        // Averages the four wheels' surface suspension factors. For example, surfaces of 1, 1, 2
        // and 0 average to 1.
        float averageSuspensionWear = (
            SurfaceSuspensionWear(vehicle.wheels[0].touchingSurface) +
            SurfaceSuspensionWear(vehicle.wheels[1].touchingSurface) +
            SurfaceSuspensionWear(vehicle.wheels[2].touchingSurface) +
            SurfaceSuspensionWear(vehicle.wheels[3].touchingSurface)
            ) * 0.25f;

        // Monitor for sustained terrain damage wear. Steering also contributes to this, because the wishbones have some
        // lateral load on them. Accelerating and braking also introduces fore-aft damage on the mounting points.
        float forcefulness = (Mathf.Abs(vehicle.control.leftRight) + Mathf.Abs(vehicle.control.accelerationIntent));

        // The suspension gains wear only when the average surface factor is nonzero. Steering and
        // throttle or brake magnitudes add together, so full lock at full throttle gives a
        // forcefulness of 2.
        vehicle.racingContext.suspensionWear += perk * wearScale * forcefulness * suspensionWearScale * averageSuspensionWear;

        // Monitor chassis damage report for visual damage.
        vehicle.chassis.damageReport += perk * Mathf.Clamp(averageSuspensionWear - 1f, 0, 0.5f);

        // Monitor for gearbox stress. Any positive acceleration intent values are considered shifting up for this.
        vehicle.racingContext.gearboxWear += perk * wearScale * Mathf.Clamp01(vehicle.control.accelerationIntent) * gearboxWearScale;

        // Compares counts rather than reacting to single events, so several changes within one
        // step still add wear only once.
        if(vehicle.gearbox.gearChanges > countedGearChanges)
		{
            countedGearChanges = vehicle.gearbox.gearChanges;
            vehicle.racingContext.gearboxWear += perk * perGearChangeWear;
		}

        // Monitor for per-tyre deformation and abuse.
        Vector3 vehicleUp = vehicle.transform.up;
        // Computed once per step and reused for all four wheels.
        float sqVelocity = vehicle.rigid.velocity.sqrMagnitude;
        Vector3 position = vehicle.rigid.position;
        for (int i = 0; i < 4; ++i)
        {
            // Calculate the suspension's compression as how far off the ground the attachment point is (subtract dampening travel)
            Vector3 pos;
            Quaternion rot;
            vehicle.wheels[i].wheel.GetWorldPose(out pos, out rot);
            // The wheel position relative to the body, so only its height along the body's up axis
            // is measured.
            pos -= position;
            float dist = Vector3.Dot(pos, vehicleUp);
            // The change in wheel height since the previous step, which drives both the wing
            // movement and the tyre load.
            float dDist = dist - suspensionDistances[i];

            // Monitor for front-rear wing movement. The axles/wings in real life are at 90 deg, so Y represents
            // the forward-reverse rotation axis.
            if (i % 2 == 0) // Wheels 0, 2 = Rear
            {
                // A 0.01 change in height gives a jiggle of 2.
                vehicle.rearWing.ApplyJiggle(dDist * 200.0f);
            }
            else
            {
                vehicle.frontWing.ApplyJiggle(dDist * 200.0f);
            }

            string surface = vehicle.wheels[i].contactTag;

            // Any surface other than the track, barriers included, counts for accelerated wear.
            // Breaking the squared velocity bit down: one factor of this comes from the deceleration rate, while
            // the other is the actual suspension travel.

            // EVENT - MECHANICAL SYMPATHY - TYRE EXTREMITY
            float tyreUnderload = 0f;
            // An empty contact tag or "Track" adds no load; any other tag does.
            if (surface!="" && surface!= "Track")
            {
                // Grows with the square of both the height change and the speed. For example, a
                // perk of 1, a dDist of 0.1, a mass of 1000 and a squared speed of 400 give 4000.
                tyreUnderload = perk * dDist * dDist * vehicle.totalMass * sqVelocity;
            }

            vehicle.racingContext.suspensionWear += tyreUnderload * tyreAbuseScale;

            // Only load above 200 produces tyre wear. A load of 4000 gives 4 - 0.2 = 3.8, while a
            // load of 150 gives 0.
            float subtraction = Mathf.Max(0,(tyreUnderload*0.001f)-0.2f);

            float wear = vehicle.wheels[i].wearFactor * subtraction; // specify in wheel
            vehicle.wheels[i].wear += wear; // wear is used for tyre grip, so don't worry about updating the total, this is just for grip
            vehicle.wheels[i].totalWearThisRace += wear; // totalwear used only for stat tracking, no need to factor into other code

            // Tyre damage grows by half of the same excess.
            vehicle.wheels[i].damageReport += subtraction * 0.5f;

            // Stored after use so the next step measures its change from this height.
            suspensionDistances[i] = dist;
        }
    }

    /// <summary>
    /// Adds a random rotation of up to amt degrees per axis to the wheel's model. Repeated calls
    /// accumulate until PatchUpSuspension resets the angle.
    /// </summary>
    public static void BuckleWheel(Vehicle vehicle, int index, float amt)
    {
        vehicle.wheels[index].buckled = true;
        vehicle.wheels[index].transform.GetChild(0).GetChild(0).localEulerAngles += new Vector3(UnityEngine.Random.Range(-amt, amt), UnityEngine.Random.Range(-amt, amt), UnityEngine.Random.Range(-amt, amt));
    }

    /// <summary>
    /// Waits two seconds of scaled game time, then clears TWK.RepairedWear. Monitoring is enabled
    /// only if the world event allows damage.
    /// </summary>
    IEnumerator Settle()
    {
        // No monitoring at game start, as we'll get random readings temporarily.

        yield return new WaitForSeconds(2);

        TWK.RepairedWear = 0;

        doMonitoring = CONT.WorldEvent.enableDamage;
    }
}
