/*
 * Drives one car from either player input or an AI, turning a signed drive request and a steering
 * value into wheel torque, steer angles, brake calls and extra rigidbody forces. ForceFixedUpdate
 * is the main step: it reads input or runs SelfDrive2 or SelfDrive3, passes the motor value
 * through engine, gearbox and traction, then calls UpdateAxles and animates the helmet and
 * steering wheel. The AI path in SelfDrive2 chains a stuck-car check, a pit decision, a staged
 * pit-stop state machine, a look-ahead speed planner and a lateral blocking and overtaking target.
 * Fields such as motor, leftRight, targspeed and pitStage are written by one step and read by the
 * next. Boost, start boost and pit warnings reach the player through the vehicle's racing context.
 */
using System;
using System.Collections.Generic;
using Perks;
using Rewired;
using TMPro;
using UnityEngine;

/// <summary>
/// Overrides PauseSafeLateUpdate from PausableBehaviour for boost handling. Start must run before
/// UpdateAxles, because the cached rigidbody is assigned there.
/// </summary>
public class CarControl : PausableBehaviour
{
	public TMP_Text debugDisplay;

	public int playerId;

	public Rewired.Player player;

	public TeamData team;

	public Vehicle vehicle;

	/// <summary>
	/// When true, ForceFixedUpdate ignores player input and runs the AI chosen by aiVersion.
	/// Version 2 runs SelfDrive2 and version 3 runs SelfDrive3; any other value leaves motor at
	/// zero.
	/// </summary>
	public bool selfDrive;

	public AnimationCurve brakeRate;

	public List<AxleInfo> axleInfos;

	public float maxSteeringAngle;

	public float downforce;

	public float difflock;

	public Vector3 racingLine;

	/// <summary>
	/// Cached in Start. UpdateAxles and the braking code read its velocity, so they depend on Start
	/// having run.
	/// </summary>
	private Rigidbody rb;

	public float tightness;

	/// <summary>
	/// AI target speed, in the same units as speed. SelfDrive2 resets it to 1000 on every call;
	/// blocking, the pit stages and the look-ahead then lower it or set it outright.
	/// </summary>
	public float targspeed;

	/// <summary>
	/// Velocity magnitude, held at a minimum of 1 by ForceFixedUpdate, so the AI code can divide by
	/// it and never divide by zero.
	/// </summary>
	public float speed;

	public bool replaying;

	public GameObject helmet;

	public GameObject indicator;

	private bool wasBraking;

	private float helmetlook;

	private string originalSettings;

	/// <summary>
	/// Helmet offset and its velocity form a small damped spring; ForceFixedUpdate kicks the
	/// velocity at random and lets the spring settle.
	/// </summary>
	private Vector3 helmetJiggle;

	private Vector3 helmetJiggleVel;

	/// <summary>
	/// Rest local position of the helmet, captured in Start. The jiggle offset is always added to
	/// this value, never to the current position, so the helmet cannot drift away.
	/// </summary>
	public Vector3 helmetPos;

	public float blockingAggression;

	public CorneringCurve handling;

	public TrackWeather.Weather tyreWeather;

	public bool firstAcceleration;

	public float getAccelerationBoostUntil;

	/// <summary>
	/// Smoothed sideways offset of a track point ten units ahead. It is eased to zero inside the
	/// pit section.
	/// </summary>
	public float leadGuide;

	/// <summary>
	/// When set, ForceFixedUpdate overrides the motor and the recorded intent with -1, so the car
	/// brakes whatever the input or AI asked for.
	/// </summary>
	public bool forceBrake;

	public float brakeFactor;

	[Header("Pitting")]
	public bool pitting;

	public bool wantToPit;

	public CarControl.PitStage pitStage;

	public PitGarage pitGarage;

	/// <summary>
	/// True while the car is parked or waiting in its garage. ForceFixedUpdate then skips the
	/// engine, brake and traction block, and the car is placed directly.
	/// </summary>
	public bool scriptedMove;

	public float pitTimer;

	public Animation steerAnim;

	public Transform steeringWheel;

	public ParticleSystem stuckSmoke;

	/// <summary>
	/// While set, PressingBoost reports no boost even if the button is held. The flag clears on the
	/// first call where the button is not pressed, so the player must release and press again.
	/// </summary>
	public bool blockBoostUntilRelease;

	public NoiseHandle boostNoise;

	public Vehicle blockTarget;

	/// <summary>
	/// Lateral line the block target is expected to take. BlockingAndAvoidance first seeds it from
	/// the target's current position, then replaces it with the prediction from the blocking pass.
	/// </summary>
	private float predictedBlockTargetLine;

	/// <summary>
	/// Gate the first-order and second-order terms of the rival line prediction in the blocking
	/// pass. ReadyForTrack sets them from the event tier.
	/// </summary>
	private bool firstOrderBlocking;

	private bool secondOrderBlocking;

	/// <summary>
	/// Mouse steering accumulator, filled in Update and added to the stick steering in
	/// ForceFixedUpdate.
	/// </summary>
	private float mouseSteerValue;

	/// <summary>
	/// Signed drive request between -1 and 1 during input handling. After ForceFixedUpdate passes
	/// it through traction it holds a torque value, and that value is handed to UpdateAxles.
	/// </summary>
	public float motor;

	public float steer;

	/// <summary>
	/// Final steering value handed to UpdateAxles. For players it comes from
	/// vehicle.steering.Apply; for the AI it comes from the aim point in SelfDrive2_FollowTrack.
	/// </summary>
	public float leftRight;

	private bool warnedToPit;

	public int showItPos;

	/// <summary>
	/// Drive request before it is scaled to engine torque. Only forceBrake and an empty fuel tank
	/// change it afterwards.
	/// </summary>
	public float accelerationIntent;

	private float nextRevTime;

	/// <summary>
	/// Countdowns set to one second after a manual gear nudge. While either is above zero the
	/// automatic shift in that direction is held off, so the gearbox does not undo the nudge at
	/// once.
	/// </summary>
	private float nudgedUpTimer;

	private float nudgedDownTimer;

	private float steerJiggle;

	/// <summary>
	/// Last motor and steer values passed to UpdateAxles.
	/// </summary>
	public float axel_m;

	public float axel_s;

	private bool recordTyreChange;

	public float aggressionBoost;

	[HideInInspector]
	public float progressCheckTime;

	/// <summary>
	/// Latched impede state used against blockTarget. SelfDrive2 sets and clears it with different
	/// thresholds, so it does not flicker at the boundary.
	/// </summary>
	private bool tryToImpede;

	/// <summary>
	/// Lap the current pit stop counts from. Fuel and the tyre strategy string are computed from
	/// it.
	/// </summary>
	private int lapPittedOn;

	private float exitCountdown;

	public int aiVersion = 1;

	private Vector2 blockingAggressionRange = Vector2.zero;

	/// <summary>
	/// Starts at 9 and only ever moves down through Mathf.Min, so it holds the best race position
	/// reached so far.
	/// </summary>
	private int bestRacePosition = 9;

	[HideInInspector]
	public float progressCheck = -1000000f;

	/// <summary>
	/// Lowest target speed the AI has planned. It starts at 100 and only decreases.
	/// </summary>
	private float minTargSpeed = 100f;

	/// <summary>
	/// Both arrays are indexed by a rival's teamIndexInRaceData, so that index must stay between 0
	/// and 9. Entries persist between calls: a smoothed rival line, and the last relative state
	/// seen for each rival.
	/// </summary>
	private float[] delayedRivalLateralPosition = new float[10];

	private CarControl.RivalRelativeState[] relativeStates = new CarControl.RivalRelativeState[10];

	/// <summary>
	/// Fraction of its lateral offset the AI keeps while following the pit route. Wait resets it to
	/// 1, and BlockingAndAvoidance lowers it by 0.01 per call, so the car merges to the line over a
	/// hundred calls.
	/// </summary>
	private float exitPitForceToLine = 1f;

	/// <summary>
	/// Sets the blocking prediction depth from the world event tier. Below tier 5 the first-order
	/// term is enabled, and below tier 4 both are. For example, tier 4 gets first-order only and
	/// tier 3 gets both. With no world event both stay as they were.
	/// </summary>
	public void ReadyForTrack()
	{
		bool flag = CONT.WorldEvent;
		if (flag)
		{
			this.firstOrderBlocking = (CONT.WorldEvent.tier < 5);
			this.secondOrderBlocking = (CONT.WorldEvent.tier < 4);
		}
	}

	/// <summary>
	/// The debug sphere is created only when indicators are enabled, and its collider is turned off
	/// so it cannot touch the cars. Only cars with a non-negative playerId fetch a Rewired player
	/// and a boost sound; AI cars keep player null, and later code uses that as its test for AI.
	/// </summary>
	private void Awake()
	{
		bool flag = TWK.ShowIndicators == 1;
		if (flag)
		{
			this.indicator = GameObject.CreatePrimitive(PrimitiveType.Sphere);
			this.indicator.GetComponent<MeshRenderer>().material = null;
			this.indicator.GetComponent<Collider>().enabled = false;
		}
		bool flag2 = this.playerId >= 0;
		if (flag2)
		{
			this.player = ReInput.players.GetPlayer(this.vehicle.racingContext.playerIndex);
			this.boostNoise = NoiseHandle.Obtain(base.gameObject, false).Noise("Boost");
		}
	}

	private void Start()
	{
		bool flag = this.handling == null;
		if (flag)
		{
			this.handling = base.GetComponent<CorneringCurve>();
		}
		this.rb = base.GetComponent<Rigidbody>();
		this.helmetPos = this.helmet.transform.localPosition;
		this.pitStage = CarControl.PitStage.None;
	}

	/// <summary>
	/// In mobile racing input mode 0, boost needs both thumbstick presses; otherwise it reads the
	/// Boost button. A held press is reported as false while blockBoostUntilRelease is set.
	/// </summary>
	private bool PressingBoost()
	{
		bool flag = TWK.RunningOnMobile == 1 && TWK.MobileRaceInputMode == 0;
		bool flag2;
		if (flag)
		{
			flag2 = (this.player.GetButton("LeftThumbPress") && this.player.GetButton("RightThumbPress"));
		}
		else
		{
			flag2 = this.player.GetButton("Boost");
		}
		// The block is cleared on any call where boost is not pressed, including when the block
		// was already off.
		bool flag3 = flag2 && this.blockBoostUntilRelease;
		if (flag3)
		{
			flag2 = false;
		}
		else
		{
			this.blockBoostUntilRelease = false;
		}
		return flag2;
	}

	private void Update()
	{
		// Only player 0 with mouse steering enabled builds up mouse input. The sum is clamped to
		// plus or minus 2 and lost 1% per frame, so with no mouse motion a value of 1 falls to
		// about 0.37 after 100 frames.
		bool flag = this.player != null && this.player.id == 0 && TWK.EnableMouseSteer == 1;
		if (flag)
		{
			this.mouseSteerValue = Mathf.Clamp(this.mouseSteerValue + Input.GetAxis("MouseAxis1") * (TWK.MouseSensitivity + 1.5f) * TWK.MouseSteerScale, -2f, 2f);
			this.mouseSteerValue *= 0.99f;
		}
	}

	/// <summary>
	/// Applies slipstream boost outside the fixed step and outside pause. It runs only in the
	/// Racing state and for cars with a racing context.
	/// </summary>
	public override void PauseSafeLateUpdate()
	{
		if (TWK.RaceState != "Racing")
		{
			return;
		}
		bool flag = this.vehicle.racingContext;
		if (flag)
		{
			// Boost needs an unfinished race, no pit stage, no pit minigame, the boost input, and
			// slipstream contents above zero.
			bool flag2 = !this.vehicle.raceRecord.finishedRace && this.pitStage == CarControl.PitStage.None && !this.vehicle.racingContext.pitMinigame.playingMinigame && this.PressingBoost() && this.vehicle.slipstream.contents > 0f;
			if (flag2)
			{
				this.PressingBoost();
				// Each qualifying call adds 500 units of downward force and 500 units of forward
				// force, each scaled by its perk modifier. The sound starts only when boosting
				// turns on, not on every call.
				this.vehicle.rigid.AddForce(Vector3.down * 500f * PerkRegistry.turboDownforceMod);
				this.vehicle.rigid.AddForce(base.transform.forward * (500f * PerkRegistry.turboEffectMod));
				bool flag4 = !this.vehicle.slipstream.boosting;
				if (flag4)
				{
					this.vehicle.slipstream.boosting = true;
					this.boostNoise.Play();
				}
				Rumble.Vibrate(this.vehicle, 0.3f, Rumble.Side.All);
			}
			else
			{
				// Releasing boost or running out of slipstream clears the flag that
				// ForceFixedUpdate reads to multiply the motor.
				this.vehicle.slipstream.boosting = false;
				this.boostNoise.Decay(0.4f);
			}
		}
	}

	/// <summary>
	/// Places the wheel's first child, its visual mesh, at the collider's simulated world pose,
	/// then shifts it by visualOffset along its local vertical. Colliders with no children are
	/// skipped.
	/// </summary>
	public void ApplyLocalPositionToVisuals(WheelCollider collider, float visualOffset)
	{
		bool flag = collider.transform.childCount == 0;
		if (!flag)
		{
			Transform child = collider.transform.GetChild(0);
			Vector3 vector;
			Quaternion quaternion;
			collider.GetWorldPose(out vector, out quaternion);
			child.transform.position = vector;
			child.transform.rotation = quaternion;
			Vector3 localPosition = child.transform.localPosition;
			localPosition.y += visualOffset;
			child.transform.localPosition = localPosition;
		}
	}

	/// <summary>
	/// Scores a race start from engine RPM and gives the car a forward impulse. The auto
	/// quick-start perk, when above zero, replaces the measured score.
	/// </summary>
	public void ApplyRPMBoost()
	{
		float num = 0f;
		bool flag = PerkRegistry.autoQuickStart > 0f;
		if (flag)
		{
			num = PerkRegistry.autoQuickStart;
		}
		else
		{
			// Revving past changeUpRPM fails the start: a poor-start message is queued, rear tyres
			// are impaired, and no impulse is applied.
			bool flag2 = this.vehicle.engine.RPM > this.vehicle.engine.changeUpRPM;
			if (flag2)
			{
				Debug.Log("Boost Fail");
				this.vehicle.racingContext.feedback.QueuePitMessage("[POOR_START]", "Pete", "PM_Appear", this.vehicle.racingContext.feedback.PitMessageDestroyed, null, 0f, false, false);
				foreach (Tyre tyre in this.vehicle.wheels)
				{
					// Rear tyres are found by a case-sensitive match of "rear" in the object name.
					bool flag3 = tyre.name.Contains("rear");
					if (flag3)
					{
						tyre.impairment = 80f;
						tyre.impairedColor = tyre.defaultColor;
					}
				}
				return;
			}
			// Less than half throttle gives no boost and no message.
			bool flag4 = this.vehicle.engine.throttle < 0.5f;
			if (flag4)
			{
				return;
			}
			// The score is the squared RPM ratio. For example, RPM at 80% of changeUpRPM gives
			// 0.64, which queues the good-start message.
			num = Mathf.Clamp01(this.vehicle.engine.RPM / this.vehicle.engine.changeUpRPM);
			num *= num;
		}
		// Scores above 0.9 snap to 1, so any RPM ratio above about 0.949 counts as perfect.
		bool flag5 = num > 0.9f;
		if (flag5)
		{
			num = 1f;
		}
		string text = ((int)(num * 100f)).ToString();
		Debug.Log("Boost: " + ((int)(num * 100f)).ToString() + "%");
		// Score bands: below 0.5 is average, below 0.75 is good, below 1 is great, and 1 is
		// perfect. Every band except perfect carries the percentage text.
		bool flag6 = num < 0.5f;
		if (flag6)
		{
			this.vehicle.racingContext.feedback.QueuePitMessage("[AVERAGE_START]{" + text + "}", "Pete", "PM_Appear", this.vehicle.racingContext.feedback.PitMessageBoost, null, 0f, false, false);
		}
		else
		{
			bool flag7 = num < 0.75f;
			if (flag7)
			{
				this.vehicle.racingContext.feedback.QueuePitMessage("[GOOD_START]{" + text + "}", "Pete", "PM_Appear", this.vehicle.racingContext.feedback.PitMessageBoost, null, 0f, false, false);
			}
			else
			{
				bool flag8 = num < 1f;
				if (flag8)
				{
					this.vehicle.racingContext.feedback.QueuePitMessage("[GREAT_START]{" + text + "}", "Pete", "PM_Appear", this.vehicle.racingContext.feedback.PitMessageBoost, null, 0f, false, false);
				}
				else
				{
					this.vehicle.racingContext.feedback.QueuePitMessage("[PERFECT_START]", "Pete", "PM_Appear", this.vehicle.racingContext.feedback.PitMessageBoost, null, 0f, false, false);
				}
			}
		}
		// The impulse scales from 250 at a score of 0 to 1000 at a score of 1. A score of 0.64
		// gives 730.
		this.vehicle.rigid.AddForce(this.vehicle.transform.forward * 1000f * (num * 0.75f + 0.25f), ForceMode.Impulse);
		base.StartCoroutine(this.vehicle.engine.ShowBoost(num));
	}

	/// <summary>
	/// Cars without a racing context may always rev; others wait for the R_CanRev check.
	/// </summary>
	public bool AllowRevving()
	{
		return this.vehicle.racingContext == null || ReadySteady.Check("R_CanRev");
	}

	public static bool AllowDriving()
	{
		return ReadySteady.Check("R_CanDrive");
	}

	/// <summary>
	/// Each call advances one physics step of fixedDeltaTime. It builds motor and leftRight,
	/// converts motor to torque, drives the axles, then updates the driver visuals and leadGuide.
	/// </summary>
	public void ForceFixedUpdate()
	{
		this.nudgedDownTimer = Mathf.Max(this.nudgedDownTimer - Time.fixedDeltaTime, 0f);
		this.nudgedUpTimer = Mathf.Max(this.nudgedUpTimer - Time.fixedDeltaTime, 0f);
		// A disabled car still gets zero torque and straight wheels through UpdateAxles, so its
		// wheel meshes keep following the colliders.
		bool flag = !base.enabled;
		if (flag)
		{
			this.UpdateAxles(0f, 0f);
		}
		else
		{
			// Signed forward speed, negative when reversing. The brake, reverse and speed-limiter
			// branches read it, while speed is unsigned.
			float num = Vector3.Dot(this.rb.velocity, base.transform.forward);
			this.speed = Mathf.Max(this.vehicle.rigid.velocity.magnitude, 1f);
			// Engine throttle flag for the drive branch. It is cleared when the gear floor below
			// turns a zero input into motion, so creeping does not show as full throttle.
			bool flag2 = true;
			bool flag3 = CarControl.AllowDriving();
			if (flag3)
			{
				bool flag4 = !this.selfDrive;
				if (flag4)
				{
					bool flag5 = this.player != null;
					if (flag5)
					{
						// The axis is scaled by 1.2 before clamping, so about 83% stick deflection
						// already gives full drive. Boost forces full drive.
						this.motor = Mathf.Clamp(this.player.GetAxis("Accelerate") * 1.2f, -1f, 1f);
						bool flag6 = this.PressingBoost();
						if (flag6)
						{
							this.motor = 1f;
						}
						// Above first gear, non-negative input is raised to a per-gear floor. The
						// per-gear step runs from 0.1 at tier 5 to 0.08 at tier 1. For example,
						// tier 5 in third gear floors motor at 0.28. Brake input is negative and
						// skips this.
						bool flag7 = this.vehicle.gearbox.inGear > 1 && this.motor >= 0f;
						if (flag7)
						{
							float num2 = Mathf.InverseLerp(5f, 1f, (float)CONT.WorldEvent.tier);
							float num3 = Mathf.Lerp(0.1f, 0.08f, num2);
							float num4 = Mathf.Max(-0.02f + (float)this.vehicle.gearbox.inGear * num3, this.motor);
							bool flag8 = num4 > 0f;
							if (flag8)
							{
								bool flag9 = this.motor == 0f;
								if (flag9)
								{
									flag2 = false;
								}
								this.motor = num4;
							}
						}
						float axis = this.player.GetAxis("Steer");
						bool flag10 = TWK.EnableGearNudge > 0;
						if (flag10)
						{
							// Manual up and down nudges are exclusive within a step. The hold-off
							// timer starts only when the gearbox accepted the change.
							bool buttonDown = this.player.GetButtonDown("LeftStickUp");
							if (buttonDown)
							{
								bool flag11 = this.vehicle.gearbox.ChangeUp();
								if (flag11)
								{
									this.nudgedUpTimer = 1f;
								}
							}
							else
							{
								bool buttonDown2 = this.player.GetButtonDown("LeftStickDown");
								if (buttonDown2)
								{
									bool flag12 = this.vehicle.gearbox.ChangeDown();
									if (flag12)
									{
										this.nudgedDownTimer = 1f;
									}
								}
							}
						}
						// Inside the dead zone the steering memory is cleared, so the next input
						// starts from centre.
						bool flag13 = Mathf.Abs(axis) < 0.02f;
						if (flag13)
						{
							this.steer = 0f;
						}
						// Steering follows the stick at once when it reverses direction, eases
						// back toward centre, or the steering asks for direct steer. Otherwise it
						// eases toward the stick at steeringRate.
						bool directSteer = axis * this.steer < 0f || Mathf.Abs(axis) < Mathf.Abs(this.steer) || this.vehicle.steering.directSteer;
						if (directSteer)
						{
							this.steer = axis;
						}
						else
						{
							float num5 = this.vehicle.steering.steeringRate;
							bool flag14 = num5 < 1f;
							if (flag14)
							{
								// With a rate below 1, small deflections ease more slowly when
								// sensitivity is low. For example, rate 0.5, sensitivity 0 and
								// stick 0.2 give 0.5 times Lerp(0.1, 1, 0.2), which is 0.14.
								float num6 = Mathf.Lerp(0.1f, 1f, this.vehicle.steering.sensitivity);
								num5 *= Mathf.Lerp(num6, 1f, Mathf.Abs(axis));
							}
							this.steer = Mathf.Lerp(this.steer, axis, num5);
						}
						this.CheckPitWarning();
						bool flag15 = this.vehicle.slipstream.boosting && this.motor > 0f;
						if (flag15)
						{
							this.motor *= this.vehicle.slipstream.boost * PerkRegistry.turboEffectMod;
						}
						this.bestRacePosition = Mathf.Min(this.bestRacePosition, this.vehicle.racePosition);
						// Adding trackLength before the modulo turns small negative positions into
						// valid indexes; on a 1000-unit track, -3 becomes 997.
						int num7 = (int)(this.vehicle.trackCounter.racePosition.y + (float)Environment.inst.trackLength) % Environment.inst.trackLength;
						this.showItPos = num7;
						// Inside the window between slowEndGrain and slowStartGrain the speed
						// limiter is switched off; nothing in this method switches it back on.
						bool flag16 = num7 <= Waypoint.slowStartGrain && num7 >= Waypoint.slowEndGrain;
						if (flag16)
						{
							this.vehicle.limitSpeed = false;
						}
						bool limitSpeed = this.vehicle.limitSpeed;
						if (limitSpeed)
						{
							// While limited, the limit eases toward 30 when the brake is held and
							// toward 50 otherwise.
							float num8 = (this.player.GetAxis("Accelerate") < -0.01f) ? 30f : 50f;
							this.vehicle.limitSpeedTarget = Mathf.Lerp(this.vehicle.limitSpeedTarget, num8, Time.deltaTime);
							this.motor = Mathf.Clamp(1f, -1f, this.vehicle.limitSpeedTarget - num);
						}
						bool flag17 = this.motor < -0.1f;
						if (flag17)
						{
							Rumble.Vibrate(this.vehicle, 0.2f, Rumble.Side.All);
						}
					}
					// Tiny requests are snapped to zero so the coast branch is used, not a
					// near-zero drive or brake.
					bool flag18 = Mathf.Abs(this.motor) < 0.02f;
					if (flag18)
					{
						this.motor = 0f;
					}
					bool flag19 = this.player != null && this.player.id == 0 && TWK.EnableMouseSteer == 1;
					if (flag19)
					{
						this.steer = Mathf.Clamp(this.steer + this.mouseSteerValue, -1f, 1f);
					}
					this.leftRight = this.vehicle.steering.Apply(this.steer);
				}
				else
				{
					int num9 = this.aiVersion;
					if (num9 != 2)
					{
						if (num9 != 3)
						{
							this.motor = 0f;
						}
						else
						{
							this.SelfDrive3();
						}
					}
					else
					{
						this.SelfDrive2();
					}
				}
			}
			else
			{
				// Before driving is allowed, players rev with the accelerator. AI cars rev in
				// bursts: when nextRevTime passes, a new time 1.5 to 3 seconds ahead is drawn, and
				// full throttle runs for the last 0.8 seconds before it. A time of 12.0 gives
				// throttle from 11.2 to 12.0.
				bool flag20 = this.AllowRevving();
				if (flag20)
				{
					bool flag21 = this.player != null;
					if (flag21)
					{
						this.motor = this.player.GetAxis("Accelerate");
						this.vehicle.engine.throttle = this.motor;
					}
					else
					{
						bool flag22 = Time.time > this.nextRevTime;
						if (flag22)
						{
							this.nextRevTime = Time.time + UnityEngine.Random.Range(1.5f, 3f);
						}
						bool flag23 = Time.time > this.nextRevTime - 0.8f;
						if (flag23)
						{
							this.motor = 1f;
							this.vehicle.engine.throttle = this.motor;
						}
						else
						{
							this.motor = 0f;
						}
					}
				}
			}
			this.accelerationIntent = this.motor;
			bool flag24 = this.vehicle && !this.scriptedMove;
			if (flag24)
			{
				bool flag25 = this.forceBrake;
				if (flag25)
				{
					this.wasBraking = true;
					this.motor = -1f;
					this.accelerationIntent = -1f;
				}
				// Drive branch. It releases the brakes, cuts power to 30% on an empty tank, and
				// shifts automatically.
				bool flag26 = this.motor > 0f;
				if (flag26)
				{
					this.wasBraking = false;
					bool flag27 = this.vehicle.fuelTank.contents <= 0f;
					if (flag27)
					{
						this.motor *= 0.3f;
						this.accelerationIntent *= 0.3f;
					}
					this.vehicle.engine.throttle = (flag2 ? 1f : 0f);
					this.vehicle.brakes.Apply(0f, 0f, 0f);
					// Automatic shifts need the clutch engaged. They change up when gearbox input
					// RPM exceeds changeUpRPM, and change down when the RPM after a downshift
					// would stay under changeDownRPM plus 500. A recent nudge in the other
					// direction blocks each.
					bool flag28 = this.vehicle.gearbox.clutch > 0f;
					if (flag28)
					{
						bool flag29 = this.vehicle.gearbox.inputRpm > this.vehicle.engine.changeUpRPM && this.nudgedDownTimer == 0f;
						if (flag29)
						{
							this.vehicle.gearbox.ChangeUp();
						}
						bool flag30 = this.vehicle.gearbox.ChangeDownRPM() < this.vehicle.engine.changeDownRPM + 500f && this.nudgedUpTimer == 0f;
						if (flag30)
						{
							this.vehicle.gearbox.ChangeDown();
						}
					}
					bool flag31 = this.vehicle.modulator;
					if (flag31)
					{
						this.motor *= this.vehicle.modulator.GetPowerFraction(num);
					}
				}
				else
				{
					// Brake branch. The brake target speed is the handling curve's speed for the
					// current track corner at the current fuel load; without a track length the
					// current forward speed is used.
					bool flag32 = this.motor < 0f;
					if (flag32)
					{
						this.nudgedUpTimer = 0f;
						this.nudgedDownTimer = 0f;
						float num10 = num;
						bool flag33 = Environment.inst.trackLength > 0;
						if (flag33)
						{
							Circuit track = Waypoint.track;
							int num11 = (int)(this.vehicle.trackCounter.racePosition.y + (float)Environment.inst.trackLength) % Environment.inst.trackLength;
							float f = Mathf.Abs(track.curves[num11]);
							num10 = this.handling.GetSpeedForCurve(f, this.vehicle.fuelTank.contents);
						}
						// Above 0.1 forward speed the car brakes with zero motor. At or below it,
						// the brakes release and the car drives backwards with motor -1.
						// wasBraking is set only above 2.
						bool flag34 = num > 0.1f;
						if (flag34)
						{
							this.vehicle.engine.throttle = -1f;
							this.motor = 0f;
							this.vehicle.brakes.Apply(1f, num, num10);
							bool flag35 = num > 2f;
							if (flag35)
							{
								this.wasBraking = true;
							}
						}
						else
						{
							this.vehicle.engine.throttle = 1f;
							this.motor = -1f;
							this.vehicle.brakes.Apply(0f, 0f, 0f);
						}
						bool flag36 = this.vehicle.gearbox.inputRpm < this.vehicle.engine.changeDownRPM;
						if (flag36)
						{
							this.vehicle.gearbox.ChangeDown();
						}
					}
					else
					{
						// Coast branch, with zero request. Closed throttle, no brakes, and a
						// downshift if RPM falls too low.
						this.nudgedUpTimer = 0f;
						this.nudgedDownTimer = 0f;
						this.wasBraking = false;
						this.vehicle.engine.throttle = -1f;
						this.vehicle.brakes.Apply(0f, 0f, 0f);
						bool flag37 = this.vehicle.gearbox.inputRpm < this.vehicle.engine.changeDownRPM;
						if (flag37)
						{
							this.vehicle.gearbox.ChangeDown();
						}
					}
				}
				// Torque is motor times available engine torque times clutch, then moderated by
				// traction, so a disengaged clutch sends no torque.
				this.motor = this.vehicle.traction.ModeratePower(this.motor * this.vehicle.engine.availableTorque * this.vehicle.gearbox.clutch);
				bool flag38 = float.IsNaN(this.motor);
				if (flag38)
				{
					Debug.LogWarning("NAN: motor", this);
				}
			}
			bool flag39 = float.IsNaN(this.motor);
			if (flag39)
			{
				Debug.LogWarning("NAN: motor", this);
			}
			else
			{
				bool flag40 = float.IsInfinity(this.motor);
				if (flag40)
				{
					Debug.LogWarning("INFINITE: motor", this);
				}
			}
			// UpdateAxles returns signed forward speed, which then drives the helmet jiggle
			// chance.
			float num12 = this.UpdateAxles(this.motor, this.leftRight);
			bool flag41 = float.IsNaN(this.leftRight);
			if (flag41)
			{
				Debug.LogWarning("NAN: lr", this);
			}
			else
			{
				bool flag42 = float.IsInfinity(this.leftRight);
				if (flag42)
				{
					Debug.LogWarning("INFINITE: lr", this);
				}
			}
			// Squaring while keeping the sign softens small steering. The look eases 2% per step
			// and becomes helmet pitch of -25 degrees and roll of 30 degrees per unit.
			this.helmetlook = Mathf.Lerp(this.helmetlook, this.leftRight * Mathf.Abs(this.leftRight), 0.02f);
			this.helmet.transform.localEulerAngles = new Vector3(-25f * this.helmetlook, 0f, this.helmetlook * 30f);
			// The kick chance is forward speed divided by 4000 per step, so 40 units gives 1%. The
			// kick size is forward speed times 6e-5.
			bool flag43 = (float)UnityEngine.Random.Range(0, 4000) < num12;
			if (flag43)
			{
				float num13 = num12 * 6E-05f;
				this.helmetJiggleVel.Set(UnityEngine.Random.Range(-num13, num13), UnityEngine.Random.Range(-num13, num13), UnityEngine.Random.Range(-num13 * 0.5f, num13 * 0.5f));
			}
			// The spring pulls velocity back by half the offset and keeps 80% of it each step, so
			// kicks die away within a few steps.
			this.helmetJiggle += this.helmetJiggleVel;
			this.helmetJiggleVel -= this.helmetJiggle * 0.5f;
			this.helmetJiggleVel *= 0.8f;
			this.helmet.transform.localPosition = this.helmetPos + this.helmetJiggle;
			this.UpdateWheelAndDriver();
			Circuit track2 = Waypoint.track;
			bool flag44 = track2 != null;
			if (flag44)
			{
				// leadGuide targets the sideways offset of the track point ten units ahead, scaled
				// by num15, which is 1. It targets zero past pitStartGrain or before slowEndGrain,
				// and eases 5% per step.
				int num14 = (int)(this.vehicle.trackCounter.racePosition.y + 10f + (float)Environment.inst.trackLength) % Environment.inst.trackLength;
				float num15 = 1f;
				float num16 = this.vehicle.trackCounter.racePosition.y % (float)Environment.inst.trackLength;
				bool flag45 = num16 > (float)Waypoint.pitStartGrain || num16 < (float)Waypoint.slowEndGrain;
				this.leadGuide = Mathf.Lerp(this.leadGuide, flag45 ? 0f : (num15 * Vector3.Dot(base.transform.right, track2.points[num14] - base.transform.position)), 0.05f);
			}
		}
	}

	/// <summary>
	/// No surface contact gives zero odds. Applied brakes cut the odds to 20%.
	/// </summary>
	private float CalcJiggleOdds(Tyre t)
	{
		Bumpiness touchingSurface = t.touchingSurface;
		bool flag = touchingSurface == null;
		float result;
		if (flag)
		{
			result = 0f;
		}
		else
		{
			result = t.touchingSurface.jiggleOdds * (this.vehicle.brakes.applied ? 0.2f : 1f);
		}
		return result;
	}

	/// <summary>
	/// Jiggle size grows with speed: surface jiggleAmount times speed over 4000.
	/// </summary>
	private float CalcJiggleAmount(Tyre t)
	{
		Bumpiness touchingSurface = t.touchingSurface;
		bool flag = touchingSurface == null;
		float result;
		if (flag)
		{
			result = 0f;
		}
		else
		{
			result = t.touchingSurface.jiggleAmount * this.speed / 4000f;
		}
		return result;
	}

	/// <summary>
	/// Adds steering-wheel shake to leftRight for display only. The stored shake flips sign and
	/// keeps 90% each step, so a kick swings back and forth as it fades. Surface values come from
	/// front wheels 1 and 3.
	/// </summary>
	private void UpdateWheelAndDriver()
	{
		float num = this.leftRight + this.steerJiggle;
		this.steerJiggle *= -0.9f;
		float num2 = this.CalcJiggleOdds(this.vehicle.wheels[1]) + this.CalcJiggleOdds(this.vehicle.wheels[3]);
		float num3 = this.CalcJiggleAmount(this.vehicle.wheels[1]) + this.CalcJiggleAmount(this.vehicle.wheels[3]);
		// A shake is added when a random draw below the summed odds falls under speed, so larger
		// odds relative to speed make it rarer. A second, opposite shake has a chance of speed
		// over 1200.
		bool flag = UnityEngine.Random.Range(0f, num2) < this.speed;
		if (flag)
		{
			this.steerJiggle += UnityEngine.Random.Range(0f, num3);
		}
		bool flag2 = (float)UnityEngine.Random.Range(0, 1200) < this.speed;
		if (flag2)
		{
			this.steerJiggle -= UnityEngine.Random.Range(0f, num3);
		}
		bool flag3 = this.steeringWheel;
		if (flag3)
		{
			this.steeringWheel.transform.localEulerAngles = new Vector3(num * -45f, 15f, 0f);
		}
		bool flag4 = this.steerAnim;
		if (flag4)
		{
			// The steer animation is frozen and scrubbed by hand: full left -1 maps to time 0,
			// centre to 0.5, full right to 1.
			this.steerAnim["SteerLR"].speed = 0f;
			this.steerAnim["SteerLR"].normalizedTime = num * 0.5f + 0.5f;
		}
	}

	/// <summary>
	/// Predicts fuel and tyre needs from the averages so far and sets wantToPit and shouldPit. It
	/// queues one warning or advisory each time the car passes the pit-entry window.
	/// </summary>
	private void CheckPitWarning()
	{
		this.wantToPit = false;
		// On the last lap, or after the finish, no stop is suggested.
		bool flag = this.vehicle.raceRecord.finishedRace || this.vehicle.trackCounter.racePosition.y / (float)Environment.inst.trackLength >= (float)(CONT.WorldEvent.Laps - 1);
		if (flag)
		{
			this.vehicle.racingContext.shouldPit = false;
		}
		else
		{
			bool flag2 = false;
			bool flag3 = false;
			bool flag4 = false;
			bool flag5 = false;
			// Laps completed, from the furthest distance reached. The fuel check looks to the end
			// of the lap after the current one, and the later check one lap further, capped at the
			// race length.
			float num = this.vehicle.trackCounter.furthestPosition / (float)Environment.inst.trackLength;
			int num2 = (int)num + 2;
			int num3 = (int)num + 3;
			bool flag6 = CONT.WorldEvent.Laps > 0 && num3 > CONT.WorldEvent.Laps;
			if (flag6)
			{
				num3 = CONT.WorldEvent.Laps;
			}
			// Before any distance is covered there are no averages, and the division by laps done
			// is skipped.
			bool flag7 = num > 0f;
			if (flag7)
			{
				// Example: 2.5 laps done and 30 fuel used give 12 per lap. Reaching lap mark 4
				// needs 48, so 18 more. Contents of 15 force a stop; contents of 22 give an
				// advisory, since 18 exceeds 22 minus 6.
				float num4 = this.vehicle.fuelTank.fuelUsed / num;
				float num5 = num4 * (float)num2 - this.vehicle.fuelTank.fuelUsed;
				bool flag8 = num5 > this.vehicle.fuelTank.contents;
				if (flag8)
				{
					flag2 = true;
				}
				bool flag9 = num5 > this.vehicle.fuelTank.contents - 6f;
				if (flag9)
				{
					flag4 = true;
				}
				bool flag10 = this.debugDisplay;
				if (flag10)
				{
					this.debugDisplay.text = "Predicted fuel margin for next lap: " + (this.vehicle.fuelTank.contents - num5).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					Tyre tyre = this.vehicle.wheels[i];
					// Adding 0.2 to laps done tempers early wear rates. Example: 20 wear over 2
					// laps is 9.09 per lap, so 36.4 by lap 4 and 16.4 more. A stop is needed if
					// that exceeds 105 minus current wear, and an advisory is given if it exceeds
					// 95 minus current wear.
					float num6 = tyre.totalWearThisRace / (num + 0.2f);
					float num7 = num6 * (float)num2;
					bool flag11 = flag2;
					if (flag11)
					{
						num7 = num6 * (float)num3;
					}
					flag3 |= (num7 - tyre.totalWearThisRace > 105f - tyre.wear);
					flag5 |= (num7 - tyre.totalWearThisRace > 95f - tyre.wear);
				}
				// When tyres force a stop, fuel is checked one lap further, because fuel must last
				// until a later stop.
				bool flag12 = flag3;
				if (flag12)
				{
					num5 = num4 * (float)num3 - this.vehicle.fuelTank.fuelUsed;
					bool flag13 = num5 > this.vehicle.fuelTank.contents;
					if (flag13)
					{
						flag2 = true;
					}
				}
				this.wantToPit |= (flag3 || flag2);
			}
			float num8 = this.vehicle.trackCounter.racePosition.y % (float)Environment.inst.trackLength;
			// Messages are given only from 50 before pitStartGrain up to slowStartGrain, and at
			// most once per pass. Leaving the window re-arms the warning.
			bool flag14 = num8 > (float)(Waypoint.pitStartGrain - 50) && num8 < (float)Waypoint.slowStartGrain;
			if (flag14)
			{
				bool flag15 = !this.warnedToPit;
				if (flag15)
				{
					bool flag16 = this.wantToPit;
					if (flag16)
					{
						string text = "";
						bool flag17 = flag2;
						if (flag17)
						{
							bool flag18 = flag3;
							if (flag18)
							{
								text = "[PIT_FUEL_TYRES]";
							}
							else
							{
								text = "[PIT_FUEL]";
							}
						}
						else
						{
							text = "[PIT_TYRES]";
						}
						// Only a must-pit warning sets shouldPit. An advisory only blocks further
						// messages in this pass.
						this.vehicle.racingContext.feedback.QueuePitMessage(text, "Pete", "PM_Appear", this.vehicle.racingContext.feedback.PitMessageFuel, null, 0f, false, false);
						this.warnedToPit = true;
						this.vehicle.racingContext.shouldPit = true;
					}
					else
					{
						string text2 = "";
						bool flag19 = flag4;
						if (flag19)
						{
							bool flag20 = flag5;
							if (flag20)
							{
								text2 = "[ADVISORY_FUEL_TYRES]";
							}
							else
							{
								text2 = "[ADVISORY_FUEL]";
							}
						}
						else
						{
							bool flag21 = flag5;
							if (flag21)
							{
								text2 = "[ADVISORY_TYRES]";
							}
						}
						bool flag22 = text2 != "";
						if (flag22)
						{
							this.vehicle.racingContext.feedback.QueuePitMessage(text2, "Pete", "PM_Appear", this.vehicle.racingContext.feedback.PitMessageInfo, null, 0f, false, false);
							this.warnedToPit = true;
						}
					}
				}
			}
			else
			{
				this.warnedToPit = false;
			}
			// shouldPit is dropped whenever no stop is wanted, even if an earlier warning set it.
			bool flag23 = !this.wantToPit;
			if (flag23)
			{
				this.vehicle.racingContext.shouldPit = false;
			}
		}
	}

	/// <summary>
	/// Sets steer angles and drive torque, adds forces, and returns signed forward speed. The
	/// steered left wheel adds the toe of wheel 3 and the right wheel the toe of wheel 1, matching
	/// the front-left and front-right slots in ReplaceWheels.
	/// </summary>
	public float UpdateAxles(float m, float s)
	{
		this.axel_m = m;
		this.axel_s = s;
		float num = this.maxSteeringAngle * s;
		float num2 = Vector3.Dot(this.rb.velocity, base.transform.forward);
		// Low-speed factor: 1 at rest and 0 from forward speed 60 upward. Its complement is the
		// torque share for impaired tyres, and its double is the fake wheel force weight. At speed
		// 30 both are 0.5, and the force weight is 1.
		float num3 = Mathf.Clamp01(1f - num2 / 60f);
		float num4 = 1f - num3;
		num3 *= 2f;
		// Differential split between wheels 0 and 2. For example, motor 1, difflock 0.2 and steer
		// 0.5 send 0.9 to wheel 0 and 1.1 to wheel 2.
		float num5 = m * this.difflock;
		foreach (AxleInfo axleInfo in this.axleInfos)
		{
			bool steering = axleInfo.steering;
			if (steering)
			{
				axleInfo.leftWheel.steerAngle = num + this.vehicle.wheels[3].toe;
				axleInfo.rightWheel.steerAngle = num + this.vehicle.wheels[1].toe;
			}
			bool motor = axleInfo.motor;
			if (motor)
			{
				this.ApplyMotorTorque(this.vehicle.wheels[0], m - num5 * s, num4);
				this.ApplyMotorTorque(this.vehicle.wheels[2], m + num5 * s, num4);
			}
			this.ApplyLocalPositionToVisuals(axleInfo.leftWheel, axleInfo.visualOffset);
			// The right wheel's visual offset is mirrored.
			this.ApplyLocalPositionToVisuals(axleInfo.rightWheel, -axleInfo.visualOffset);
		}
		this.AddFakeWheelForce(this.vehicle.wheels[0], (m - num5 * s) * num3);
		this.AddFakeWheelForce(this.vehicle.wheels[2], (m + num5 * s) * num3);
		// Downforce is proportional to signed forward speed, so reversing pushes up.
		this.rb.AddForce(base.transform.up * (this.downforce * num2), ForceMode.Force);
		return num2;
	}

	/// <summary>
	/// Impairment modifier 0 keeps full torque. Modifier 1 scales torque by the share, which is 0
	/// at rest and 1 from speed 60.
	/// </summary>
	private void ApplyMotorTorque(Tyre tyre, float torque, float torqueProportion)
	{
		tyre.wheel.motorTorque = torque * tyre.tractionControl * Mathf.Lerp(1f, torqueProportion, tyre.impairmentModifier * tyre.impairmentModifier);
	}

	/// <summary>
	/// Pushes along the car's forward axis at the tyre's position. The force is scaled by grip,
	/// impairment and traction control and divided by wheel radius.
	/// </summary>
	private void AddFakeWheelForce(Tyre tyre, float force)
	{
		this.rb.AddForceAtPosition(base.transform.forward * (force * tyre.surfaceGrip * tyre.impairmentModifier * tyre.tractionControl / tyre.wheel.radius), tyre.transform.position, ForceMode.Force);
	}

	/// <summary>
	/// Only sunny tyres under a heavy-cloud forecast, and the reverse, count as wrong. Any other
	/// pairing, including an overcast forecast, does not.
	/// </summary>
	private bool TyresAreWrong()
	{
		bool flag = TrackWeather.feed_nextZenith == TrackWeather.Weather.HeavyCloud && this.tyreWeather == TrackWeather.Weather.Sunny;
		bool result;
		if (flag)
		{
			result = true;
		}
		else
		{
			bool flag2 = TrackWeather.feed_nextZenith == TrackWeather.Weather.Sunny && this.tyreWeather == TrackWeather.Weather.HeavyCloud;
			result = flag2;
		}
		return result;
	}

	/// <summary>
	/// Child names map to wheel slots: front left 3, rear left 2, front right 1, rear right 0. The
	/// set's cornering curve becomes the handling used by the AI.
	/// </summary>
	private void ReplaceWheels(GameObject wheelSet)
	{
		Material[] sharedMaterials = wheelSet.GetComponent<MeshRenderer>().sharedMaterials;
		this.vehicle.ReplaceWheel(3, wheelSet.transform.Find("frontleft"), sharedMaterials, 1f);
		this.vehicle.ReplaceWheel(2, wheelSet.transform.Find("rearleft"), sharedMaterials, 1f);
		this.vehicle.ReplaceWheel(1, wheelSet.transform.Find("frontright"), sharedMaterials, 1f);
		this.vehicle.ReplaceWheel(0, wheelSet.transform.Find("rearright"), sharedMaterials, 1f);
		this.vehicle.control.handling = wheelSet.GetComponent<CorneringCurve>();
	}

	/// <summary>
	/// Refuel intervals of two laps or fewer use the standard dry set; longer ones use the
	/// high-fuel dry set.
	/// </summary>
	public GameObject PickDryTyres(int forLaps)
	{
		bool flag = forLaps <= 2;
		GameObject result;
		if (flag)
		{
			result = TWK.RaceData.dryAITyres;
		}
		else
		{
			result = TWK.RaceData.dryHighFuelAITyres;
		}
		return result;
	}

	/// <summary>
	/// Sets velocity directly each step along the car's forward axis at a fixed magnitude. Vertical
	/// velocity is kept so gravity still acts. Steering is zero.
	/// </summary>
	private void SelfDrive3()
	{
		this.leftRight = 0f;
		this.motor = 1f;
		Vector3 forward = base.gameObject.transform.forward;
		float num = 50f / 0.6923077f / 2.23694f;
		forward *= num;
		forward.y = this.rb.velocity.y;
		this.rb.velocity = forward;
	}

	/// <summary>
	/// One AI step. It checks for being stuck, decides whether to pit, advances the pit stages,
	/// applies impede rules, then follows the track unless a stage took control.
	/// </summary>
	private void SelfDrive2()
	{
		bool flag = Waypoint.track == null;
		if (!flag)
		{
			TrackDistanceCounter trackCounter = this.vehicle.trackCounter;
			int trackLength = Waypoint.track.points.Length;
			// The index comes from the pit-route position, wrapped by track point count.
			int itpos = (int)(trackCounter.pitPosition.y + (float)trackLength) % trackLength;
			this.SelfDrive2_ProgressCheck(itpos, trackCounter);
			this.targspeed = 1000f;
			Circuit circuit = null;
			Vector3 vector = Vector3.zero;
			this.wantToPit = this.SelfDrive2_ShouldPit(itpos, trackCounter);
			bool wantToPit = this.wantToPit;
			if (wantToPit)
			{
				vector = trackCounter.pitPosition;
				circuit = Waypoint.pit;
				// The pit stages begin only once the index is past pitStartGrain or before
				// pitEndGrain.
				bool flag2 = this.pitStage == CarControl.PitStage.None && (itpos > Waypoint.pitStartGrain || itpos < Waypoint.pitEndGrain);
				if (flag2)
				{
					this.pitStage = CarControl.PitStage.PickGarage;
				}
			}
			else
			{
				vector = trackCounter.racePosition;
				circuit = Waypoint.track;
				// Away from the pits the index is recomputed from race position.
				itpos = (int)(trackCounter.racePosition.y + (float)trackLength) % trackLength;
			}
			bool flag3 = true;
			bool flag4 = this.pitStage > CarControl.PitStage.None;
			if (flag4)
			{
				// Park and Wait return false, so track following is skipped and the stage's own
				// motor and steering stand.
				flag3 = this.SelfDrive2_DoPitting(itpos, trackCounter);
			}
			this.pitting = (this.pitStage > CarControl.PitStage.None);
			bool flag5 = this.blockTarget;
			if (flag5)
			{
				Vector3 racePosition = this.vehicle.trackCounter.racePosition;
				Vector3 racePosition2 = this.blockTarget.trackCounter.racePosition;
				racePosition.y *= Environment.inst.trackDistanceToUnityDistance;
				racePosition2.y *= Environment.inst.trackDistanceToUnityDistance;
				// Impeding starts when this car leads the target by more than
				// OverlapAheadLimitPsycho and sits within half AvoidanceWidth of its predicted
				// line. It stops when the lead falls under half that limit or the lateral gap
				// exceeds 0.6 widths; between those thresholds the latch keeps its state.
				bool flag6 = racePosition.y - racePosition2.y > TWK.OverlapAheadLimitPsycho && Mathf.Abs(racePosition.x - this.predictedBlockTargetLine) < TWK.AvoidanceWidth * 0.5f;
				if (flag6)
				{
					this.tryToImpede = true;
				}
				bool flag7 = racePosition.y - racePosition2.y < TWK.OverlapAheadLimitPsycho * 0.5f || Mathf.Abs(racePosition.x - this.predictedBlockTargetLine) > TWK.AvoidanceWidth * 0.6f;
				if (flag7)
				{
					this.tryToImpede = false;
				}
				bool flag8 = this.tryToImpede;
				if (flag8)
				{
					// While impeding, more than 40 ahead or barely past the limit plus 1, target
					// half the rival's speed. Otherwise stay at most 20 below it, but never below
					// half.
					bool flag9 = racePosition.y - racePosition2.y > 40f || racePosition.y - racePosition2.y < TWK.OverlapAheadLimitPsycho + 1f;
					if (flag9)
					{
						this.targspeed = this.blockTarget.control.speed * 0.5f;
					}
					else
					{
						this.targspeed = Mathf.Max(this.blockTarget.control.speed * 0.5f, this.blockTarget.control.speed - 20f);
					}
				}
			}
			bool flag10 = flag3;
			if (flag10)
			{
				this.SelfDrive2_FollowTrack(itpos, trackCounter, circuit, vector);
			}
		}
	}

	/// <summary>
	/// Plans target speed by looking up to 250 units ahead. It simulates braking from current speed
	/// and, at each point, compares the simulated speed with the cornering speed from the driver
	/// traits. It then sets the motor and steers toward a lateral aim point.
	/// </summary>
	private void SelfDrive2_FollowTrack(int itpos, TrackDistanceCounter tdc, Circuit circuit, Vector3 trackorpitpos)
	{
		float num = 250f;
		int num2 = Waypoint.track.points.Length;
		float[] curves = circuit.curves;
		float[] dists = circuit.dists;
		this.aggressionBoost = this.CalculateAggressionBoost();
		float num3 = 0f;
		float num4 = this.vehicle.trackCounter.racePosition.y / (float)Environment.inst.trackLength;
		bool flag = CONT.WorldEvent.RaceType == "Checkpoint";
		if (flag)
		{
			this.team.traits.ModulateTraitsCheckpoint(this.vehicle);
		}
		else
		{
			this.team.traits.ModulateTraitsByLapPosition(num4, this.vehicle);
		}
		// Example: brake torque 400 with 40 fuel gives 400 over 300, or 1.33. More fuel lowers the
		// assumed deceleration.
		this.brakeFactor = this.vehicle.brakes.brakeTorque / (200f + this.vehicle.fuelTank.contents * 2.5f);
		float x = trackorpitpos.x;
		float num5 = this.pitting ? 0.2f : 0.1f;
		float num6 = this.pitting ? 0.1f : 1f;
		// Off-line curvature penalty: on track, lateral offset beyond 10 raises curvature up to
		// twice. An offset of 15 gives 1.5. In the pits the offset threshold is 0.5, and the
		// penalty reaches twice at 5.5.
		float num7 = 1f + Mathf.Clamp01(Mathf.Abs(trackorpitpos.x * num5) - num6);
		float currentBraking = this.team.traits.currentBraking;
		float num8 = 0f;
		bool flag2 = this.pitting;
		if (flag2)
		{
			// In the pits, the pit curve speed sets a lower bound on cornering speed.
			num8 = Environment.inst.pitCurveSpeed;
		}
		float num9 = this.speed;
		float num10 = 0f;
		float num11 = curves[itpos];
		while (num3 < num && num9 > 0f)
		{
			// Curvature rises toward sharper points by a blend factor equal to the curvature,
			// capped at 1, but drops at once, so a corner is anticipated more smoothly than it is
			// left.
			float num12 = Mathf.Abs(curves[itpos]);
			bool flag3 = num10 < num12;
			if (flag3)
			{
				num10 = Mathf.Lerp(num10, num12, Mathf.Min(1f, num12));
			}
			else
			{
				num10 = num12;
			}
			num10 *= num7;
			float speedForCurve = this.team.traits.GetSpeedForCurve(this.handling, num10, this.vehicle.fuelTank.contents, this.tyreWeather, this.aggressionBoost, x);
			speedForCurve = Mathf.Max(num8, speedForCurve);
			bool flag4 = speedForCurve < num9;
			if (flag4)
			{
				// The target is current speed minus the amount the simulated speed exceeds the
				// corner speed. Once it is more than 1 below current speed, the search stops.
				this.targspeed = Mathf.Min(this.targspeed, this.speed - (num9 - speedForCurve));
				bool flag5 = this.targspeed < this.speed - 1f;
				if (flag5)
				{
					break;
				}
				this.tightness = num10;
			}
			float num13 = dists[itpos];
			// Simulated speed falls by a braking term over speed, so high speed loses less per
			// segment. Curvature of 3 or more removes the braking term entirely, and larger values
			// add speed.
			num9 -= this.brakeFactor * num13 * currentBraking * (30f - num12 * 10f) / num9;
			num3 += num13;
			itpos++;
			bool flag6 = itpos >= num2;
			if (flag6)
			{
				itpos -= num2;
			}
		}
		// A tweak flag caps target speed at 30.
		bool flag7 = TWK.JaimeCrutches == 1;
		if (flag7)
		{
			this.targspeed = Mathf.Min(this.targspeed, 30f);
		}
		bool flag8 = this.targspeed < this.minTargSpeed;
		if (flag8)
		{
			this.minTargSpeed = this.targspeed;
		}
		float num14 = this.speed;
		float num15 = this.targspeed;
		TrackWeather.Weather weatherType = this.tyreWeather;
		float num16 = this.aggressionBoost;
		this.motor = this.team.traits.ComputeAcceleration(num14, num15, weatherType, num16);
		// Close to target above 4: velocity is scaled to the midpoint and the motor set to 0.2.
		// For example, speed 50 and target 49.6 give 49.8, a scale of 0.996.
		bool flag9 = Mathf.Abs(this.speed - this.targspeed) < 0.5f && this.speed > 4f;
		if (flag9)
		{
			this.targspeed = (this.speed + this.targspeed) * 0.5f;
			this.vehicle.rigid.velocity *= this.targspeed / this.speed;
			this.motor = 0.2f;
		}
		Vector3 vector;
		// With a broken engine or gearbox, or a tyre worn past 105, the car aims for the edge on
		// its current side and skips blocking.
		bool flag10 = this.vehicle.engine.broken || this.vehicle.gearbox.broken || this.vehicle.wheels[0].wear > 105f || this.vehicle.wheels[1].wear > 105f || this.vehicle.wheels[2].wear > 105f || this.vehicle.wheels[3].wear > 105f;
		if (flag10)
		{
			vector = this.AvoidRacingLine(circuit, trackorpitpos);
		}
		else
		{
			vector = this.BlockingAndAvoidance(circuit, trackorpitpos, this.targspeed, this.speed);
		}
		bool flag11 = this.pitStage == CarControl.PitStage.DriveIn;
		if (flag11)
		{
			vector = this.pitGarage.transform.position;
		}
		bool flag12 = this.indicator;
		if (flag12)
		{
			this.indicator.transform.position = vector;
		}
		bool flag13 = TWK.VisualiseSteering > 0;
		if (flag13)
		{
			Debug.DrawLine(base.transform.position, vector, Color.red, 0.5f);
		}
		// Steering is a quarter of the aim point's sideways offset. The limit is 1 below speed 40
		// or on sharp corners, falling to 0.4 at 90 on a straight. At speed 65 with curvature 0.1
		// the limit is 0.79.
		this.leftRight = Vector3.Dot(vector - base.transform.position, base.transform.right) * 0.25f;
		float t = Mathf.Clamp01((this.speed - 40f) / 50f);
		float t2 = Mathf.Lerp(1f, 0f, Mathf.Abs(num11) * 3f);
		float num17 = Mathf.Lerp(1f, 0.4f, t * t2);
		this.leftRight = Mathf.Clamp(this.leftRight, -num17, num17);
		bool flag14 = float.IsNaN(this.leftRight);
		if (flag14)
		{
			Debug.LogWarning("NAN: lr " + vector.ToString(), this);
		}
	}

	/// <summary>
	/// Every 5 seconds, expects 5 more units of race distance. Without that progress, and with no
	/// racing-context car within an eighth of a lap, it resets the car onto the track; a nearby car
	/// only starts the stuck smoke.
	/// </summary>
	private void SelfDrive2_ProgressCheck(int itpos, TrackDistanceCounter tdc)
	{
		bool flag = this.progressCheckTime < Time.time;
		if (flag)
		{
			bool flag2 = tdc.racePosition.y < this.progressCheck;
			if (flag2)
			{
				float num = (float)Environment.inst.trackLength;
				bool flag3 = true;
				foreach (RacingContext racingContext in RacingContextManager.inst.activeRacingContexts)
				{
					// The gap is wrapped into plus or minus half a lap, so cars either side of the
					// finish line compare correctly.
					float num2 = tdc.racePosition.y % num - racingContext.vehicle.trackCounter.racePosition.y % num;
					while (num2 > num * 0.5f)
					{
						num2 -= num;
					}
					while (num2 < -num * 0.5f)
					{
						num2 += num;
					}
					bool flag4 = num2 < num * 0.125f && num2 > -num * 0.125f;
					if (flag4)
					{
						flag3 = false;
						break;
					}
				}
				// A parked car is never reset. Other pit stages are cancelled and the garage
				// freed.
				bool flag5 = flag3 && this.pitting;
				if (flag5)
				{
					bool flag6 = this.pitStage == CarControl.PitStage.Park;
					if (flag6)
					{
						return;
					}
					this.pitting = false;
					this.pitStage = CarControl.PitStage.None;
					this.scriptedMove = false;
					this.vehicle.handBrake = false;
					if (this.pitGarage != null)
					{
						this.pitGarage.busy = false;
						this.pitGarage = null;
					}
				}
				bool flag7 = flag3;
				if (flag7)
				{
					this.progressCheckTime = Time.time + 10f;
					// The car is placed half a unit above the track point at the index, facing
					// along the track, and gets 10 seconds to gain 10 units.
					base.transform.position = (this.vehicle.rigid.position = Waypoint.track.points[itpos] + Vector3.up * 0.5f);
					base.transform.forward = Waypoint.track.deltas[itpos];
					this.vehicle.rigid.rotation = base.transform.rotation;
					this.progressCheck = tdc.racePosition.y + 10f;
					this.pitStage = CarControl.PitStage.None;
					bool flag8 = this.stuckSmoke;
					if (flag8)
					{
						this.stuckSmoke.Stop();
					}
				}
				else
				{
					bool flag9 = this.stuckSmoke && !this.stuckSmoke.isPlaying;
					if (flag9)
					{
						this.stuckSmoke.Play();
					}
				}
			}
			else
			{
				this.progressCheckTime = Time.time + 5f;
				this.progressCheck = tdc.racePosition.y + 5f;
				bool flag10 = this.stuckSmoke && this.stuckSmoke.isPlaying;
				if (flag10)
				{
					this.stuckSmoke.Stop();
				}
			}
		}
	}

	/// <summary>
	/// Once a stage is running, it keeps returning true until the stage returns to None.
	/// </summary>
	private bool SelfDrive2_ShouldPit(int itpos, TrackDistanceCounter tdc)
	{
		bool flag = this.pitStage > CarControl.PitStage.None;
		bool result;
		if (flag)
		{
			result = true;
		}
		else
		{
			bool finishedRace = this.vehicle.raceRecord.finishedRace;
			if (finishedRace)
			{
				result = false;
			}
			else
			{
				// Stops are not begun on the final lap.
				bool flag2 = tdc.racePosition.y < (float)Environment.inst.trackLength * (float)(CONT.WorldEvent.Laps - 1);
				bool flag3 = (this.vehicle.fuelTank.WantToPit() || this.TyresAreWrong()) && flag2;
				// Any broken part, or any tyre worn past 105, also calls for a stop.
				bool flag4 = this.vehicle.engine.broken || this.vehicle.chassis.broken || this.vehicle.brakes.broken || this.vehicle.gearbox.broken || this.vehicle.wheels[0].wear > 105f || this.vehicle.wheels[1].wear > 105f || this.vehicle.wheels[2].wear > 105f || this.vehicle.wheels[3].wear > 105f;
				flag3 |= (flag4 && flag2);
				// A stop starts only with the index between pitEndGrain and 20 past pitStartGrain.
				// Turning pitting off overrides everything.
				flag3 &= (itpos <= Waypoint.pitStartGrain + 20 && itpos >= Waypoint.pitEndGrain);
				bool flag5 = TWK.PittingEnabled == 0;
				if (flag5)
				{
					flag3 = false;
				}
				result = flag3;
			}
		}
		return result;
	}

	/// <summary>
	/// Advances one pit stage per call. It returns false only in Park and Wait, where the stage
	/// places the car itself.
	/// </summary>
	private bool SelfDrive2_DoPitting(int itpos, TrackDistanceCounter tdc)
	{
		bool flag = this.pitGarage != null;
		if (flag)
		{
			this.pitGarage.debugPitStage = this.pitStage;
			this.pitGarage.debugPitTime = this.pitTimer;
		}
		bool result;
		switch (this.pitStage)
		{
		case CarControl.PitStage.PickGarage:
		{
			// The stop counts from the next lap. A null garage leaves the stage at PickGarage, so
			// it retries on the next call.
			this.lapPittedOn = RaceType_Base.CurrentLap(this.vehicle) + 1;
			this.pitGarage = PittingTrigger.inst.GetGarage(this.team.pitGarageIndex);
			bool flag2 = this.pitGarage != null;
			if (flag2)
			{
				// The garage is marked busy here and freed in Leave, or when a stuck car is
				// reset. Any other exit from the pitting stages leaves it marked busy.
				this.pitGarage.busy = true;
				this.pitStage = CarControl.PitStage.Approach;
			}
			result = true;
			break;
		}
		case CarControl.PitStage.Approach:
		{
			// The target speed of 50 falls linearly to 80% within 400 units, so at 200 units it is
			// 45. Within 50 units the handbrake goes on and DriveIn starts.
			Vector3 position = this.pitGarage.transform.position;
			this.targspeed = 50f;
			this.AvoidOtherCarsInPit();
			Vector3 vector = position - base.transform.position;
			bool flag3 = vector.magnitude < 400f;
			if (flag3)
			{
				this.targspeed *= Mathf.Lerp(1f, 0.8f, 1f - vector.magnitude / 400f);
				bool flag4 = vector.magnitude < 50f;
				if (flag4)
				{
					this.vehicle.handBrake = true;
					this.pitStage = CarControl.PitStage.DriveIn;
				}
				result = true;
			}
			else
			{
				result = true;
			}
			break;
		}
		case CarControl.PitStage.DriveIn:
		{
			Vector3 vector2 = this.pitGarage.transform.position - base.transform.position;
			// The target is 40 at 50 units and 20 at the garage. Within 5 units the car parks with
			// a 0.5 second settle timer.
			this.targspeed = Mathf.Lerp(40f, 20f, 1f - vector2.magnitude / 50f);
			bool flag5 = vector2.magnitude < 5f;
			if (flag5)
			{
				this.pitTimer = 0.5f;
				this.pitStage = CarControl.PitStage.Park;
			}
			result = true;
			break;
		}
		case CarControl.PitStage.Park:
		{
			// Physics motion is zeroed while the car is eased to the garage pose. The ease uses
			// squared progress, so the pull grows toward the end.
			this.scriptedMove = true;
			this.vehicle.rigid.angularVelocity = Vector3.zero;
			this.vehicle.rigid.velocity = Vector3.zero;
			this.pitTimer -= Time.deltaTime;
			this.motor = 0f;
			this.leftRight = 0f;
			Vector3 position2 = this.pitGarage.transform.position;
			position2.y = base.transform.position.y;
			bool flag6 = this.pitTimer <= 0f;
			if (flag6)
			{
				base.transform.position = position2;
				this.pitStage = CarControl.PitStage.Wait;
				// After settling the car snaps into place and waits for half the team's pit time.
				this.pitTimer = this.team.pitTime * 0.5f;
			}
			else
			{
				float num = 1f - this.pitTimer / 0.5f;
				num *= num;
				base.transform.position = Vector3.Lerp(base.transform.position, position2, num);
				base.transform.rotation = Quaternion.Lerp(base.transform.rotation, this.pitGarage.transform.rotation, num);
			}
			result = false;
			break;
		}
		case CarControl.PitStage.Wait:
		{
			this.scriptedMove = true;
			this.pitTimer -= Time.deltaTime;
			// The car cannot leave while any car blocks the garage exit.
			bool flag7 = this.pitTimer <= 0f && this.pitGarage.carsBlockingExit == 0;
			if (flag7)
			{
				// An overcast forecast keeps the current tyre choice. The strategy string gains
				// the lap number and M or W.
				bool flag8 = TrackWeather.feed_nextZenith != TrackWeather.Weather.Overcast;
				if (flag8)
				{
					this.tyreWeather = TrackWeather.feed_nextZenith;
				}
				bool flag9 = this.tyreWeather == TrackWeather.Weather.Sunny;
				if (flag9)
				{
					TeamData teamData = this.team;
					teamData.lastTyreStrat = teamData.lastTyreStrat + this.lapPittedOn.ToString() + "M";
					this.ReplaceWheels(this.PickDryTyres(this.vehicle.fuelTank.refuelInterval));
				}
				else
				{
					bool flag10 = this.tyreWeather == TrackWeather.Weather.HeavyCloud;
					if (flag10)
					{
						TeamData teamData2 = this.team;
						teamData2.lastTyreStrat = teamData2.lastTyreStrat + this.lapPittedOn.ToString() + "W";
						this.ReplaceWheels(TWK.RaceData.wetAITyres);
					}
				}
				// Fuel covers the smaller of the refuel interval and the remaining laps. With 20
				// laps, a stop counted from lap 12 and an interval of 10, it loads 8 laps.
				int num2 = Mathf.Min(this.vehicle.fuelTank.refuelInterval, CONT.WorldEvent.Laps - this.lapPittedOn);
				this.vehicle.fuelTank.contents = (float)num2 * CONT.ActiveTrackData.fuelPerLapByTier[CONT.WorldEvent.tier];
				// A completed stop clears all part breaks and damage and straightens every buckled
				// wheel mesh.
				this.vehicle.engine.broken = (this.vehicle.chassis.broken = (this.vehicle.brakes.broken = (this.vehicle.gearbox.broken = false)));
				this.vehicle.engine.damage = (this.vehicle.chassis.damage = (this.vehicle.brakes.damage = (this.vehicle.gearbox.damage = 0f)));
				foreach (Tyre tyre in this.vehicle.wheels)
				{
					tyre.buckled = false;
					tyre.transform.GetChild(0).GetChild(0).localEulerAngles = new Vector3(0f, 0f, -90f);
				}
				this.vehicle.fuelTank.refuelOnLap = this.lapPittedOn + num2;
				this.vehicle.fuelTank.aiLerpStart = new Vector2((float)this.lapPittedOn, this.vehicle.fuelTank.contents);
				// The AI fuel curve runs from the refilled amount now down to 10 at the planned
				// refuel lap.
				this.vehicle.fuelTank.aiLerpEnd = new Vector2((float)(this.lapPittedOn + num2), 10f);
				this.pitStage = CarControl.PitStage.Leave;
				this.exitPitForceToLine = 1f;
			}
			result = false;
			break;
		}
		case CarControl.PitStage.Leave:
		{
			this.scriptedMove = false;
			this.targspeed = 50f;
			this.AvoidOtherCarsInPit();
			this.vehicle.handBrake = false;
			bool flag11 = this.pitGarage != null;
			if (flag11)
			{
				this.pitGarage.busy = false;
				this.pitGarage = null;
			}
			// The return stage begins between slowEndGrain and pitStartGrain. Player cars may
			// start it 30 positions early. The car collider is turned back on.
			bool flag12 = itpos <= Waypoint.pitStartGrain && itpos >= Waypoint.slowEndGrain - (this.vehicle.racingContext ? 30 : 0);
			if (flag12)
			{
				this.exitCountdown = 3f;
				this.pitStage = CarControl.PitStage.ReturnToTrack;
				bool flag13 = this.vehicle.carCollider;
				if (flag13)
				{
					this.vehicle.carCollider.enabled = true;
				}
			}
			result = true;
			break;
		}
		case CarControl.PitStage.ReturnToTrack:
		{
			bool flag14 = this.vehicle.racingContext;
			if (flag14)
			{
				// Player cars show a countdown of 3, 2, 1, computed as the integer part of the
				// time left plus 1.
				this.exitCountdown -= Time.fixedDeltaTime;
				bool flag15 = this.exitCountdown <= 0f;
				if (flag15)
				{
					this.vehicle.racingContext.exitCountdownText.gameObject.SetActive(false);
					this.pitStage = CarControl.PitStage.None;
				}
				else
				{
					this.vehicle.racingContext.exitCountdownText.gameObject.SetActive(true);
					this.vehicle.racingContext.exitCountdownText.SetText(((int)(this.exitCountdown + 1f)).ToString(), true);
				}
			}
			// Passing pitEndGrain ends the stop. Mouse steering is reset to the current steer so
			// it does not jerk.
			bool flag16 = itpos > Waypoint.pitEndGrain;
			if (flag16)
			{
				this.mouseSteerValue = this.steer;
				this.pitStage = CarControl.PitStage.None;
			}
			result = true;
			break;
		}
		default:
			result = true;
			break;
		}
		return result;
	}

	/// <summary>
	/// Slows behind cars that are entering or leaving the pits. The gap is wrapped to half a lap
	/// and scaled to world distance; only gaps below zero and at least OverlapBehindLimit count,
	/// and they slow this car to 10 below that car's target, never below 10.
	/// </summary>
	private void AvoidOtherCarsInPit()
	{
		int trackPosition = this.vehicle.trackPosition;
		int num = PositionTracker.inst.carsInTrackOrder.Length;
		float num2 = this.vehicle.trackCounter.racePosition.y;
		float num3 = (float)Environment.inst.trackLength * 0.5f;
		for (int i = 0; i < num; i++)
		{
			bool flag = i == trackPosition;
			if (!flag)
			{
				Vehicle carOnTrack = PositionTracker.inst.GetCarOnTrack(i);
				bool flag2 = carOnTrack.control.pitStage == CarControl.PitStage.Leave || carOnTrack.control.pitStage == CarControl.PitStage.Approach;
				if (flag2)
				{
					float y = carOnTrack.trackCounter.racePosition.y;
					float num4 = num2 - y;
					while (num4 > num3)
					{
						num4 -= (float)Environment.inst.trackLength;
					}
					while (num4 < -num3)
					{
						num4 += (float)Environment.inst.trackLength;
					}
					num4 *= Environment.inst.trackDistanceToUnityDistance;
					bool flag3 = num4 > TWK.OverlapAheadLimitMax || num4 < TWK.OverlapBehindLimit || num4 >= 0f;
					if (!flag3)
					{
						this.targspeed = Mathf.Max(10f, carOnTrack.control.targspeed - 10f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Aims 15 units ahead at the route's lateral limit on the car's current side: a negative
	/// lateral position takes the first returned limit, any other the second.
	/// </summary>
	private Vector3 AvoidRacingLine(Circuit circuit, Vector3 trackorpitpos)
	{
		float num2;
		float num3;
		float num4;
		Vector3 unitRight;
		Vector3 positionOnRoute = circuit.GetPositionOnRoute(trackorpitpos.y, 15f, out num2, out num3, out unitRight, out num4);
		bool flag = trackorpitpos.x < 0f;
		Vector3 result;
		if (flag)
		{
			result = positionOnRoute + unitRight * num2;
		}
		else
		{
			result = positionOnRoute + unitRight * num3;
		}
		return result;
	}

	/// <summary>
	/// Returns the AI aim point. It first narrows a lateral window between two limits, then moves
	/// the car's own lateral position within it. Three passes handle side-by-side cars, overtaking
	/// a car ahead and blocking a car behind. Look-ahead distance grows with speed: at speed 40 it
	/// is 15.
	/// </summary>
	private Vector3 BlockingAndAvoidance(Circuit circuit, Vector3 trackorpitpos, float targSpeed, float speed)
	{
		bool flag = this.blockTarget;
		if (flag)
		{
			this.predictedBlockTargetLine = this.blockTarget.trackCounter.racePosition.x;
		}
		float num = 5f + speed / 4f;
		float num2;
		float maxSteerRight;
		float maxSteerLeft;
		float num3;
		Vector3 unityRight;
		float num4;
		Vector3 positionOnRoute = circuit.GetPositionOnRoute(trackorpitpos.y, num, out num2, out maxSteerLeft, out unityRight, out num4);
		float num5 = trackorpitpos.x;
		maxSteerRight = num2;
		num3 = maxSteerLeft;
		bool flag2 = this.pitStage > CarControl.PitStage.None;
		Vector3 result;
		if (flag2)
		{
			// On the pit route, lateral offset is scaled by the merge fraction instead of running
			// the rival passes.
			this.exitPitForceToLine = Mathf.Clamp01(this.exitPitForceToLine - 0.01f);
			result = positionOnRoute + unityRight * (num5 * this.exitPitForceToLine);
		}
		else
		{
			bool flag3 = TWK.ProduceProgressionTimes == 1;
			if (flag3)
			{
				result = positionOnRoute + unityRight * (num5 * 0.5f);
			}
			else
			{
				bool flag4 = float.IsNaN(num5);
				if (flag4)
				{
					Debug.LogWarning("NAN: myLateralPosition INIT");
				}
				int trackPosition = this.vehicle.trackPosition;
				int num6 = PositionTracker.inst.carsInTrackOrder.Length;
				int num7 = 3;
				bool flag5 = num6 <= num7;
				if (flag5)
				{
					num7 = num6 - 1;
				}
				int num8 = trackPosition - num7;
				int num9 = trackPosition + num7;
				float num10 = this.vehicle.trackCounter.racePosition.y;
				bool flag6 = false;
				Vehicle.masterConsiderTally++;
				float num11 = (float)Environment.inst.trackLength * 0.5f;
				bool flag7 = this.indicator;
				if (flag7)
				{
					this.indicator.transform.localScale = Vector3.one;
				}
				float num12 = 0f;
				// Temperament sets an assertiveness value: timid 0, placid 0.2, ambitious and
				// aggressive 0.5, vengeful 1. Higher values lower the lead needed before a rival
				// counts as behind.
				RacingDriver.Temperament temper = this.team.driver.temper;
				switch (temper)
				{
				case RacingDriver.Temperament.Timid:
					num12 = 0f;
					break;
				case RacingDriver.Temperament.Placid:
					num12 = 0.2f;
					break;
				case RacingDriver.Temperament.Vengeful:
					num12 = 1f;
					break;
				case RacingDriver.Temperament.Ambitious:
					num12 = 0.5f;
					break;
				case RacingDriver.Temperament.Aggressive:
					num12 = 0.5f;
					break;
				}
				float b = Mathf.Lerp(TWK.OverlapAheadLimitMax, TWK.OverlapAheadLimitMin, num12);
				for (int i = num8; i < num9; i++)
				{
					bool flag8 = i == trackPosition;
					if (!flag8)
					{
						Vehicle carOnTrack = PositionTracker.inst.GetCarOnTrack(i);
						int teamIndexInRaceData = carOnTrack.raceRecord.teamIndexInRaceData;
						float y = carOnTrack.trackCounter.racePosition.y;
						// The gap is positive when this car leads. Rivals between -8 and 6 are
						// beside. A rival with a state set earlier keeps it until a threshold is
						// crossed.
						float num13 = num10 - y;
						while (num13 > num11)
						{
							num13 -= (float)Environment.inst.trackLength;
						}
						while (num13 < -num11)
						{
							num13 += (float)Environment.inst.trackLength;
						}
						num13 *= Environment.inst.trackDistanceToUnityDistance;
						bool flag9 = num13 < 6f && num13 > -8f;
						if (flag9)
						{
							this.relativeStates[teamIndexInRaceData] = CarControl.RivalRelativeState.Beside;
						}
						bool flag10 = num13 > b;
						if (flag10)
						{
							this.relativeStates[teamIndexInRaceData] = CarControl.RivalRelativeState.Behind;
						}
						bool flag11 = carOnTrack.racingContext == null && num13 > TWK.OverlapAheadLimitPsycho;
						if (flag11)
						{
							this.relativeStates[teamIndexInRaceData] = CarControl.RivalRelativeState.Behind;
						}
						bool flag12 = num13 < TWK.OverlapBehindLimit;
						if (flag12)
						{
							this.relativeStates[teamIndexInRaceData] = CarControl.RivalRelativeState.Ahead;
						}
						bool flag13 = this.relativeStates[teamIndexInRaceData] == CarControl.RivalRelativeState.Beside;
						if (flag13)
						{
							// A beside rival narrows the window to keep AvoidanceWidth plus 1 of
							// clearance. If the window closes while the rival is up to 6 ahead,
							// full braking is forced.
							bool flag14 = !this.tryToImpede || !(carOnTrack == this.blockTarget);
							if (flag14)
							{
								carOnTrack.considerTally = Vehicle.masterConsiderTally;
								float num14 = carOnTrack.trackCounter.racePosition.x;
								bool flag15 = num5 > num14;
								if (flag15)
								{
									bool flag16 = num13 < 2f || num5 > num14 + TWK.OverlapIgnoreLimit;
									if (flag16)
									{
										maxSteerRight = Mathf.Max(maxSteerRight, num14 + TWK.AvoidanceWidth + 1f);
										bool flag17 = maxSteerRight > num3;
										if (flag17)
										{
											bool flag18 = num13 < 0f && num13 > -6f;
											if (flag18)
											{
												flag6 = true;
											}
											maxSteerRight = num3;
										}
										bool flag19 = this.indicator;
										if (flag19)
										{
											this.indicator.transform.localScale = Vector3.one * 2f;
										}
									}
								}
								else
								{
									bool flag20 = num13 < 2f || num5 < num14 - TWK.OverlapIgnoreLimit;
									if (flag20)
									{
										num3 = Mathf.Min(num3, num14 - (TWK.AvoidanceWidth + 1f));
										bool flag21 = maxSteerRight > num3;
										if (flag21)
										{
											bool flag22 = num13 < 0f && num13 > -6f;
											if (flag22)
											{
												flag6 = true;
											}
											num3 = maxSteerRight;
										}
										bool flag23 = this.indicator;
										if (flag23)
										{
											this.indicator.transform.localScale = Vector3.one * 2f;
										}
									}
								}
								// Close behind an overlapping rival, the motor is capped. For
								// example, closing at 5 with a gap of 2.5 gives 2 minus 2, so the
								// motor is capped at 0.
								bool flag24 = num13 < 0f && Mathf.Abs(num5 - num14) < TWK.AvoidanceWidth;
								if (flag24)
								{
									float magnitude = carOnTrack.rigid.velocity.magnitude;
									float num15 = speed - magnitude;
									this.motor = Mathf.Clamp(2f - num15 / -num13, -1f, this.motor);
								}
							}
						}
					}
				}
				bool flag25 = flag6;
				if (flag25)
				{
					this.motor = -1f;
				}
				bool flag26 = true;
				int num16 = 2;
				bool flag27 = num6 <= num16;
				if (flag27)
				{
					num16 = num6 - 1;
				}
				// Overtake pass over up to two cars whose wrapped gap shows them ahead. Cars
				// already considered and pitting cars are skipped, and only the first qualifying
				// car is handled.
				for (int j = trackPosition - 1; j >= trackPosition - num16; j--)
				{
					int index = j;
					Vehicle carOnTrack = PositionTracker.inst.GetCarOnTrack(index);
					bool flag28 = carOnTrack.considerTally == Vehicle.masterConsiderTally || carOnTrack.control.pitting;
					if (!flag28)
					{
						float y2 = carOnTrack.trackCounter.racePosition.y;
						float num17 = y2 - num10;
						while (num17 > num11)
						{
							num17 -= (float)Environment.inst.trackLength;
						}
						while (num17 < -num11)
						{
							num17 += (float)Environment.inst.trackLength;
						}
						bool flag29 = num17 < 0f;
						if (!flag29)
						{
							float magnitude3 = carOnTrack.rigid.velocity.magnitude;
							float num18 = speed - magnitude3;
							float num19 = num18;
							bool flag30 = num17 / Mathf.Max(1f, num18 / 20f) > TWK.OvertakeMaxSeparation;
							if (!flag30)
							{
								num18 += TWK.OvertakeSpeedOffset;
								bool flag31 = num18 <= 0.1;
								if (!flag31)
								{
									// Challenge strength is OvertakeChallengeScale divided by time
									// to reach the rival, clamped to 0 to 1. The rival's line is
									// predicted forward over that time using its first- and
									// second-order line changes.
									float num20 = Mathf.Max(1f, num17 - 8f) / num18;
									bool flag32 = num20 == 0f;
									if (!flag32)
									{
										float num21 = TWK.OvertakeChallengeScale / num20;
										num21 = Mathf.Clamp01(num21);
										bool flag33 = num21 == 0f;
										if (!flag33)
										{
											float num22 = carOnTrack.trackCounter.racePosition.z;
											float num23 = (num22 > 0f) ? (num22 * maxSteerLeft) : (-num22 * num2);
											float num24 = Mathf.Max(num17, 0f) / num18;
											float num25 = carOnTrack.trackCounter.raceLineDelta * num24;
											float num26 = carOnTrack.trackCounter.raceLineDeltaDelta * (num24 * num24) * 0.5f;
											num23 = Mathf.Clamp(num23 + num25 + num26, Mathf.Min(num23, num2), Mathf.Max(num23, maxSteerLeft));
											// The car passes on whichever side has room. When
											// neither side has room it is treated as a collision
											// course, and the motor is capped by closing speed
											// over gap.
											bool flag34 = Mathf.Abs(num5 - num23) < TWK.CollisionWidth;
											bool flag35 = num23 - maxSteerRight < TWK.AvoidanceWidth;
											if (flag35)
											{
												bool flag36 = num3 - num23 < TWK.AvoidanceWidth;
												if (flag36)
												{
													flag34 = true;
												}
												else
												{
													maxSteerRight = Mathf.Lerp(maxSteerRight, num23 + TWK.OvertakeWidth, num21);
													num5 = Mathf.Clamp(num5, maxSteerRight, num3);
												}
											}
											else
											{
												bool flag37 = num3 - num23 < TWK.AvoidanceWidth;
												if (flag37)
												{
													num3 = Mathf.Lerp(num3, num23 - TWK.OvertakeWidth, num21);
													num5 = Mathf.Clamp(num5, maxSteerRight, num3);
												}
												else
												{
													bool flag38 = num22 > trackorpitpos.z;
													if (flag38)
													{
														num5 = Mathf.Clamp(Mathf.Min(num5, Mathf.Lerp(num5, num23 - TWK.OvertakeWidth, num21)), maxSteerRight, num3);
													}
													else
													{
														num5 = Mathf.Clamp(Mathf.Max(num5, Mathf.Lerp(num5, num23 + TWK.OvertakeWidth, num21)), maxSteerRight, num3);
													}
												}
											}
											bool flag39 = flag34;
											if (flag39)
											{
												this.motor = Mathf.Clamp(3f - num19 / num17, -1f, this.motor);
											}
											flag26 = false;
											break;
										}
									}
								}
							}
						}
					}
				}
				int num28 = 3;
				bool flag40 = num6 <= num28;
				if (flag40)
				{
					num28 = num6 - 1;
				}
				// Block pass over up to three cars whose wrapped gap shows them behind. Aggressive
				// drivers, and drivers with a relationship below -2, also consider cars more than
				// a lap back.
				for (int k = trackPosition + 1; k <= trackPosition + num28; k++)
				{
					Vehicle carOnTrack = PositionTracker.inst.GetCarOnTrack(k);
					bool flag41 = carOnTrack.control.pitting || carOnTrack.considerTally == Vehicle.masterConsiderTally;
					if (!flag41)
					{
						float y3 = carOnTrack.trackCounter.racePosition.y;
						float num29 = num10 - y3;
						int teamIndexInRaceData2 = carOnTrack.raceRecord.teamIndexInRaceData;
						bool flag42 = this.team.driver.temper == RacingDriver.Temperament.Aggressive || this.team.driver.GetCurrentRaceRelationship(carOnTrack.control.team.driver) < -2f;
						if (flag42)
						{
							bool flag43 = num29 < (float)(-Environment.inst.trackLength);
							if (flag43)
							{
								num29 += (float)Environment.inst.trackLength;
							}
						}
						bool flag44 = num29 > TWK.BlockingMaxSeparation;
						if (!flag44)
						{
							float num30 = carOnTrack.rigid.velocity.magnitude - speed;
							// Faster cars with a racing context need extra gap before blocking:
							// lateral offset times closing speed times 0.07.
							float num31 = Mathf.Abs(num5 - carOnTrack.trackCounter.racePosition.x) * Mathf.Max(num30, 0f) * 0.07f;
							bool flag45 = carOnTrack.racingContext == null;
							if (flag45)
							{
								num31 = 0f;
							}
							bool flag46 = num29 < TWK.BlockingMinSeparation + num31;
							if (!flag46)
							{
								bool flag47 = num30 > TWK.BlockingRelSpeedThreshold && carOnTrack != this.blockTarget;
								if (!flag47)
								{
									num30 += TWK.BlockingSpeedOffset;
									float num32 = 1f;
									// Beyond 6 units, cars other than the block target need real
									// closing speed. Threat is the larger of scale times closing
									// over gap and 16 minus gap times 0.1, so a car 10 back is at
									// least 0.6.
									bool flag48 = num29 > 6f && carOnTrack != this.blockTarget;
									if (flag48)
									{
										bool flag49 = num30 <= 1f;
										if (flag49)
										{
											continue;
										}
										float num33 = num30 / num29;
										num32 = Mathf.Max(TWK.BlockingThreatScale * num33, (16f - num29) * 0.1f);
										num32 = Mathf.Clamp01(num32);
									}
									carOnTrack.considerTally = Vehicle.masterConsiderTally;
									float num34 = carOnTrack.trackCounter.racePosition.z;
									float num35 = (num34 > 0f) ? Mathf.Min(num34 * maxSteerLeft, carOnTrack.trackCounter.racePosition.x) : Mathf.Max(-num34 * num2, carOnTrack.trackCounter.racePosition.x);
									float num36 = Mathf.Max(num29, 0f) / num30;
									float num37 = carOnTrack.trackCounter.raceLineDelta * num36;
									float num38 = carOnTrack.trackCounter.raceLineDeltaDelta * (num36 * num36) * 0.5f;
									bool flag50 = !this.firstOrderBlocking;
									if (flag50)
									{
										num37 = 0f;
									}
									bool flag51 = !this.secondOrderBlocking;
									if (flag51)
									{
										num38 = 0f;
									}
									num35 = Mathf.Clamp(num35 + num37 + num38, num2, maxSteerLeft);
									carOnTrack.intendedLateralPosition = num35;
									bool flag52 = carOnTrack == this.blockTarget;
									if (flag52)
									{
										this.predictedBlockTargetLine = num35;
									}
									// Reaction rate by temperament runs from timid 0.01 to
									// aggressive 0.3. Each point of negative relationship adds
									// 0.05; a placid driver at -4 reacts at 0.25. The block target
									// is tracked instantly.
									float num39 = 0.2f;
									temper = this.team.driver.temper;
									switch (temper)
									{
									case RacingDriver.Temperament.Timid:
										num39 = 0.01f;
										break;
									case RacingDriver.Temperament.Placid:
										num39 = 0.05f;
										break;
									case RacingDriver.Temperament.Vengeful:
										num39 = 0.2f;
										break;
									case RacingDriver.Temperament.Ambitious:
										num39 = 0.2f;
										break;
									case RacingDriver.Temperament.Aggressive:
										num39 = 0.3f;
										break;
									}
									float b2 = this.team.driver.GetCurrentRaceRelationship(carOnTrack.control.team.driver);
									num39 = Mathf.Clamp01(num39 - Mathf.Min(b2, 0f) * 0.05f);
									bool flag53 = carOnTrack == this.blockTarget;
									if (flag53)
									{
										num39 = 1f;
									}
									this.delayedRivalLateralPosition[teamIndexInRaceData2] = Mathf.Lerp(this.delayedRivalLateralPosition[teamIndexInRaceData2], num35, num39);
									float num40 = this.delayedRivalLateralPosition[teamIndexInRaceData2] * num32;
									flag26 = false;
									// The window shifts toward the rival's smoothed line by the
									// threat. Look-ahead shortens by up to a fifth at full threat
									// and assertiveness.
									maxSteerRight = Mathf.Clamp(Mathf.Lerp(maxSteerRight, num40 - TWK.BlockWidth, num32), maxSteerRight, num3);
									num3 = Mathf.Clamp(Mathf.Lerp(num3, num40 + TWK.BlockWidth, num32), maxSteerRight, num3);
									num *= 1f - num32 * num12 * 0.2f;
									float num41 = Time.time + TWK.BaseBlockingDuration;
									bool flag54 = b2 < 0f;
									if (flag54)
									{
										num41 -= b2 * 3f;
									}
									bool flag55 = this.team.driver.temper == RacingDriver.Temperament.Aggressive;
									if (flag55)
									{
										num41 += 5f;
									}
									break;
								}
							}
						}
					}
				}
				// With no overtake or block chosen, the car halves its lateral offset, drifting
				// toward the line.
				bool flag56 = flag26;
				if (flag56)
				{
					num5 *= 0.5f;
				}
				num5 = Mathf.Clamp(num5, maxSteerRight, num3);
				// The route point is recomputed because the blocking pass may have shortened the
				// look-ahead.
				positionOnRoute = circuit.GetPositionOnRoute(trackorpitpos.y, num, out num2, out maxSteerLeft, out unityRight, out num4);
				result = positionOnRoute + unityRight * num5;
			}
		}
		return result;
	}

	/// <summary>
	/// A block target gives a boost of 1. Otherwise the boost is the strongest grudge among up to
	/// two cars ahead and two behind in race order, capped at 1 and scaled by the driver's own
	/// aggressionBoost.
	/// </summary>
	private float CalculateAggressionBoost()
	{
		bool flag = this.blockTarget;
		float result;
		if (flag)
		{
			result = 1f;
		}
		else
		{
			float num = 0f;
			int num2 = this.vehicle.racePosition - 1;
			int num3 = Mathf.Max(num2 - 2, 0);
			int num4 = Mathf.Min(num2 + 3, PositionTracker.inst.carsInRaceOrder.Length);
			float y = this.vehicle.trackCounter.racePosition.y;
			for (int i = num3; i < num4; i++)
			{
				bool flag2 = i == num2;
				if (!flag2)
				{
					Vehicle vehicle = PositionTracker.inst.carsInRaceOrder[i];
					bool flag3 = vehicle == null;
					if (!flag3)
					{
						float y2 = vehicle.trackCounter.racePosition.y;
						float num5 = Mathf.Abs(y - y2);
						bool flag4 = num5 > TWK.RivalryBoostMaxRange;
						if (!flag4)
						{
							float currentRaceRelationship = this.team.driver.GetCurrentRaceRelationship(vehicle.control.team.driver);
							bool flag5 = currentRaceRelationship < 0f;
							if (flag5)
							{
								// Closeness reaches 1 at MaxRivalryBoostRange and 0 at
								// RivalryBoostMaxRange. A relationship of -2 at full closeness
								// gives 0.5.
								float num6 = Mathf.Clamp01((TWK.RivalryBoostMaxRange - num5) / (TWK.RivalryBoostMaxRange - TWK.MaxRivalryBoostRange)) * currentRaceRelationship / -4f;
								num = Mathf.Max(num, num6);
							}
						}
					}
				}
			}
			result = Mathf.Min(1f, num) * this.team.driver.aggressionBoost;
		}
		return result;
	}

	/// <summary>
	/// Declaration order matters, because the pitStage &gt; None tests treat every later value as
	/// pitting. A stop runs PickGarage through ReturnToTrack, then returns to None.
	/// </summary>
	public enum PitStage
	{
		None,
		PickGarage,
		Approach,
		DriveIn,
		Park,
		Wait,
		Leave,
		ReturnToTrack
	}

	/// <summary>
	/// Written per rival in BlockingAndAvoidance. Only Beside is read back to trigger avoidance.
	/// </summary>
	private enum RivalRelativeState
	{
		None,
		Behind,
		Beside,
		Ahead
	}
}
