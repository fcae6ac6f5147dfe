/*
 * Drives one wheel's particle, skid and rumble effects each frame from its Tyre and parent
 * Vehicle. LateUpdate first handles blowouts. It then switches on the tyre's contact surface to
 * choose which particle systems emit, whether skid marks show and how hard the controller rumbles.
 * Last, it updates the splash, brake-damage and suspension-damage effects. EmitParticles ties
 * emission rate and start speed to wheel rpm. Start must run first, because it caches the tyre,
 * vehicle and skid effect that every later step uses.
 */
using UnityEngine;

public class TyreParticleControl : MonoBehaviour {
    Vehicle vehicle;
    Tyre tyre;
    public ParticleSystem debris;
    public ParticleSystem grass;
    public ParticleSystem sandPlume;
    public ParticleSystem waterPlume;
    public ParticleSystem waterTrail;
    public ParticleSystem tyrePop;
    public ParticleSystem tyreBlown;
    public ParticleSystem brakeDamage;
    /// <summary>
    /// Random value between -1 and 0, fixed per wheel, that lowers damage-effect strength so the
    /// wheels do not all look alike.
    /// </summary>
    float personalEffectOffset;
    float personalEffectStrength;

    /// <summary>
    /// In each settings pair, x is passed as the speed scale and y as the rate scale, both applied
    /// per unit of wheel rpm in EmitParticles.
    /// </summary>
    public Vector2 debrisSettings = new Vector2(0.01f, 0.1f);
    public Vector2 grassSettings = new Vector2(0.01f, 0.1f);
    public Vector2 sandPlumeSettings = new Vector2(0.01f, 0.1f);
    public Vector2 sandDebrisSettings = new Vector2(0.01f, 0.01f);
    public Vector2 waterPlumeSettings = new Vector2(0.01f, 0.1f);
    public Vector2 waterTrailSettings = new Vector2(0.01f, 0.1f);
    public float waterPlumeThreshold = 40f;
    public Animator tyreParticleAnimator;
    public ParticleSystem suspensionDamage;
    public ParticleSystem puddleSplash;
    public ParticleSystem sideSplash;
    public WheelSkid skidEffect;
    public Color debrisColour;
    public Color sandColour;
    public Rumble.Side rumbleSide;
    Rewired.Player player;
    string cachedSurface;
    bool popped;
    bool splashing;

    void Start () {
        personalEffectOffset = Random.Range(-1f, 0f);
        personalEffectStrength = Random.Range(0.6f, 1f);
        skidEffect = GetComponent<WheelSkid>();
        vehicle = GetComponentInParent<Vehicle>();
        tyre = GetComponentInParent<Tyre>();
        player = Rewired.ReInput.players.GetPlayer(0);        
    }

    void LateUpdate () {
        // popped records the previous state, so the sound and pop effect fire once when wear
        // passes blowOut. Falling back below blowOut stops the blown effect and rearms them.
        if (tyre.wear > tyre.blowOut) {
            if (!popped) {
                popped = true;
                Hullabaloo.AutoPlay("Blowout", transform.position);
                tyrePop?.Play();
                tyreBlown?.Play();
            }
        } else {
            if (popped) {
                popped = false;
                tyreBlown?.Stop();
            }
        }
        // Speed magnitude of the rigidbody, used without any unit conversion.
        float velocityKmh = vehicle.rigid.velocity.magnitude;
        float puddleGauge;
        bool reallySplashing = false;
        // Each case switches its own systems on and explicitly switches the others off, so
        // emission from the previous surface stops.
        switch (tyre.contactTag) {
            case "Gravel":
                skidEffect?.TurnOff();
                // Gravel reuses the debris system tinted with sandColour and also emits by
                // distance at a rate of 10.
                EmitParticles(debris, true, sandColour, sandDebrisSettings.x, sandDebrisSettings.y, 10f);
                EmitParticles(sandPlume, true, sandPlumeSettings.x,  sandPlumeSettings.y, -1f);
                EmitParticles(grass, false, 0.01f, 0.1f, -1f);
                EmitParticles(waterPlume, false, 0.01f, 0.1f, -1f);
                EmitParticles(waterTrail, false, 0.01f, 0.1f, -1f);
                Vibrate(0.4f);
            break;
            case "Grass":
                skidEffect?.TurnOff();
                EmitWearParticles();
                EmitParticles(sandPlume, false, 0.01f, 0.1f, -1f);
                EmitParticles(grass, true, grassSettings.x, grassSettings.y, -1f);
                EmitParticles(waterPlume, false, 0.01f, 0.1f, -1f);
                EmitParticles(waterTrail, false, 0.01f, 0.1f, -1f);
                Vibrate(0.2f);
            break;
            case "OffTrack":
                DoSkidding(tyre.wheelSpin);
                EmitParticles(debris, true, debrisColour, debrisSettings.x, debrisSettings.y, 10f);
                EmitParticles(sandPlume, false, 0.01f, 0.1f, -1f);
                EmitParticles(grass, false, 0.01f, 0.1f, -1f);
                EmitParticles(waterPlume, false, 0.01f, 0.1f, -1f);
                EmitParticles(waterTrail, false, 0.01f, 0.1f, -1f);
                Vibrate(0.2f);
                break;
            case "Puddle":
                skidEffect?.TurnOff();
                EmitWearParticles();
                EmitParticles(sandPlume, false, 0.01f, 0.1f, -1f);
                EmitParticles(grass, false, 0.01f, 0.1f, -1f);
                // Maps speed -20..70 onto 0..1; a speed of 25 gives (25 + 20) / 90 = 0.5.
                float powerFactor = Mathf.InverseLerp(-20f, 70f, velocityKmh);
                // The plume shows only above 50 rpm, and its rate grows with how full the puddle
                // is beyond 0.1: puddleFill 0.6 gives 0.5 × waterPlumeSettings.y.
                EmitParticles(waterPlume, tyre.wheel.rpm > 50f, waterPlumeSettings.x * powerFactor, waterPlumeSettings.y * Mathf.Max(0f, Environment.inst.puddleFill - 0.1f), -1f);
                EmitParticles(waterTrail, false, 0.01f, 0.1f, -1f);
                // Only this case can set reallySplashing, so leaving a puddle stops the splash
                // effects below.
                reallySplashing = Environment.inst.puddleFill > 0.2f;
                break;
            // Any tag not listed is handled as Track.
            default:
            case "Track":
                puddleGauge = Environment.inst.surfaceTable["Track"].moistureLevel;
                // Above 0.5 moisture the track is wet enough that skid marks are turned off.
                if (puddleGauge > 0.5f) {
                    skidEffect?.TurnOff();
                } else {
                    DoSkidding(tyre.wheelSpin);
                }
                // Wheelspin above 0.2 throws debris at ten times the usual speed scale in place of
                // wear debris.
                if (tyre.wheelSpin > 0.2f) {
                    EmitParticles(debris, true, debrisColour, debrisSettings.x * 10f, debrisSettings.y, 10f);
                } else {
                    EmitWearParticles();
                }
                EmitParticles(sandPlume, false, 0.01f, 0.1f, -1f);
                EmitParticles(grass, false, 0.01f, 0.1f, -1f);
                float powerFactor2 = Mathf.InverseLerp(-20f, 70f, velocityKmh);
                // The plume rate is zero until moisture passes 0.2; at 0.7 it is 0.5 ×
                // waterPlumeSettings.y.
                EmitParticles(waterPlume, tyre.wheel.rpm > 50f, waterPlumeSettings.x * powerFactor2, waterPlumeSettings.y * Mathf.Max(0f, puddleGauge - 0.2f), -1f);
                EmitParticles(waterTrail, false, 0.01f, 0.1f, -1f);
                break;
        }
        // Like the blowout check, splashing holds the previous state so the systems are played or
        // stopped only when the state changes.
        if (reallySplashing) {
            if (!splashing) {
                splashing = true;
                if (sideSplash) sideSplash.Play();
                if (puddleSplash) puddleSplash.Play();
            }
        } else {
            if (splashing) {
                splashing = false;
                if (sideSplash) sideSplash.Stop();
                if (puddleSplash) puddleSplash?.Stop();
            }
        }
        if (brakeDamage) {
            // puffSparks holds a time. While that time is still ahead of Time.time, the effect
            // shows at full strength. tyreParticleAnimator must be set whenever brakeDamage is.
            if (vehicle.brakes.puffSparks > Time.time) {
                brakeDamage.gameObject.SetActive(true);
                tyreParticleAnimator.SetFloat("BrakeDamage", 1f);
            } else if (vehicle.brakes.damage > 50f) {
                // Damage 75 with offset -0.5 gives clamp01(-0.5 + 25 / 25) = 0.5. At damage 100,
                // even offset -1 gives 1.
                float dmgFactor = Mathf.Clamp01(personalEffectOffset + ((vehicle.brakes.damage - 50f) / 25f));
                // Past 50 damage, the effect is visible only while the brakes are applied.
                brakeDamage.gameObject.SetActive(vehicle.brakes.applied);
                tyreParticleAnimator.SetFloat("BrakeDamage", dmgFactor);
            } else {
                brakeDamage.gameObject.SetActive(false);
            }
        }
        if (suspensionDamage) {
            if (vehicle.chassis.puffSparks > Time.time) {
                if (suspensionDamage.isStopped) {
                    suspensionDamage.Play();
                }
                tyreParticleAnimator.SetFloat("SuspensionDamage", 1f);
            } else {
                // Damage below 70 stops the ongoing effect, and 70 or more keeps it playing, so
                // only one of the next two blocks can act.
                if (vehicle.chassis.damage < 70f) {
                    if (!suspensionDamage.isStopped) {
                        suspensionDamage.Stop();
                    }
                }
                if (vehicle.chassis.damage >= 70f) {
                    if (suspensionDamage.isStopped) {
                        suspensionDamage.Play();
                    }
                    float dmgFactor = 1f;
                    if (!tyre.buckled) {
                        // Damage 85 gives 0.5 × 2 = 1; with offset -0.4 that is 0.6, and at 500
                        // RPM the line below gives 0.6 × 0.5 = 0.3. A buckled tyre starts at 1.
                        dmgFactor = Mathf.InverseLerp(70f, 100f, vehicle.chassis.damage) * 2f + personalEffectOffset;
                    }
                    dmgFactor = Mathf.Clamp01(dmgFactor * tyre.RPM / 1000f);
                    tyreParticleAnimator.SetFloat("SuspensionDamage", dmgFactor);
                }
            }
        }
    }

    void EmitWearParticles() {
        // Below 50 wear there is no wear debris. Above it the rate grows slowly: wear 90 gives (90
        // - 50) / 400 = 0.1 per rpm.
        if (tyre.wear < 50f) {
            EmitParticles(debris, false, 0.01f, 0.1f, -1f);
        } else {
            EmitParticles(debris, true, debrisColour, debrisSettings.x * 5f, (tyre.wear - 50f) / 400f, 0f);
        }        
    }

    void Vibrate(float intensity) {
        float velocityKmh = vehicle.rigid.velocity.magnitude;
        // Below speed 1 there is no rumble. Up to 100 the rumble scales with speed: intensity 0.4
        // at speed 50 gives 0.2.
        if (velocityKmh < 1f) return;
        velocityKmh = Mathf.Clamp01(velocityKmh / 100f);
        Rumble.Vibrate(vehicle, intensity * velocityKmh, rumbleSide);
    }

    void EmitParticles(ParticleSystem ps, bool enable, float speedScale = 0.01f, float rateScale = 0.1f, float distanceScale = -1f) {
        if (!ps) return;
        var emit = ps.emission;
        if (enable) {
            var main = ps.main;
            // At 300 rpm with the default scales, start speed is 0.2 + 3 = 3.2 and the rate is 30.
            // The sign of rpm is ignored.
            main.startSpeed = 0.2f + Mathf.Abs(tyre.wheel.rpm) * speedScale;
            emit.rateOverTimeMultiplier = Mathf.Abs(tyre.wheel.rpm) * rateScale;
            // A negative distanceScale leaves the system's rate over distance as it is.
            if (distanceScale >= 0f) emit.rateOverDistanceMultiplier = distanceScale;
            emit.enabled = true;
        } else {
            emit.enabled = false;
        }
    }

    /// <summary>
    /// Same as the overload above, but it also sets the start colour, and only when enabling.
    /// </summary>
    void EmitParticles(ParticleSystem ps, bool enable, Color startCol, float speedScale = 0.01f, float rateScale = 0.1f, float distanceScale = -1f) {
        if (!ps) return;
        var emit = ps.emission;
        if (enable) {
            var main = ps.main;
            main.startColor = startCol;
            main.startSpeed = 0.2f + Mathf.Abs(tyre.wheel.rpm) * speedScale;
            emit.rateOverTimeMultiplier = Mathf.Abs(tyre.wheel.rpm) * rateScale;
            if (distanceScale >= 0f) emit.rateOverDistanceMultiplier = distanceScale;
            emit.enabled = true;
        } else {
            emit.enabled = false;
        }
    }

    /// <summary>
    /// Does nothing if the wheel has no WheelSkid; otherwise it passes on the spin amount and shows
    /// skid marks.
    /// </summary>
    void DoSkidding(float amt) {
        if (!skidEffect) return;
        skidEffect.wheelSpin = amt;
        skidEffect.TurnOn();
    }
}
