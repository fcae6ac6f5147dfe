/*
 * Simulates the engine: RPM behaviour in neutral and with the clutch out, torque from a curve,
 * misfires, fuel use, engine sound and exhaust effects. Update handles visuals such as smoke, fire
 * and flames, and eases the target volume. ForceFixedUpdate does the per-step work and drives the
 * sounds that ReadyForTrack creates, so ReadyForTrack must run first. Upgrade blends toward a
 * better engine on a 0–15 scale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class RPMSound
{
	public AudioSource src;
	public float referenceRPM;
	public AnimationCurve rpmToVolume;
	public float acceleration;
	public float volcache;
}

public class Engine : MonoBehaviour 
{
	public float puffSmoke = -1000f;

	public AnimationCurve torqueCurve;
	public float torqueCurveScale;

	public float changeUpRPM;
	public float changeDownRPM;
	public float kickDownLimit;

	public float mass;
	public float spindownrate; // mult. / (~fixedtime)
	
	public float throttle;

	public float consumption;
	public float estimatedTopSpeed;

	public Vehicle vehicle;

	public float availableTorque;
	public float RPM;
	public float idleRPM;

    public AnimationCurve fxRolloff;

    /// <summary>
    /// Smoothed copies used only for audio.
    /// </summary>
    private float throttleLagged;
    private float rpmLagged;

	public bool broken;
	public bool worn;
	public float damage;
	public float damageReport;

	/// <summary>
	/// Set to 2–3 seconds on a misfire and counted down each step; while positive, torque is cut to
	/// 70%.
	/// </summary>
	float misfireTimer;
	bool raceBegun;

    //Particles
    public ParticleSystem smoke;
    public ParticleSystem fire;
    public Animator carParticleAnimator;
    public ParticleSystem[] boostParticles;

    //EngineSFX
    [SerializeReference]
    public NoiseHandle engineOnSFX;
    [SerializeReference]
    public NoiseHandle engineOffSFX;

    float popChance = 0f;
    float currentVolume;
    bool burning;
    float flames;
    float fidgetRPM;
    float popFlame;

    void OnValidate()
    {
        if (!this.vehicle)
        {
            this.vehicle = base.GetComponent<Vehicle>();
        }
    }

    /// <summary>
    /// Resetting puffSmoke keeps any earlier timestamp from triggering smoke. raceBegun also gates
    /// fuel consumption.
    /// </summary>
    public void BeginRace()
	{
        puffSmoke = -1000f;
        raceBegun = true;
    }

    public void ReadyForTrack() {
        // Cars with no player get the low-pass engine sounds.
        if (vehicle.control.player == null)
        {
            engineOnSFX  = NoiseHandle.Obtain(gameObject, "EngineOnNewLowPass", false).Track(this.transform, new Vector3(0, 0, -2), true).SetParameter(idleRPM);
            engineOffSFX = NoiseHandle.Obtain(gameObject, "EngineOffNewLowPass", false).Track(this.transform, new Vector3(0, 0, -2), true).SetParameter(idleRPM);
            engineOffSFX.Volume(1).Play();
            engineOnSFX.Volume(1).Play();
        }
        else
        {
            engineOnSFX  = NoiseHandle.Obtain(gameObject, "EngineOnNew", false).Track(this.transform, new Vector3(0, 0, -2), true).SetParameter(idleRPM);
            engineOffSFX = NoiseHandle.Obtain(gameObject, "EngineOffNew", false).Track(this.transform, new Vector3(0, 0, -2), true).SetParameter(idleRPM);
            engineOffSFX.Volume(1).Play();
            engineOnSFX.Volume(1).Play();
        }

        // Starts from the volume just set (1); Update then eases it.
        currentVolume = engineOnSFX.GetVolume();
    }

    public void Upgrade(Engine to, int speed, int accel) {
		// Uses the same 0–15 blend as the chassis. The speed level affects only estimatedTopSpeed.
		torqueCurveScale   = Mathf.Lerp( torqueCurveScale, to.torqueCurveScale, Mathf.InverseLerp(0, 15, accel));
		estimatedTopSpeed  = Mathf.Lerp( estimatedTopSpeed, to.estimatedTopSpeed, Mathf.InverseLerp(0, 15, speed));
		mass               = Mathf.Lerp( mass             , to.mass             , Mathf.InverseLerp(0, 15, accel));
	}

    void Start()
    {
        carParticleAnimator = GetComponent<Animator>();
    }

	void Update()
	{
		// The race starts on the first frame that TWK.RaceState reads "Racing".
		if (!raceBegun && TWK.RaceState == "Racing") { BeginRace(); }

		// puffSmoke is a time; until it passes, smoke and fire replay every frame and EngineDamage
		// is forced to 1.
		if (puffSmoke > Time.time) //Smoke spewage
		{
			burning = true; 
			if (smoke)      { smoke.Play(); }
			if (fire)       { fire.Play();  }
			carParticleAnimator.SetFloat("EngineDamage", 1f);
		}
        else if (damage > 70) //Smokey, but broken.
        {
            if (!burning)
            {
                burning = true;
                if (smoke)      { smoke.Play(); }
			    if (fire)       { fire.Play();  }
            }
            if (carParticleAnimator)
            {
				if (broken)
				{
					carParticleAnimator.SetFloat("EngineDamage", 1f);
				}
				else
				{
                	// Smoke scales with damage, e.g. damage 135 gives InverseLerp(70, 200) = 0.5.
                	carParticleAnimator.SetFloat("EngineDamage", Mathf.InverseLerp(70, 200, damage));
				}
            }
        }
        else //No smoke.
        {
            if (burning)
            {
                burning = false;
                if (smoke) { smoke.Stop(); }
                if (fire)  { fire.Stop(); }
            }
        }

        //Flames.
        if (boostParticles != null && boostParticles.Length > 0)
        {
            // The emission rate is the sum of boost flames and the decaying pop flame.
            var flameAmount = (flames + popFlame) ;
            if (flameAmount > 0)
            {
                foreach (var p in boostParticles)
                {
                    if (!p.isPlaying) { p.Play(); }
                    var e = p.emission;
                    e.rateOverTimeMultiplier = flameAmount;
                    e.enabled = true;
                }
            }
            else
            {
                foreach (var p in boostParticles)
                {
                    if (p.isPlaying) { p.Stop(); }
                }
            }
        }

		//Audio, Actual volume calculation in fixedUpdate as SFX are independent of fixedUpdate
        if (vehicle.slipstream)
		{
            if (vehicle.slipstream.boosting)
            {
                // While boosting, the volume eases toward 0.6 by 10% of the gap per frame;
                // otherwise it returns toward 1 at 5%.
                currentVolume = Mathf.Lerp(currentVolume, 0.6f, 0.1f);
            }
            else
            {
                currentVolume = Mathf.Lerp(currentVolume, 1f, 0.05f);
            }
        }
    }
    
    public void ForceFixedUpdate()
	{
        // Reset every step; boosting sets 1, and revving in neutral can overwrite it below.
        flames = 0;
        if (vehicle.slipstream &&  vehicle.slipstream.boosting)
        {
            flames = 1;
        }

		// A worn engine under throttle has a 1-in-500 chance per step of starting a misfire.
		if (worn && throttle > 0 && UnityEngine.Random.Range(0, 500) == 0) //Misfiring.
		{
			misfireTimer = UnityEngine.Random.Range(2f, 3f);
		}
		misfireTimer -= Time.fixedDeltaTime;

        if (throttle > throttleLagged)
        {
            // Moves 30% of the remaining gap per step, e.g. a jump from 0 to 1 gives 0.3, then
            // 0.51.
            throttleLagged = Mathf.Lerp(throttleLagged, throttle, 0.3f);
        }
        else
        {
            throttleLagged = Mathf.Lerp(throttleLagged, throttle, 0.3f);
        }

		if (vehicle.gearbox.inGear == 0) //Neutral gear.
		{
			if (throttle > 0)
			{
				// In neutral, throttle raises RPM 5% per step, and past the torque curve's last
				// key it drops by 10% (net ×0.945). Off throttle, RPM decays 10% per step down to
				// idleRPM.
				RPM *= 1.05f;
				if (RPM > torqueCurve.keys[torqueCurve.length - 1].time)
				{
					RPM *= 0.9f;
				}
                else
                {
                    flames = RPM / torqueCurve.keys[torqueCurve.length - 1].time;
                }
            }
			else
			{
				RPM = Mathf.Max(RPM * 0.9f, idleRPM);
			}
		}
		else if (vehicle.gearbox.clutch == 0f) //Braking past the clutch.
		{
			// With the clutch fully out, RPM is multiplied by spindownrate each step.
			RPM *= spindownrate;
		}

        var rpmTarget = Mathf.Max(this.RPM, idleRPM);

        // The sound RPM follows rises at once but falls only 10% of the gap per step.
        if (rpmTarget < rpmLagged)
        {
            rpmLagged = Mathf.Lerp(rpmLagged, rpmTarget, 0.1f);
        }
        else
        {
            rpmLagged = rpmTarget;
        }

        // This pitch parameter gets a random fidget, which is reset to ±100 with a 1% chance and
        // decays 5% per step.
        float num = Mathf.Pow(rpmLagged * 0.23f, 1.205f);
        num += fidgetRPM;
        fidgetRPM *= 0.95f;
        if (UnityEngine.Random.Range(0, 100) == 0)
        {
            fidgetRPM = UnityEngine.Random.Range(-100, 100);
        }
        // The two sounds crossfade: full throttle plays the on-sound at full volume and silences
        // the off-sound, while zero throttle plays both at half.
        engineOnSFX .SetParameter(num).Volume(currentVolume*(throttleLagged*0.5f + 0.5f));
        engineOffSFX.SetParameter(num).Volume(currentVolume*(0.5f - throttleLagged*0.5f));

		// Torque is read at the gearbox input RPM, not at this.RPM.
		availableTorque = torqueCurve.Evaluate(this.vehicle.gearbox.inputRpm) * this.torqueCurveScale * 0.6f;
        if (float.IsNaN(availableTorque)) { Debug.LogWarning("NAN: availableTorque", this); }
        // A broken engine halves torque; a misfire cuts it to 70% only when the engine is not
        // broken, so the two never stack.
        if (broken)
        {
            availableTorque *= 0.5f;
        }
        else if (misfireTimer > 0f)
        {
            availableTorque *= 0.7f;
        }

        if (TWK.FuelConsumptionEnabled == 1 && raceBegun)
        {
            // Consumption scales with torque and throttle. The 0.05 throttle floor means the
            // engine still burns fuel off throttle.
            vehicle.fuelTank.Consume((consumption * 1.1f) * (availableTorque / 100f) * Mathf.Max(throttle, 0.05f));
        }

        popFlame = Mathf.Max(0, popFlame - 0.1f);
        // Under throttle, popChance climbs toward 1 by 0.3% of the gap per step. Off throttle, a
        // pop fires when Random(0,5) < popChance (at most 20% per step), then popChance is cut by
        // 40%. It also decays 1% each step.
        if (throttle > 0)
        {
            popChance = Mathf.Lerp(popChance, 1f, 0.003f);
        }
        else
        {
            if (UnityEngine.Random.Range(0f, 5f) < popChance)
            {
                // Pops are quieter for cars without a racingContext.
                NoiseHandle.OneShot("ExhaustPops").Track(this.transform).Volume((bool)vehicle.racingContext ? 1 : 0.6f).Play();
                popFlame = 2;
                popChance *= 0.6f;
            }
            popChance *= 0.99f;
        }
	}

	/// <summary>
	/// Holds flames at amt for amt × 3 + 1 seconds (4 s for amt 1), rewriting it each fixed step
	/// because ForceFixedUpdate resets it.
	/// </summary>
	public IEnumerator ShowBoost(float amt)
    {
		float until = Time.fixedTime + (amt*3f + 1f);
		while (Time.fixedTime < until) {
			yield return new WaitForFixedUpdate();
			this.flames = amt;
		}
	}
}
