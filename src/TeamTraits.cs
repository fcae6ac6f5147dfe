/*
 * Computes an AI car's per-race driving abilities (acceleration, top speed, braking, cornering)
 * from grid slot and either season progress or a difficulty setting. During the race it blends
 * them by lap position, gaps to other cars and damage. A Config_ method fills profileThisRace and
 * the weaker dropOffTo profile and sets dropOffAfter. A Modulate method then mixes the two
 * profiles by currentAggression into the current* fields, which GetSpeedForCurve and
 * ComputeAcceleration read. AdaptToVehicle must run first so cachedEngineMPH is set. Cornering is
 * stored inverted: a bigger value scales up the curve passed to the handling curve.
 */
using UnityEngine;
using System;

[Serializable]
public class TeamTraits
{
    /// <summary>
    /// Scales a random per-race boost by grid slot. lowBoost is (gridPos-1)/8. Positive boosts are
    /// zero at slot 1 and full from about slot 3.7 back. Negative boosts follow 3*(g-1)(9-g)/64:
    /// zero at slots 1 and 9, peaking at 0.75 in slot 5. Elimination races first cut every boost to
    /// a fifth.
    /// </summary>
    float Taper(float boost, int gridPos) {
        if (CONT.WorldEvent.RaceType == "Elimination") { boost *= 0.2f;  }
        float fracBoost = Mathf.InverseLerp(9, 1, gridPos);
        float lowBoost = 1f - fracBoost;

        if (boost > 0) {
            return boost * Mathf.Clamp01(lowBoost * 3f);
        } else {
            return boost * Mathf.Clamp01(lowBoost * fracBoost * 3f);
        }        
    }

    /// <summary>
    /// Lap position after which aggression starts to fall; 100 keeps it at full for any race.
    /// </summary>
    public float dropOffAfter;

    [HideInInspector]
    public DrivingProfile dropOffTo;

    [HideInInspector]
    public DrivingProfile initialProfile;

    [HideInInspector]
    public DrivingProfile finalProfile;

    [Header("Start and End season driving quirks")]
    public DrivingProfile progressionStartQuirks;
    public DrivingProfile progressionEndQuirks;

    [Header("Per-race random boosts or penalties")]
    public DrivingProfile tempBoosts;

    [HideInInspector]
    public DrivingProfile dropBackModifier;
    /// <summary>
    /// Per-stat offsets added during the launch; CalcLaunchBoosts fills them and ZeroLaunchBoosts
    /// clears them.
    /// </summary>
    public DrivingProfile launchBoosts;
    public float launchBoostDuration;

    [Header("For runtime inspection only")]
    public DrivingProfile profileThisRace;

    /// <summary>
    /// Blend weight from 0 to 1 between dropOffTo and profileThisRace.
    /// </summary>
    public float currentAggression;
    public float currentAcceleration;
    public float currentTopSpeed;
    public float currentCorneringAggression;
    public float currentBraking;

    [Header("==========================")]
    public float topSpeedUnity;
    public float laggedTargSpeed;
    public float cachedEngineMPH;

    public void ZeroLaunchBoosts() {
        launchBoostDuration = 0;
        launchBoosts.acceleration = 0;
        launchBoosts.braking = 0;
        launchBoosts.topSpeed = 0;
        launchBoosts.cornering = 0;
    }
    /// <summary>
    /// Each offset moves a stat a fraction frac of the way toward 1. For example, acceleration 0.6
    /// with frac 0.5 gives 0.8, so the offset is 0.2. profileThisRace must already be configured.
    /// </summary>
    public void CalcLaunchBoosts(float frac, float length) {
        launchBoostDuration = length;
        launchBoosts.acceleration = Mathf.Lerp(profileThisRace.acceleration, 1f, frac) - profileThisRace.acceleration;
        launchBoosts.braking = Mathf.Lerp(profileThisRace.braking, 1f, frac) - profileThisRace.braking;
        launchBoosts.topSpeed = Mathf.Lerp(profileThisRace.topSpeed, 1f, frac) - profileThisRace.topSpeed;
        launchBoosts.cornering = Mathf.Lerp(profileThisRace.cornering, 1f, frac) - profileThisRace.cornering;
    }

    public delegate void Configurator(TeamTraits traits, int gridPos);
    public void Config_ByProgression(int gridPos) {
        // 0 for slot 1, the best car, and 1 for slot 9, the worst.
        float gridPositionLerp = Mathf.InverseLerp(1, 9f, gridPos);
        float progress = Mathf.Clamp01(TWK.SeasonProgressFrac + CONT.WorldEvent.aiHandicap);
        if (TWK.ForceFullProgress == 1) { progress = 1; }
        seasonStartProfile.Lerp(TWK.RaceData.seasonStartBestCar, TWK.RaceData.seasonStartWorstCar, gridPositionLerp, 1f);
        seasonEndProfile.Lerp(TWK.RaceData.seasonEndBestCar, TWK.RaceData.seasonEndWorstCar, gridPositionLerp, 1f);

        // seasonStartProfile, seasonEndProfile and quirkLerp are static scratch profiles, shared
        // by every instance and overwritten on each call.
        profileThisRace.Lerp(seasonStartProfile, seasonEndProfile, progress, 0.01f);
        quirkLerp.Lerp(progressionStartQuirks, progressionEndQuirks, progress, 0.01f);

        profileThisRace.acceleration = Mathf.Clamp01(profileThisRace.acceleration + quirkLerp.acceleration + Taper(tempBoosts.acceleration, gridPos));
        profileThisRace.topSpeed = Mathf.Clamp01(profileThisRace.topSpeed + quirkLerp.topSpeed + Taper(tempBoosts.topSpeed, gridPos));
        profileThisRace.braking = Mathf.Clamp01(profileThisRace.braking + quirkLerp.braking + Taper(tempBoosts.braking, gridPos));
        profileThisRace.cornering = Mathf.Clamp01(profileThisRace.cornering + quirkLerp.cornering + Taper(tempBoosts.cornering, gridPos));

        // At progress 0 the drop factor is the full dropBackModifier. At progress 1 it has moved
        // only 70% of the way toward 1, so late-season cars still fall back somewhat.
        dropOffTo.acceleration = profileThisRace.acceleration * Mathf.Lerp(dropBackModifier.acceleration, 1, progress * 0.7f);
        dropOffTo.topSpeed = profileThisRace.topSpeed * Mathf.Lerp(dropBackModifier.topSpeed, 1, progress * 0.7f);
        dropOffTo.braking = profileThisRace.braking * Mathf.Lerp(dropBackModifier.braking, 1, progress * 0.7f);
        dropOffTo.cornering = profileThisRace.cornering * Mathf.Lerp(dropBackModifier.cornering, 1, progress * 0.7f);

        // Inverted after dropOffTo is built, so both profiles store cornering in the same inverted
        // form.
        profileThisRace.cornering = 2f - profileThisRace.cornering;
        dropOffTo.cornering = 2f - dropOffTo.cornering;

        if (TWK.PermanentMaxAggression == 0) {
            // Slot 1 keeps aggression for 6 laps. Slot 9 drops off after 0.5 laps early in the
            // season, rising to 3 laps at full progress.
            float maxVal = Mathf.Lerp(0.5f, 3, progress);
            float minVal = 6f;
            dropOffAfter = Mathf.Lerp(minVal, maxVal, gridPositionLerp);
        } else {
            dropOffAfter = 100f;
        }
    }

    public void Config_ByDifficulty(string difficulty, int gridPos) {

        // An unrecognised difficulty string matches no case and leaves every range at zero.
        Vector2 accelRange = Vector2.zero;
        Vector2 speedRange = Vector2.zero;
        Vector2 brakeRange = Vector2.zero;
        Vector2 corneRange = Vector2.zero;  

        switch(difficulty) {
            // The x value is used at slot 9 and y at slot 1. Cornering ranges are already in
            // inverted form, where 1.0 is best.
            case "[TRIVIAL]":   accelRange.Set(0.5f, 0.7f);  speedRange.Set(0.5f, 0.8f);  brakeRange.Set(0.5f, 0.6f);  corneRange.Set(1.6f, 1.5f); break;
            case "[EASY]":      accelRange.Set(0.5f, 0.8f);  speedRange.Set(0.6f, 0.8f);  brakeRange.Set(0.6f, 0.7f);  corneRange.Set(1.5f, 1.4f); break;
            case "[MEDIUM]":    accelRange.Set(0.6f, 0.8f);  speedRange.Set(0.6f, 0.8f);  brakeRange.Set(0.6f, 0.8f);  corneRange.Set(1.4f, 1.3f); break;
            case "[HARD]":      accelRange.Set(0.8f, 1.0f);  speedRange.Set(0.7f, 1.0f);  brakeRange.Set(0.8f, 1.0f);  corneRange.Set(1.3f, 1.0f); break;
            case "[INSANE]":    accelRange.Set(1.0f, 1.0f);  speedRange.Set(1.0f, 1.0f);  brakeRange.Set(1.0f, 1.0f);  corneRange.Set(1.0f, 1.0f); break;
            case "HEAD2HEAD":   accelRange.Set(0.8f, 1.0f);  speedRange.Set(0.7f, 1.0f);  brakeRange.Set(0.8f, 1.0f);  corneRange.Set(1.3f, 1.0f); break;
            case "PLAYER":      accelRange.Set(1.0f, 1.0f);  speedRange.Set(1.0f, 1.0f);  brakeRange.Set(1.0f, 1.0f);  corneRange.Set(1.0f, 1.0f); break;
        }

        float pct = Mathf.InverseLerp(9f, 1, gridPos);
        profileThisRace.acceleration = Mathf.Lerp(accelRange.x, accelRange.y, pct);
        profileThisRace.topSpeed = Mathf.Lerp(speedRange.x, speedRange.y, pct);
        profileThisRace.braking = Mathf.Lerp(brakeRange.x, brakeRange.y, pct);
        profileThisRace.cornering = Mathf.Lerp(corneRange.x, corneRange.y, pct);

        // dropOffTo matches profileThisRace here, so aggression blending leaves these stats
        // unchanged and only the other multipliers apply.
        dropOffTo.acceleration  = profileThisRace.acceleration;
        dropOffTo.topSpeed      = profileThisRace.topSpeed;
        dropOffTo.braking       = profileThisRace.braking;
        dropOffTo.cornering     = profileThisRace.cornering;        
        if (TWK.PermanentMaxAggression == 0) {
            dropOffAfter = Mathf.Lerp(1f, 6f, pct);
        } else {
            dropOffAfter = 100f;
        }
    }

    public void Config_ByMPDifficulty(float difficulty, int gridPos, int laps) {

        // Difficulty 1 maps to 0 and 5 to 1. For example, 3 gives 0.5, so accelRange becomes
        // (0.65, 0.785).
        float difficultyPct = Mathf.InverseLerp(1, 5, difficulty);

        Vector2 accelRange = new Vector2(Mathf.Lerp(0.5f, 0.8f, difficultyPct), Mathf.Lerp(0.75f, 0.82f, difficultyPct));
        Vector2 speedRange = new Vector2(Mathf.Lerp(0.6f, 0.8f, difficultyPct), Mathf.Lerp(0.7f, 0.82f, difficultyPct));
        Vector2 brakeRange = new Vector2(Mathf.Lerp(0.5f, 0.8f, difficultyPct), Mathf.Lerp(0.7f, 0.82f, difficultyPct));
        Vector2 corneRange = new Vector2(Mathf.Lerp(1.5f, 1.1f, difficultyPct), Mathf.Lerp(1.4f, 1.1f, difficultyPct));

        float pct = Mathf.InverseLerp(9f, 1, gridPos);
        profileThisRace.acceleration = Mathf.Lerp(accelRange.x, accelRange.y, pct);
        profileThisRace.topSpeed = Mathf.Lerp(speedRange.x, speedRange.y, pct);
        profileThisRace.braking = Mathf.Lerp(brakeRange.x, brakeRange.y, pct);
        profileThisRace.cornering = Mathf.Lerp(corneRange.x, corneRange.y, pct);


        if (TWK.PermanentMaxAggression == 1){
            dropOffTo.acceleration  = profileThisRace.acceleration;
            dropOffTo.topSpeed      = profileThisRace.topSpeed;
            dropOffTo.braking       = profileThisRace.braking;
            dropOffTo.cornering     = profileThisRace.cornering;        
            dropOffAfter = 100f;
        } else {

            float minDrop = Mathf.Lerp(0.5f, 1f, difficultyPct);
            float maxDrop = Mathf.Lerp(1.5f, 5f, difficultyPct);
            // Scaled by laps/6. For example, slot 1 at difficulty 5 in a 3-lap race gives 5 * 0.5
            // = 2.5 laps.
            dropOffAfter = Mathf.Lerp(minDrop, maxDrop, pct) * ((float)laps / 6f) ;
            dropOffTo.acceleration  = profileThisRace.acceleration * Mathf.Lerp(dropBackModifier.acceleration, 1f, difficultyPct * 0.7f);
            dropOffTo.topSpeed      = profileThisRace.topSpeed * Mathf.Lerp(dropBackModifier.topSpeed, 1f, difficultyPct * 0.7f);
            dropOffTo.braking       = profileThisRace.braking * Mathf.Lerp(dropBackModifier.braking, 1f, difficultyPct * 0.7f);
            // Un-inverts cornering, scales it like the other stats, then inverts it again.
            dropOffTo.cornering     = 2f - (2f - profileThisRace.cornering) * Mathf.Lerp(dropBackModifier.cornering, 1f, difficultyPct * 0.7f);
        }
    }

    static DrivingProfile seasonStartProfile;
    static DrivingProfile seasonEndProfile;
    static DrivingProfile quirkLerp;

    public void AdaptToVehicle(Vehicle v) {
        float maxSpeed = v.engine.estimatedTopSpeed;
        cachedEngineMPH = maxSpeed;
        // Converts the top-speed fraction of the engine's estimated top speed, dividing by 2.23694
        // mph per m/s. GetSpeedForCurve recomputes this on every call.
        topSpeedUnity = (currentTopSpeed * maxSpeed) / 0.6923077f / 2.23694f;
    }

    public float launchBoostFrac;

    public void ModulateTraitsByLapPosition(float lapPos, Vehicle v) {

        
        // Where this team's index sits inside the event's back-marker and leader ranges, each
        // clamped to 0 to 1.
        float pctMylaps = Mathf.InverseLerp(CONT.WorldEvent.backMarkerRange.x, CONT.WorldEvent.backMarkerRange.y, v.raceRecord.teamIndexInRaceData);
        float pctLeaderLaps = Mathf.InverseLerp(CONT.WorldEvent.leaderRange.x, CONT.WorldEvent.leaderRange.y, v.raceRecord.teamIndexInRaceData);

        if (TWK.ProduceProgressionTimes == 1) {
            pctMylaps = 0;
            pctLeaderLaps = 1;
        }

        float dist;
        float furthest = 0f;
        float nearestMin = 100000f;
        foreach(RacingContext c in RacingContextManager.inst.activeRacingContexts) {
            // Signed gap from a point 20 units ahead of this car to each car, wrapped into plus or
            // minus half a track length so positions across the start line compare correctly.
            // Positive values are cars behind that point.
            dist = (v.trackCounter.racePosition.y + 20f) - c.vehicle.trackCounter.racePosition.y;
            while(dist > Environment.inst.trackLength * 0.5f) { dist -= Environment.inst.trackLength; }
            while(dist < Environment.inst.trackLength * -0.5f) { dist += Environment.inst.trackLength; }

            if (dist < nearestMin && dist > 0) { nearestMin = dist; }
            // furthest is the largest unwrapped race position, the race leader's progress.
            if (c.vehicle.trackCounter.racePosition.y > furthest)
            { furthest = c.vehicle.trackCounter.racePosition.y; }
        }

        // Full aggression until lapPos reaches dropOffAfter, then a linear fall to zero over half
        // a lap. For example, with dropOffAfter 2, lapPos 2.25 gives 0.5.
        var aggroVar = (dropOffAfter + 0.5f - lapPos) * 2f;
        currentAggression = Mathf.Clamp01(aggroVar);

        // The same ramp with its threshold raised to at least Laps-1, so aggression can come back
        // on the final lap.
        float fracAggroFinalLap = Mathf.Clamp01((Mathf.Max(dropOffAfter, CONT.WorldEvent.Laps - 1) + 0.5f - lapPos) * 2f);

        float dist2 = furthest - v.trackCounter.racePosition.y;
        float distLength = dist2 / Environment.inst.trackLength;
        // Reaches 1 when the leader is half a track length or more ahead.
        float fracAggro = Mathf.Clamp01(distLength * 2f);

        if (TWK.PretendPlayerAhead == 1) { fracAggro = 1f; }

        // Restores final-lap aggression in proportion to how far behind the leader this car is and
        // to its leader-range weight.
        currentAggression = Mathf.Lerp(currentAggression, fracAggroFinalLap, fracAggro * pctLeaderLaps);

        // 1 when the nearest car behind is within 30 units and 0 beyond 100. The later factor of 3
        // saturates it from about 77 units.
        float frac = Mathf.InverseLerp(100f, 30f, nearestMin);
        // With nobody close behind, back-marker teams lose up to 25% top speed.
        float lapVsDist = (1f - frac) * pctMylaps;
        if (furthest < (v.trackCounter.racePosition.y + 100f)) { frac*= pctMylaps; }
        currentAggression = Mathf.Lerp(currentAggression, 1f, frac * 3);

        currentAcceleration = profileThisRace.acceleration;

        currentTopSpeed = Mathf.Lerp(dropOffTo.topSpeed, profileThisRace.topSpeed, currentAggression);
        currentTopSpeed *= Mathf.Lerp(1f, 0.75f, lapVsDist);
        currentCorneringAggression = Mathf.Lerp(dropOffTo.cornering, profileThisRace.cornering, currentAggression);
        currentBraking = Mathf.Lerp(dropOffTo.braking, profileThisRace.braking, currentAggression);

        float pctLaps = CONT.WorldEvent.Laps > 0 ? (CONT.WorldEvent.Laps / 6f) : 1f;

        // Stays at 1 until lapPos passes launchBoostDuration, then fades to 0 by
        // launchBoostDuration + 2*Laps/6. For example, 6 laps with a 0.2 duration fades out at lap
        // 2.2.
        launchBoostFrac = Mathf.Clamp01(Mathf.InverseLerp(pctLaps, 0, (lapPos - launchBoostDuration) * 0.5f));
        currentAcceleration = Mathf.Lerp(currentAcceleration, profileThisRace.acceleration + launchBoosts.acceleration, launchBoostFrac);
        currentTopSpeed = Mathf.Lerp(currentTopSpeed, profileThisRace.topSpeed + launchBoosts.topSpeed, launchBoostFrac);
        currentCorneringAggression = Mathf.Lerp(currentCorneringAggression, profileThisRace.cornering + launchBoosts.cornering, launchBoostFrac);
        currentBraking = Mathf.Lerp(currentBraking, profileThisRace.braking + launchBoosts.braking, launchBoostFrac);

        if (v.brakes.broken) { currentBraking*= 0.5f; }
        // Wear above 105 on wheel 0 or 2, or a broken engine or gearbox, cuts top speed to 30%.
        // Wear on wheel 1 or 3 gives a smaller cut plus a larger cornering factor.
        if (v.engine.broken || v.gearbox.broken || v.wheels[0].wear > 105f || v.wheels[2].wear > 105f) { currentTopSpeed *= 0.3f; } 
        else if (v.wheels[1].wear > 105f || v.wheels[3].wear > 105f) {
            currentTopSpeed *= 0.7f;
            currentCorneringAggression*= 1.5f;
        }
        if (v.chassis.broken) { currentCorneringAggression *= 2f; }
    }

    public void ModulateTraitsCheckpoint(Vehicle v) {

        // Gap from 20 units ahead of this car back to the single player's car.
        float difference = ((v.trackCounter.racePosition.y + 20f) - RacingContextManager.inst.SinglePlayer.vehicle.trackCounter.racePosition.y);
        // 1 when the player is 30 units or less behind that point and 0 from 50. A player ahead
        // counts as 0.
        float frac = Mathf.InverseLerp(50f, 30f, Mathf.Max(difference, 0f));

        float fracStraight = 1f - frac;

        // Aggression is only ever raised here, never lowered.
        currentAggression = Mathf.Lerp(currentAggression, 1f, frac);
        currentAcceleration = profileThisRace.acceleration;

        currentTopSpeed = Mathf.Lerp(dropOffTo.topSpeed, profileThisRace.topSpeed, currentAggression);
        currentTopSpeed *= Mathf.Lerp(1f, 0.75f, fracStraight);
        currentCorneringAggression = Mathf.Lerp(dropOffTo.cornering, profileThisRace.cornering, currentAggression);
        currentBraking = Mathf.Lerp(dropOffTo.braking, profileThisRace.braking, currentAggression);
    }

    public float GetSpeedForCurve(CorneringCurve handling, float curve, float currentFuelLoad, TrackWeather.Weather tyres, float boost, float lateralPos = 0) {

        // A boost of 1 pulls both factors fully to 1.
        float ca = Mathf.Lerp(currentCorneringAggression, 1f, boost);
        float ts = Mathf.Lerp(currentTopSpeed, 1f, boost);

        // HeavyCloud tyres get only small changes in rain. Other tyres are unaffected below a rain
        // rate of 0.3 because Lerp clamps. At 0.8 cornering is multiplied by 1.25 and top speed by
        // 0.85.
        if (tyres == TrackWeather.Weather.HeavyCloud) { 
            ca *= Mathf.Lerp(1f, 1.05f, Environment.inst.rainRate);
            ts *= Mathf.Lerp(0.97f, 1f, Environment.inst.rainRate);
        } else { 
            ca *= Mathf.Lerp(1f, 1.5f, Environment.inst.rainRate - 0.3f);
            ts *= Mathf.Lerp(1f, 0.7f, Environment.inst.rainRate - 0.3f);
        }

        topSpeedUnity = (ts * cachedEngineMPH) / 0.6923077f / 2.23694f;

        float speed = handling.GetSpeedForCurve(curve * ca, currentFuelLoad);
        // The corner speed from the handling curve, capped by the adjusted straight-line top
        // speed.
        return Mathf.Min(topSpeedUnity, speed);
    }

    public float ComputeAcceleration(float speed, float targSpeed, TrackWeather.Weather tyres, float boost) {

        float ca = Mathf.Lerp(currentAcceleration, 1f, boost);

        if (tyres == TrackWeather.Weather.HeavyCloud) {
            ca *= Mathf.Lerp(0.9f, 0.95f, Environment.inst.rainRate);
        } else {
            ca *= Mathf.Lerp(1f, 0.8f, Environment.inst.rainRate);
        }

        // Returns (targSpeed-speed)*0.1, limited to -0.5 to ca. For example, target 30 at speed 20
        // gives 1.0, clamped to ca.
        float diff = Mathf.Clamp((targSpeed - speed) * 0.1f, -0.5f, ca);
        // Doubled when negative, so slowing can reach -1.0, twice the strongest pull of -0.5
        // allowed before doubling.
        if (diff < 0) { diff *= 2f; }
        return diff;
    }
}
