/*
 * Places the vehicle's camera rig each frame and blends camera setups. Awake turns the component
 * off and hands Activate to ReadySteady under "R_ActivateFollowCam". Activate applies player-count
 * overrides, sets a body-shell height and resets the trail state. Update handles cycling through
 * setups. DoUpdate then runs from either Update or FixedUpdate, depending on updateFixed. It
 * blends the chosen config toward an occlusion fallback, drags a trailing point behind a smoothed
 * proxy of the car, aims at a look-at point, and applies pitch, roll, FOV and spring jiggle to the
 * child Camera. Store and Retrieve save the trail point and the rig's local pose as nine floats.
 */
using UnityEngine;
using Rewired;

public class FollowCam : MonoBehaviour, ISnapshot
{
    public RacingContext racingContext;

    /// <summary>
    /// Assigned in Awake, so when several instances exist the one that woke last is the one reached
    /// through here.
    /// </summary>
    public static FollowCam inst;
    public float tilt = 0f;
    public float tiltSmooth = 0.1f;

    /// <summary>
    /// FixedUpdate samples both values every physics step. Their difference drives the acceleration
    /// pitch in DoUpdate.
    /// </summary>
    public float speed = 0;
    public float lastSpeed = 0;

    /// <summary>
    /// Each DoUpdate copies the car's position into this proxy but only slerps its rotation, so the
    /// proxy is a yaw-smoothed frame for all the offsets.
    /// </summary>
    public Transform targetProxy;

    public bool updateFixed;

    public CamConfig[] configs;
    public BespokeCamConfig[] overrideConfigs;

    public CarControl targ;
    public float dist;
    public bool enableTilt;

    public Vector3 dashCamOffset, dashCamForward;
    public float dashCamFoV;
    public Vector3 shoulderCamOffset, shoulderCamForward;
    public float shoulderCamFoV;
    /// <summary>
    /// Horizontal trailing point that persists between frames. DoUpdate keeps it within
    /// trailDistance of the reference point, like a camera on a slack rope.
    /// </summary>
    Vector3 trailCameraPosition = new Vector3();

    public Vector3 spectatorCamPos = new Vector3();
    public AnimationCurve spectatorCamFoV;
    public float spectatorCamForward;

    public int dashCam, shoulderCam;

    public Vehicle spectatorCamTarget;

    /// <summary>
    /// Used with Vector3.Scale to zero the Y component, flattening offsets onto the ground plane.
    /// </summary>
    Vector3 pln = new Vector3(1, 0, 1);

    /// <summary>
    /// Spring state for rotational shake. Jiggle kicks it, and DoUpdate integrates it each call.
    /// </summary>
    Vector3 jiggle, jigglevel;
    Vector3 posJiggle, posJiggleVel;
    public float jigglestrength;
    public float jiggledamp;
    public float jigglescale;

    /// <summary>
    /// Taken from the most recent kick, so the latest Jiggle or PosJiggle call sets the spring for
    /// all shake already accumulated.
    /// </summary>
    float currentJiggleDamp, currentJiggleStrength;
    float currentPosJiggleDamp, currentPosJiggleStrength;
    Vector3 currentSlopeOffset = new Vector3();

    Player player;

    public IntTweak predictiveCamera;

    public IntTweak chosenConfig;
    /// <summary>
    /// Scratch config that CamConfig.Lerp overwrites every DoUpdate; all per-frame settings are
    /// read from it.
    /// </summary>
    CamConfig active = new CamConfig();

    Camera cam;
    /// <summary>
    /// Captured once in Awake. DoUpdate restores this pose before adding tilt and jiggle, so
    /// offsets never build up across frames.
    /// </summary>
    Vector3 camBaseLocalPos, camBaseLocalEuler;

    public TMPro.TMP_Text camNameDisplay;
    /// <summary>
    /// Set to 6 on a camera switch and cut by 0.05 per Update, while the shown alpha is capped at
    /// 1. The name stays opaque for 100 frames, then fades over 20 more.
    /// </summary>
    float camNameAlpha;

    public bool spectate = false;
    Hullabalistener onCarListener;

    float laggedSteer = 0;

    void Awake()
    {
        inst = this;
        // The true argument lets an inactive listener be found, since PutListenerOnCar toggles it
        // later.
        onCarListener = racingContext.vehicle.GetComponentInChildren<Hullabalistener>(true);
        cam = GetComponentInChildren<Camera>();
        if (cam != null) { camBaseLocalPos = cam.transform.localPosition; camBaseLocalEuler = cam.transform.localEulerAngles; }
        trailCameraPosition = transform.position;

        // Stops Update and FixedUpdate from running until Activate turns the component back on.
        enabled = false;
        ReadySteady.WaitForIt("R_ActivateFollowCam", Activate);
    }

    void Activate()
    {
        enabled = true;

        // Each bespoke config whose playerCount matches the event replaces the slot at its replace
        // index. If two match the same slot, the later one wins, and the change to configs
        // persists.
        foreach (var bsc in overrideConfigs)
        {
            if (CONT.WorldEvent.playerCount == bsc.playerCount)
            {
                configs[bsc.replace] = bsc.config;
            }
        }


        // Shell indices not listed in the switch leave this at 0.
        float cameraHeightDiff = 0;
        switch (racingContext.installedBodyShell)
        {
            case 0:
            case 1:
            case 2:
                cameraHeightDiff = 1.3f;
                break;
            case 3:
            case 4:
            case 5:
            case 12:
            case 13:
            case 14:
            case 15:
                cameraHeightDiff = 0.97f; break;
            case 6:
            case 7:
            case 10:
            case 11:
                cameraHeightDiff = 0.8f; break;
            case 8:
            case 9:
                cameraHeightDiff = 0.7f; break;
        }


        // The height lands in the z component of config slot 4's referencePoint, so configs needs
        // at least five entries.
        configs[4].referencePoint.z = cameraHeightDiff;
        CameraSwapTidy();
    }

    void Start()
    {
        // Seeds the smoothed FOV so the first frame does not zoom in from zero.
        lerpedFOV = configs[chosenConfig.value].fov;

    }

    public void Jiggle(float amount, float strength, float damp)
    {

        // The two vectors below point in random directions in the XY plane, because Vector3.up is
        // turned by a whole-degree angle from 0 to 359. The velocity kick is half the size and has
        // its own direction.
        amount *= TWK.CameraShakeMod;

        jiggle += Quaternion.Euler(0, 0, Random.Range(0, 360)) * Vector3.up * amount;
        jigglevel += Quaternion.Euler(0, 0, Random.Range(0, 360)) * Vector3.up * amount * 0.5f;
        currentJiggleDamp = damp;
        currentJiggleStrength = strength;

    }

    /// <summary>
    /// Same spring scheme as Jiggle, but DoUpdate applies this offset to the camera's position
    /// along its own axes, scaled by posJiggleScale.
    /// </summary>
    public void PosJiggle(float amount, float strength, float damp)
    {

        amount *= TWK.CameraShakeMod;

        posJiggle += Quaternion.Euler(0, 0, Random.Range(0, 360)) * Vector3.up * amount;
        posJiggleVel += Quaternion.Euler(0, 0, Random.Range(0, 360)) * Vector3.up * amount * 0.5f;
        currentPosJiggleDamp = damp;
        currentPosJiggleStrength = strength;

    }

    /// <summary>
    /// When an on-car listener exists, exactly one of it and this object's listener is enabled.
    /// This object must carry a Hullabalistener.
    /// </summary>
    public void PutListenerOnCar(bool b)
    {
        if (onCarListener)
        {
            onCarListener.enabled = b;
        }
        GetComponent<Hullabalistener>().enabled = !b;
    }

    /// <summary>
    /// Reached only from DoUpdate after the jiggle springs have stepped. Dash cam takes priority
    /// over shoulder cam, and with neither, a fixed spectator position is used.
    /// </summary>
    void Spectate()
    {
        racingContext.Control.helmet.SetActive(true);
        racingContext.slipstreamType = 0;

        var v = racingContext.vehicle;

        // A spectator target also re-points onCarListener, and that change outlasts this call.
        if (spectatorCamTarget)
        {
            v = spectatorCamTarget;
            onCarListener = spectatorCamTarget.GetComponent<Hullabalistener>();
        }

        if (dashCam > 0)
        {
            PutListenerOnCar(true);
            // The offsets are in the vehicle's local space. Jiggle is added to the forward vector
            // before assignment normalises it, which tilts the view slightly.
            transform.position = v.transform.localToWorldMatrix.MultiplyPoint(dashCamOffset);
            transform.forward = v.transform.localToWorldMatrix.MultiplyVector(dashCamForward) + jiggle;
            // Assigning forward leaves roll level with the world, so the vehicle's roll is copied
            // back in to make the camera lean with the car.
            Vector3 e = transform.eulerAngles;
            e.z = v.transform.eulerAngles.z;
            transform.eulerAngles = e;

            if (cam != null) cam.fieldOfView = dashCamFoV;

            // Random shake fires with chance speed/20000 per call. At a speed of 50, that is a
            // 0.25% chance each frame.
            float rms = v.rigid.velocity.magnitude;
            if (Random.Range(0, 20000) < rms)
            {
                jiggle.y += rms * jigglescale * Random.Range(0.5f, 1f);
                currentJiggleDamp = jiggledamp;
                currentJiggleStrength = jigglestrength;
            }
        }
        else if (shoulderCam > 0)
        {
            PutListenerOnCar(true);
            transform.position = v.transform.localToWorldMatrix.MultiplyPoint(shoulderCamOffset);
            transform.forward = v.transform.localToWorldMatrix.MultiplyVector(shoulderCamForward) + jiggle;
            Vector3 e = transform.eulerAngles;
            e.z = v.transform.eulerAngles.z;
            transform.eulerAngles = e;

            if (cam != null) cam.fieldOfView = shoulderCamFoV;

            float rms = v.rigid.velocity.magnitude;
            if (Random.Range(0, 20000) < rms)
            {
                jiggle.y += rms * jigglescale * Random.Range(0.5f, 1f);
                currentJiggleDamp = jiggledamp;
                currentJiggleStrength = jigglestrength;
            }
        }
        else
        {
            PutListenerOnCar(false);
            // Sits at a fixed point and looks at the target wobbled by three slow sines, ±4
            // sideways and ±1 vertically. It then slides spectatorCamForward along the flattened
            // view direction, so its height does not change.
            transform.position = spectatorCamPos;
            Vector3 tp = v.transform.position;
            tp.x += Mathf.Sin(Time.fixedTime * 0.5f) * 4f;
            tp.y += Mathf.Sin(Time.fixedTime * 0.9f);
            tp.z += Mathf.Sin(Time.fixedTime * 0.6f) * 4f;
            transform.LookAt(tp);
            Vector3 b = transform.forward;
            b.y = 0;
            transform.position += (b.normalized * spectatorCamForward);

            // The FOV comes from the curve, keyed by the distance to the target after the slide.
            if (cam != null) cam.fieldOfView = spectatorCamFoV.Evaluate((v.transform.position - transform.position).magnitude);
        }
    }

    void FixedUpdate()
    {
        // Speed is sampled after DoUpdate, so in fixed mode DoUpdate sees the previous step's
        // speed pair.
        if (updateFixed)
            DoUpdate();

        lastSpeed = speed;
        speed = racingContext.vehicle.control.speed;
    }

    /// <summary>
    /// Moves the trail point 1000 units straight behind the car. On the next DoUpdate the
    /// trailDistance clamp pulls it to exactly trailDistance behind, instead of sweeping over from
    /// the old camera's spot.
    /// </summary>
    public void CameraSwapTidy()
    {
        lerpedFOV = configs[chosenConfig.value].fov;
        trailCameraPosition = racingContext.Control.transform.position + racingContext.Control.transform.forward * -1000;
        targetProxy.position = racingContext.Control.transform.position;
        targetProxy.rotation = racingContext.Control.transform.rotation;
    }

    void Update()
    {
        camNameAlpha = Mathf.Max(0, camNameAlpha - 0.05f);
        var c = camNameDisplay.color;
        c.a = Mathf.Min(1, camNameAlpha);
        camNameDisplay.color = c;

        player = racingContext.player;
        // Switching is blocked while paused, without a player, or after the race is finished.
        if (player != null && Time.timeScale > 0 && !racingContext.vehicle.raceRecord.finishedRace)
        {
            if (player.GetButtonDown("CameraForward"))
            {
                // Wraps forward: with five configs, index 4 goes to 0.
                chosenConfig.value = (chosenConfig.value + 1) % configs.Length;
                CameraSwapTidy();
                camNameDisplay.text = Locale.Get(configs[chosenConfig.value].name, false);
                camNameAlpha = 6;
            }
            if (player.GetButtonDown("CameraBack"))
            {
                // Length is added before the modulo because C# % keeps the sign, so going back
                // from 0 lands on Length-1 rather than -1.
                chosenConfig.value = (chosenConfig.value + configs.Length - 1) % configs.Length;
                CameraSwapTidy();
                camNameDisplay.text = Locale.Get(configs[chosenConfig.value].name, false);
                camNameAlpha = 6;
            }
        }

        // lookingAround here is still the value from the previous DoUpdate.
        racingContext.slipstreamType = lookingAround ? 0 : configs[chosenConfig.value].slipstreamType;

        if (!updateFixed)
        {
            DoUpdate();
        }
    }

    float lerpedFOV = 0;
    float lerpedMotor = 0;

    bool lookingAround;

    void DoUpdate()
    {
        float tx = 0, ty = 0;
        if (player != null)
        {
            tx = -player.GetAxis("RightStickX");
            ty = -player.GetAxis("RightStickY");
        }


        // Squared stick deflection. The look-around threshold of 0.5 later needs about 0.71
        // deflection.
        float spinner2 = tx * tx + ty * ty;

        // Returns before the springs step, so shake freezes while there is no Control.
        if (racingContext.Control == null) return;

        if (TWK.RaceState != "Racing") spinner2 = 0;

        float vsm = racingContext.vehicle.rigid.velocity.magnitude;

        // A negative chosenConfig takes the simple leash camera in the else branch.
        if (chosenConfig.value >= 0 && racingContext.Control)
        {
            // Each spring moves by its velocity, the velocity is pulled back by strength times
            // offset, and the offset is scaled by damp. A damp below 1 makes the shake die out.
            jiggle += jigglevel;
            jigglevel -= jiggle * currentJiggleStrength;
            jiggle *= currentJiggleDamp;

            posJiggle += posJiggleVel;
            posJiggleVel -= posJiggle * currentPosJiggleStrength;
            posJiggle *= currentPosJiggleDamp;

            // Spectating returns early, skipping FOV smoothing, look-around and the camera's local
            // tilt.
            if (spectate)
            {
                Feedback.inst.Hide();
                racingContext.racingLine.SetActive(false);
                Spectate();
                return;
            }

            var motor = racingContext.Control.accelerationIntent;
            // Eases 10% of the way per call, so the rate depends on the update rate.
            lerpedMotor = Mathf.Lerp(lerpedMotor, motor, 0.1f);
            Feedback.inst.Show();

            var config = configs[chosenConfig.value];
            var camOccluded = config;
            // Follows the chain of occludedCam fallbacks for as long as the car sits inside an
            // occluded section whose z is below the current config's occlusionDist. lerpAmt is the
            // distance to the nearer edge of the last matched section divided by 15. For a section
            // from 100 to 200 with the car at 106, that gives min(6,94)/15 = 0.4.
            bool doOcclusionCheck = camOccluded.occludedCam >= 0;
            float lerpAmt = 0;

            while (doOcclusionCheck)
            {
                doOcclusionCheck = false;

                // The modulo gives the distance covered within the current lap.
                var pos = racingContext.vehicle.trackCounter.racePosition.y % Environment.inst.trackLength;

                var occlusions = Environment.inst.occludedSections;
                for (int i = 0; i < occlusions.Count; i++)
                {
                    if (occlusions[i].x < pos && occlusions[i].y > pos)
                    {
                        if (camOccluded.occludedCam >= 0 && camOccluded.occlusionDist > occlusions[i].z)
                        {
                            lerpAmt = Mathf.Clamp01(Mathf.Min(pos - occlusions[i].x, occlusions[i].y - pos) / 15);

                            camOccluded = configs[camOccluded.occludedCam];
                            doOcclusionCheck = true;
                            break;
                        }
                    }
                }
            }

            // Eases the blend by lerping from a² to 1-(1-a)² by a. An input of 0.4 becomes
            // lerp(0.16, 0.64, 0.4) = 0.352, and 0 and 1 stay put.
            float inverse = 1 - lerpAmt;
            lerpAmt = Mathf.Lerp(lerpAmt * lerpAmt, 1 - (inverse * inverse), lerpAmt);

            // With no occlusion, both sources are the chosen config and lerpAmt is 0, so active is
            // simply that config.
            active.Lerp(config, camOccluded, lerpAmt);

            if (onCarListener)
            {
                onCarListener.transform.localPosition = active.listenerOffset;
            }

            targetProxy.position = racingContext.Control.transform.position;
            // targetOrientationTrack is the slerp fraction per call. Values of 1 or more lock the
            // proxy to the car's rotation.
            targetProxy.rotation = Quaternion.Slerp(targetProxy.rotation, racingContext.Control.transform.rotation, active.targetOrientationTrack);

            // The horizontal look-at offset is taken in the proxy frame and may be scaled by
            // speed/100, which halves it at a speed of 50. The height is then reset to an absolute
            // lookAt.y above the proxy.
            Vector3 p = targetProxy.position + targetProxy.TransformDirection(Vector3.Scale(active.lookAt, pln * (active.scaleLookAtWithSpeed ? vsm / 100 : 1)));

            if (!MyExtensions.RunningOnMobile())
            {
                // Shifts the aim sideways by the car's leadGuide to anticipate corners. This is
                // skipped on mobile and multiplied by the predictiveCamera tweak, so a value of 0
                // disables it.
                p += targetProxy.right * racingContext.Control.leadGuide * active.anticipateCorner * predictiveCamera.value;
            }

            p.y = targetProxy.position.y + active.lookAt.y;

            Vector3 reference; 

            if (active.trailLookAt)
                reference = p;
            else
                reference = targetProxy.position;

            // A fixed-yaw offset is in world space. Otherwise the offset turns with the proxy
            // horizontally, keeps an absolute height, and gets the slope offset.
            if (active.fixedYaw)
            {
                reference += active.referencePoint;
            }
            else
            {
                reference += targetProxy.TransformDirection(Vector3.Scale(active.referencePoint, pln));

                reference.y = targetProxy.position.y + active.referencePoint.y;

                reference += targetProxy.TransformDirection(currentSlopeOffset);
            }

            var wheels = racingContext.vehicle.wheels;
            Vector3 combinedType;
            
            // Sums the four wheel normals. A zero sum leaves currentSlopeOffset unchanged for this
            // frame.
            combinedType = wheels[0].groundNormal + wheels[1].groundNormal + wheels[2].groundNormal + wheels[3].groundNormal;

            if (combinedType.sqrMagnitude > 0)
            {
                combinedType.Normalize();
                
                var normalHorizontal = transform.forward;
                normalHorizontal.y = 0;
                normalHorizontal.Normalize();
                // Positive when the averaged normal leans along the camera's flat forward
                // direction, that is, when the ground falls away ahead. The offset's w scales the
                // steepness, clamped to 1, xyz is the target offset, and it eases 10% per call.
                float gradient = Vector3.Dot(combinedType, normalHorizontal);
                float gradientInv = Mathf.Max(0, -gradient);
                gradient = Mathf.Max(0, gradient);
                if (gradient > 0)
                {
                    currentSlopeOffset = Vector3.Lerp(
                        currentSlopeOffset,
                        active.downslopeOffset * Mathf.Clamp01(gradient * active.downslopeOffset.w),
                        0.1f);
                }
                else
                {
                    currentSlopeOffset = Vector3.Lerp(
                                            currentSlopeOffset,
                                            active.upslopeOffset * Mathf.Clamp01(gradientInv * active.upslopeOffset.w),
                                            0.1f);
                }
            }

            if (!MyExtensions.RunningOnMobile())
            {
                reference += targetProxy.right * racingContext.Control.leadGuide * active.cornerSlosh * predictiveCamera.value;
            }

            // A smoothed throttle times throttleDistanceMod lengthens or shortens the rope.
            float trailDistance = active.trailDistance;
            trailDistance += active.throttleDistanceMod * lerpedMotor;

            // The rope is horizontal. If the old point is farther than trailDistance from the
            // reference, it is pulled in along the same direction, so a point 10 away with a
            // distance of 6 ends up 6 away. If it is closer, it stays put. Its height is always
            // the reference's.
            Vector3 trailVector = trailCameraPosition - reference;
            trailVector.y = 0;
            float trailMagnitude = trailVector.magnitude;
            if (trailMagnitude > trailDistance) trailVector *= trailDistance / trailMagnitude;
            trailVector += reference;
            trailCameraPosition = trailVector;

            bool hideDriver = active.hideDriver;

            if (racingContext.pitMinigame.playingMinigame)
                hideDriver = false;

            lookingAround = false;

            // The change in speed per physics step times accelerationPitch is clamped to the
            // limits, then eased at about 6 per second.
            float localAcceleration = Mathf.Clamp((speed - lastSpeed) * active.accelerationPitch, active.accelerationPitchLimits.x, active.accelerationPitchLimits.y);

            pitchDueToAcceleration = Mathf.Lerp(pitchDueToAcceleration, localAcceleration, Time.deltaTime * 6);

            // The dominant stick axis snaps to ±10. The camera goes 4 up and 10 units ahead,
            // behind or to the side of the proxy, looks at a point 3 above it, shows the driver
            // and drops pitch.
            if (spinner2 > 0.5f && Time.timeScale > 0)
            {
                if (Mathf.Abs(tx) > Mathf.Abs(ty))
                {
                    ty = 0;
                    tx = tx > 0 ? 10 : -10;
                }
                else
                {
                    tx = 0;
                    ty = ty > 0 ? 10 : -10;
                }

                lookingAround = true;
                transform.position = targetProxy.position + Vector3.up * 4 + targetProxy.forward * ty + targetProxy.right * tx;
                p = targetProxy.position + Vector3.up * 3;
                hideDriver = false;
                pitchDueToAcceleration = 0;
            }
            else
            {
                transform.position = trailCameraPosition;
            }


            // The helmet is hidden only when the config asks for it, and never during the pit
            // minigame or while looking around.
            racingContext.Control.helmet.SetActive(!hideDriver);
            transform.LookAt(p);

            Vector3 dangle = transform.eulerAngles;

            // Roll is replaced, not added: the car's roll times tiltWithCar and CameraLean, plus
            // steering eased at 6% per call.
            dangle.x += pitchDueToAcceleration;
            dangle.z = targetProxy.eulerAngles.z * active.tiltWithCar * TWK.CameraLean;

            laggedSteer = Mathf.Lerp(laggedSteer, racingContext.Control.leftRight, 0.06f);
            dangle.z += (laggedSteer) * active.tiltWithSteer * TWK.SteerLean;

            transform.eulerAngles = dangle;

            if (racingContext.vehicle.slipstream.boosting && !lookingAround)
            {

                // Boosting widens the FOV by 15 degrees at 10% per call, and it relaxes back at
                // only 2%.
                lerpedFOV = Mathf.Lerp(lerpedFOV, active.fov + 15, 0.1f);
            }
            else
            {
                lerpedFOV = Mathf.Lerp(lerpedFOV, active.fov, 0.02f);
            }

            if (cam != null)
                cam.fieldOfView = lerpedFOV;

            // This path reads cam without a null check.
            var camAngle = camBaseLocalEuler;
            // This local shadows the field, which keeps the smoothed value. Mathf.Lerp clamps its
            // fraction, so full tilt rolls the camera between -60 and -30 degrees; at a
            // sensitivity of 0.5 that is -45.
            float tilt = player != null ? player.GetAxis("TiltDirect") : 0f;
            this.tilt = Mathf.Lerp(this.tilt, tilt, tiltSmooth);
            camAngle.z += this.tilt * Mathf.Lerp(-60, -30, TWK.TiltSensitivity);

            // The optional curve turns the smoothed tilt into a yaw glance, and an empty curve is
            // skipped.
            if (active.tiltLookAhead != null && active.tiltLookAhead.length > 0)
                camAngle.y += active.tiltLookAhead.Evaluate(this.tilt) * TWK.TiltLookAhead;
            // The order matters: restore the base pose, push posJiggle along the camera's own
            // axes, set the angles, then turn by a small look rotation toward forward plus jiggle.
            cam.transform.localPosition = camBaseLocalPos;
            cam.transform.position += cam.transform.TransformDirection(posJiggle * active.posJiggleScale);
            cam.transform.localEulerAngles = camAngle;
            cam.transform.rotation *= Quaternion.LookRotation(Vector3.forward + jiggle * active.jiggleScale);
        }
        else
        {
            // Leash mode: the camera keeps its height and is pulled horizontally to within dist of
            // the proxy, then looks 3 above it.
            Vector3 p = transform.position - targetProxy.position;
            p.Scale(pln);
            float dm = p.magnitude;
            if (dm > dist) p *= dist / dm;
            p += targetProxy.position;
            p.y = transform.position.y;
            transform.position = p;
            transform.LookAt(targetProxy.position + Vector3.up * 3);

            if (enableTilt)
            {
                // The signed sideways distance from the car to its racing line is used directly as
                // the roll in degrees.
                float tilt = Vector3.Dot(racingContext.Control.racingLine - racingContext.Control.transform.position, targetProxy.right);
                var ea = this.cam.transform.localEulerAngles;
                ea.z = tilt;
                this.cam.transform.localEulerAngles = ea;
            }
        }
    }

    public float pitchDueToAcceleration;

    public bool Include()
    {
        return true;
    }

    /// <summary>
    /// Writes nine floats: trail point, local euler angles, local position. Retrieve must pull them
    /// in this same order.
    /// </summary>
    public void Store(float[] buffer, ref int offset)
    {
        MyExtensions.Push(buffer, ref offset, trailCameraPosition);
        MyExtensions.Push(buffer, ref offset, transform.localEulerAngles);
        MyExtensions.Push(buffer, ref offset, transform.localPosition);
    }

    public void Retrieve(float[] buffer, ref int offset)
    {
        trailCameraPosition = MyExtensions.PullVector3(buffer, ref offset);
        transform.localEulerAngles = MyExtensions.PullVector3(buffer, ref offset);
        transform.localPosition = MyExtensions.PullVector3(buffer, ref offset);
    }
}
