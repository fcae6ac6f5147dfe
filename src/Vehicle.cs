/*
 * Runs a race car's physics each fixed step. It rebuilds the rigidbody mass from engine, fuel and
 * chassis, steps every part in a fixed order, scores racing line and off-track time, and turns
 * collisions into wear, wheel-to-wheel kicks, sparks, debris and sound. ReadyForTrack must be
 * called first: it sets each part's vehicle back-reference, and FixedUpdate returns early until it
 * has run. OnCollisionStay gathers scrape contacts in local space, and the next FixedUpdate's
 * UpdateScrapeSparks consumes and clears them. Sparks are placed at points that UpdateSparkPoints
 * snaps onto mesh vertices. Store and Retrieve carry two values per car through a float buffer.
 */
using UnityEngine;
using Perks;

public class Vehicle : MonoBehaviour, ISnapshot
{
    /// <summary>
    /// Pool of scrape spark emitters; each step at most this many scrape contacts get a spark.
    /// </summary>
    public ParticleSystem[] scrapeSparks = new ParticleSystem[0];
    public bool handBrake = true;
    public static ulong masterConsiderTally = 1uL;

    public ulong considerTally;

    public static bool showOnlyTweaks;

    /// <summary>
    /// Wheel index order used by OnCollisionEnter's corner lookup, with positive local x matched to
    /// the right-hand wheels and positive z to the front: 0 rear right, 1 front right, 2 rear left,
    /// 3 front left.
    /// </summary>
    private const int W_REAR_RIGHT = 0;

    private const int W_FRONT_RIGHT = 1;

    private const int W_REAR_LEFT = 2;

    private const int W_FRONT_LEFT = 3;

    public RacingContext racingContext;

    public RaceOutcome.RaceRecord raceRecord;

    /// <summary>
    /// FixedUpdate applies the same 0.05 factor as a literal when it sets the rigidbody mass.
    /// </summary>
    public const float PhysicsBodyMassScale = 0.05f;

    public const float TyreStiffnessModifier = 0.6f;

    public const float DragScale = 0.5f;

    public const float ForceScale = 0.55f;

    public const float EnginePowerScale = 0.6f;

    public const float BrakeTorqueScale = 0.5f;

    public const float LateralTyreWearScale = 1f;

    public const float ForwardTyreWearScale = 2.3f;

    public const float FuelConsumptionScale = 1.1f;

    public Collider carCollider;

    public Engine engine;

    public Gearbox gearbox;

    public Brakes brakes;

    public Tyre[] wheels;

    public Chassis chassis;

    public FuelTank fuelTank;

    public Slipstream slipstream;

    public Steering steering;

    public CarControl control;

    public TrackDistanceCounter trackCounter;

    public Wing frontWing;

    public Wing rearWing;

    public TractionControl traction;

    public DriverInfo driverInfo;

    public PerformanceModulator modulator;

    public CarNoises noises;

    public bool limitSpeed;

    public float limitSpeedTarget;
    public float intendedLateralPosition;

    public WearMonitor wearMonitor;

    [HideInInspector]
    public Rigidbody rigid;

    [HideInInspector]
    public BoxCollider bounds;

    /// <summary>
    /// Candidate spark positions in this vehicle's local space. UpdateSparkPoints moves each one
    /// onto its nearest mesh vertex, and usedSparkPoints runs parallel to this array.
    /// </summary>
    public Vector3[] sparkPoints = new Vector3[0];

    /// <summary>
    /// Local-space inner box. A contact beyond it on both x and z counts as a hit on a corner
    /// wheel; a contact beyond it on z only counts as a front or rear hit for wear.
    /// </summary>
    [HideInInspector]
    public Vector3 innerBoundsMax;

    [HideInInspector]
    public Vector3 innerBoundsMin;

    /// <summary>
    /// Set inside FixedUpdate's wheel loop, where each pass overwrites it, so it ends as the base
    /// mass plus the last wheel's mass.
    /// </summary>
    public float totalMass;

    public int racePosition;

    public int trackPosition;

    /// <summary>
    /// Counts the wheels whose ForceFixedUpdate returned true during the current step.
    /// </summary>
    public int wheelsOnTrack;

    public float debug;

    private bool readyForTrack;

    /// <summary>
    /// Filled by OnCollisionStay and emptied at the end of each UpdateScrapeSparks call, so it only
    /// holds contacts reported since the last physics step.
    /// </summary>
    private System.Collections.Generic.List<Vector3> scrapePoints = new System.Collections.Generic.List<Vector3>();

    public bool[] usedSparkPoints;

    /// <summary>
    /// Counts consecutive steps in which every wheel touched something other than Track, Curb or
    /// Puddle; it is used to slow cars that stay off track.
    /// </summary>
    private int allOffTrackCounter;

    private void Awake()
    {
        // Sized once here so UpdateScrapeSparks can index it in step with sparkPoints.
        usedSparkPoints = new bool[sparkPoints.Length];
    }

    /// <summary>
    /// Returns the car to an undamaged state: it clears the monitor, the context's wear totals, the
    /// broken and worn flags and damage of four parts, and the brake torque and toe of four wheels.
    /// </summary>
    public void ValetCar()
    {
        if ((bool)this.wearMonitor)
        {
            this.wearMonitor.ValetCar();
        }

        if ((bool)this.racingContext)
        {
            this.racingContext.engineWear = this.racingContext.suspensionWear = this.racingContext.brakesWear = this.racingContext.gearboxWear = 0f;
        }

        this.engine.broken = (this.engine.worn = false);
        this.engine.damage = 0f;
        this.chassis.broken = (this.chassis.worn = false);
        this.chassis.damage = 0f;
        this.brakes.broken = (this.brakes.worn = false);
        this.brakes.damage = 0f;
        this.gearbox.broken = (this.gearbox.worn = false);
        this.gearbox.damage = 0f;
        // Fixed count of four, matching the wheel index constants; wheels needs at least four
        // entries.
        for (int i = 0; i < 4; i++)
        {
            this.wheels[i].wheel.brakeTorque = 0f;
            this.wheels[i].toe = 0f;
        }
    }

    /// <summary>
    /// Snaps each spark point to the closest vertex found across the front wing, rear wing and
    /// first child mesh, so sparks start on the visible body surface.
    /// </summary>
    public void UpdateSparkPoints()
    {
        if (this.sparkPoints.Length == 0)
        {
            return;
        }

        // Empty defaults let a missing wing mesh give an empty vertex list that the matching below
        // simply skips.
        Vector3[] array = new Vector3[0];
        Vector3[] array2 = new Vector3[0];
        try
        {
            array = this.frontWing.detatchableMesh.GetComponent<MeshFilter>().sharedMesh.vertices;
        }
        catch (System.Exception)
        {
            Debug.Log("No front wing mesh");
        }

        try
        {
            array2 = this.rearWing.detatchableMesh.GetComponent<MeshFilter>().sharedMesh.vertices;
        }
        catch (System.Exception)
        {
            Debug.Log("No rear wing mesh");
        }

        MeshFilter componentInChildren = GetComponentInChildren<MeshFilter>(true);
        Vector3[] vertices = componentInChildren.sharedMesh.vertices;
        // Each mesh reports vertices in its own space. Converting them all into this vehicle's
        // space makes their distances comparable with sparkPoints. Mesh.vertices returns a copy,
        // so this in-place conversion leaves the meshes unchanged.
        this.MakeVertsLocal(array, this.frontWing.detatchableMesh.transform);
        this.MakeVertsLocal(array2, this.rearWing.detatchableMesh.transform);
        this.MakeVertsLocal(vertices, componentInChildren.transform);
        for (int i = 0; i < this.sparkPoints.Length; i++)
        {
            Vector3 orig = this.sparkPoints[i];
            // Squared-distance limit, shared by all three searches so the winner is the nearest
            // over every mesh; any vertex within 1000 units beats it.
            float closestDist = 1000000f;
            this.FindBestVertexMatch(array, orig, ref closestDist, ref this.sparkPoints[i]);
            this.FindBestVertexMatch(array2, orig, ref closestDist, ref this.sparkPoints[i]);
            this.FindBestVertexMatch(vertices, orig, ref closestDist, ref this.sparkPoints[i]);
        }
    }

    /// <summary>
    /// Linear scan on squared distance, which avoids a square root. A vertex replaces the result
    /// only when it is strictly closer, so ties keep the earlier vertex, and result is left
    /// unchanged when nothing beats closestDist.
    /// </summary>
    private void FindBestVertexMatch(Vector3[] verts, Vector3 orig, ref float closestDist, ref Vector3 result)
    {
        for (int i = 0; i < verts.Length; i++)
        {
            float sqrMagnitude = (verts[i] - orig).sqrMagnitude;
            if (sqrMagnitude < closestDist)
            {
                result = verts[i];
                closestDist = sqrMagnitude;
            }
        }
    }

    /// <summary>
    /// Maps each vertex from the given transform's local space to world space, then into this
    /// vehicle's local space, overwriting the array in place.
    /// </summary>
    private void MakeVertsLocal(Vector3[] verts, Transform original)
    {
        for (int i = 0; i < verts.Length; i++)
        {
            verts[i] = base.transform.InverseTransformPoint(original.TransformPoint(verts[i]));
        }
    }

    private void Start() { }

    /// <summary>
    /// Enables FixedUpdate. Back-references are assigned before engine, brakes and control run
    /// their own ReadyForTrack, the start position is set to 9, the centre of mass is moved 0.2
    /// units along negative z, and both gear values are reset to 0.
    /// </summary>
    public void ReadyForTrack()
    {
        this.readyForTrack = true;
        this.control.team.traits.AdaptToVehicle(this);
        this.racePosition = 9;
        this.engine.vehicle = this;
        this.brakes.vehicle = this;
        this.chassis.vehicle = this;
        this.gearbox.vehicle = this;
        this.steering.vehicle = this;
        this.trackCounter.vehicle = this;
        this.traction.vehicle = this;
        this.fuelTank.vehicle = this;
        this.bounds = GetComponentInChildren<BoxCollider>();
        this.rigid.centerOfMass = new Vector3(0f, 0f, -0.2f);
        this.noises = GetComponentInChildren<CarNoises>();
        this.engine.ReadyForTrack();
        this.brakes.ReadyForTrack();
        this.control.ReadyForTrack();
        this.gearbox.inGear = (this.gearbox.targetGear = 0);
    }

    private void FixedUpdate()
    {
        if (!this.readyForTrack)
        {
            return;
        }

        // The handbrake is only cleared here; nothing in this method sets it again.
        if (CarControl.AllowDriving())
        {
            this.handBrake = false;
        }

        this.control.team.traits.AdaptToVehicle(this);
        // Mass counts fuel contents at 12 per unit and reserve at 5. For example, engine 100,
        // contents 10, chassis 500 and reserve 2 give 730, so the rigidbody mass becomes 36.5.
        float num = this.engine.mass + this.fuelTank.contents * 12f + this.chassis.mass + this.fuelTank.reserve * 5f;
        // Despite the name, this holds plain speed (magnitude, not squared), and it is passed to
        // every tyre.
        float sqrMagnitude = this.rigid.velocity.magnitude;
        this.rigid.mass = num * 0.05f;
        bool selfDrive = this.control.selfDrive;
        this.wheelsOnTrack = 0;
        for (int i = 0; i < this.wheels.Length; i++)
        {
            this.totalMass = num + this.wheels[i].wheel.mass;
            // A wheel is counted as on track when its own step returns true.
            if (this.wheels[i].ForceFixedUpdate(sqrMagnitude, selfDrive, this.control.pitting))
            {
                this.wheelsOnTrack++;
            }
        }

        this.trackCounter.ForceFixedUpdate();
        this.control.ForceFixedUpdate();
        this.engine.ForceFixedUpdate();
        // Apply runs before brakes.ForceFixedUpdate so the full handbrake request is in place when
        // the brakes step.
        if (this.handBrake)
        {
            this.brakes.Apply(1f, 0f, 0f);
        }

        this.brakes.ForceFixedUpdate();
        this.gearbox.ForceFixedUpdate();
        this.chassis.ForceFixedUpdate();
        this.fuelTank.ForceFixedUpdate();
        this.steering.ForceFixedUpdate();
        this.slipstream.ForceFixedUpdate();
        // Scores closeness to the racing line from lateral position x: |x| of 0 adds 1 per step, 1
        // adds 0.5, and 2 or more adds 0.
        float d = Mathf.Clamp01(1f - 0.5f * Mathf.Abs(this.trackCounter.racePosition.x));
        this.raceRecord.ScoreRacingLine += d;
        if ((bool)this.racingContext)
        {
            // flag stays true unless some wheel touches Track, Curb or Puddle; flag2 stays true
            // only if every wheel's contactTag is empty.
            bool flag = true;
            bool flag2 = true;
            Tyre[] array = this.wheels;
            foreach (Tyre tyre in array)
            {
                if (tyre.contactTag != "")
                {
                    flag2 = false;
                }

                if (tyre.contactTag == "Track" || tyre.contactTag == "Curb" || tyre.contactTag == "Puddle")
                {
                    flag = false;
                    break;
                }
            }

            // Off-track time is scored only when some wheel touches something other than those
            // surfaces. After more than 10 such steps at squared speed above 2000 (about 44.7),
            // velocity is scaled by Lerp(0.95, 1, perk*1.5): a perk of 0 cuts 5% per step, 0.2
            // gives 0.965, and 0.67 or more cuts nothing.
            if (flag && !flag2)
            {
                this.raceRecord.ScoreOffTrack += 1f;
                if (++this.allOffTrackCounter > 10 && this.rigid.velocity.sqrMagnitude > 2000f)
                {
                    this.rigid.velocity *= Mathf.Lerp(0.95f, 1f, PerkRegistry.offTrackHandling * 1.5f);
                }
            }

            // Reset only when a wheel is on a recognised surface, so steps where every tag is
            // empty neither add to nor reset the counter.
            if (!flag)
            {
                this.allOffTrackCounter = 0;
            }
        }

        this.UpdateScrapeSparks();
    }

    /// <summary>
    /// Matches each scrape contact to its nearest unused spark point and moves the next pooled
    /// emitter there, so each spark point is used at most once per step. Below speed 1 no contacts
    /// are processed.
    /// </summary>
    private void UpdateScrapeSparks()
    {
        int num = this.scrapePoints.Count;
        for (int i = 0; i < this.usedSparkPoints.Length; i++)
        {
            this.usedSparkPoints[i] = false;
        }

        int num2 = 0;
        if (this.control.speed < 1f)
        {
            num = 0;
        }

        for (int j = 0; j < num; j++)
        {
            if (num2 >= this.scrapeSparks.Length)
            {
                break;
            }

            // Squared match radius of 2, with the vertical gap doubled first; for example, a point
            // offset 0.5 straight up scores 1 and matches.
            float num3 = 2f;
            Vector3 local = this.scrapePoints[j];
            Vector3 zero = local;
            int num4 = -1;
            for (int k = 0; k < this.sparkPoints.Length; k++)
            {
                if (!this.usedSparkPoints[k])
                {
                    Vector3 vector2 = this.sparkPoints[k] - local;
                    vector2.y *= 2f;
                    float sqrMagnitude = vector2.sqrMagnitude;
                    if (sqrMagnitude < num3)
                    {
                        num3 = sqrMagnitude;
                        zero = this.sparkPoints[k];
                        num4 = k;
                    }
                }
            }

            if (num4 == -1)
            {
                // Contacts with no free spark point in range are skipped without using an emitter.
                continue;
            }

            this.usedSparkPoints[num4] = true;
            this.scrapeSparks[num2].transform.localPosition = zero;
            // Only stopped emitters are restarted; emitters already playing are just moved.
            if (this.scrapeSparks[num2].isStopped)
            {
                this.scrapeSparks[num2].Stop();
                this.scrapeSparks[num2].Play();
            }

            // Chance of a debris shard is speed/10000 per matched contact, so speed 100 gives 1%.
            if (UnityEngine.Random.Range(0, 10000) < this.control.speed)
            {
                DebrisSpawner.spawnNormal = Vector3.up;
                DebrisSpawner.spawnPoint = base.transform.TransformPoint(this.scrapePoints[j]);
                DebrisSpawner.velocity = this.rigid.velocity;
                DebrisSpawner.carIndex1 = this.control.team.driverId % 10;
                DebrisSpawner.carIndex2 = this.control.team.driverId % 10;
                DebrisSpawner.EmitShard();
            }

            num2++;
        }

        // Emitters from index num onward, where num is the contact count or 0 when slow, are
        // stopped.
        for (int l = num; l < this.scrapeSparks.Length; l++)
        {
            this.scrapeSparks[l].Stop();
        }

        // Cleared so the next step only sees contacts reported after this one.
        this.scrapePoints.Clear();
    }

    /// <summary>
    /// Ignored after the finish, while pitting, and for debris hits. The impact size is the closing
    /// speed along the first contact normal. It feeds scores, relationships and cheering, finds the
    /// struck corner wheel on each car, may kick wheels apart, then adds wear by region, sound and
    /// sparks.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (this.raceRecord.finishedRace || this.control.pitting)
        {
            return;
        }

        // Unity's object-to-bool conversion is true only for a live, assigned reference.
        bool inRacingContext = this.racingContext;
        bool applyWear = CONT.WorldEvent.enableDamage && inRacingContext;
        if (collision.collider.gameObject.layer == DebrisSpawner.debrisLayer)
        {
            return;
        }

        Vector3 normal = collision.contacts[0].normal;
        // Closing speed along the normal; for example, relative velocity (3,0,4) against normal
        // (0,0,1) gives 4.
        float num = Mathf.Abs(Vector3.Dot(collision.relativeVelocity, normal));
        this.raceRecord.ScoreImpact += num;
        // Holds the latest impact; the running maximum is kept only in CONT.Goals below.
        this.raceRecord.WorstImpact = num;
        Vehicle componentInParent = collision.collider.GetComponentInParent<Vehicle>();
        // Relationship changes need another vehicle and exactly one active racing context;
        // cheering is 0.2 per unit of impact there and 0.1 otherwise.
        if (inRacingContext && componentInParent != null && RacingContextManager.inst.activeRacingContexts.Count == 1)
        {
            Debug.Log("Modifying relationship: " + componentInParent.control.team.driver.fullNameHidden + " " + (-Mathf.Abs(num)));
            componentInParent.control.team.driver.ApplyImpactToRelationship(num);
            CONT.Goals.WorstImpact = Mathf.Max(CONT.Goals.WorstImpact, num);
            TWK.CheeringFactor = num * 0.2f;
        }
        else
        {
            TWK.CheeringFactor = num * 0.1f;
        }

        // Relative velocity minus a normal component of size num; it is passed to the impact
        // handlers as the sliding direction.
        Vector3 vector = collision.relativeVelocity - normal * num;
        Vector3 vector2 = base.transform.worldToLocalMatrix.MultiplyPoint(collision.contacts[0].point);
        Tyre tyre = null;
        bool flag2 = false;
        if (componentInParent != null)
        {
            // Only the car with the lower team index kicks wheels, so a collision between two cars
            // is handled once for that part.
            flag2 = this.raceRecord.teamIndexInRaceData < componentInParent.raceRecord.teamIndexInRaceData;
            Vector3 vector3 = componentInParent.transform.worldToLocalMatrix.MultiplyPoint(collision.contacts[0].point);
            // Corner lookup on the other car: the point must lie beyond the inner box on both x
            // and z, otherwise tyre stays null.
            if (vector3.x > componentInParent.innerBoundsMax.x)
            {
                if (vector3.z > componentInParent.innerBoundsMax.z)
                {
                    tyre = componentInParent.wheels[1];
                }
                else if (vector3.z < componentInParent.innerBoundsMin.z)
                {
                    tyre = componentInParent.wheels[0];
                }
            }
            else if (vector3.x < componentInParent.innerBoundsMin.x)
            {
                if (vector3.z > componentInParent.innerBoundsMax.z)
                {
                    tyre = componentInParent.wheels[3];
                }
                else if (vector3.z < componentInParent.innerBoundsMin.z)
                {
                    tyre = componentInParent.wheels[2];
                }
            }
        }

        Tyre tyre2 = null;
        if (vector2.x > this.innerBoundsMax.x)
        {
            if (vector2.z > this.innerBoundsMax.z)
            {
                tyre2 = this.wheels[1];
            }
            else if (vector2.z < this.innerBoundsMin.z)
            {
                tyre2 = this.wheels[0];
            }
        }
        else if (vector2.x < this.innerBoundsMin.x)
        {
            if (vector2.z > this.innerBoundsMax.z)
            {
                tyre2 = this.wheels[3];
            }
            else if (vector2.z < this.innerBoundsMin.z)
            {
                tyre2 = this.wheels[2];
            }
        }

        if (tyre2 != null)
        {
            if (applyWear)
            {
                tyre2.HandleImpact(num * PerkRegistry.collisionDamageMod, vector, collision.gameObject.tag);
            }

            // Wheel kicks need the other car's wheel to be hit too, and either the multiplayer
            // physics setting equal to 1 or a race type other than Multiplayer.
            if (flag2 && (bool)tyre && (TWK.MPPhysics == 1 || CONT.WorldEvent.raceType != "Multiplayer"))
            {
                // num2 is a random strength from 0.1 to 1; it scales suspension wear (times 3 and
                // the perk) and the sideways scatter.
                float num2 = UnityEngine.Random.Range(0.1f, 1f);
                float contAomt = num2 * 3f * PerkRegistry.collisionDamageMod;
                float num3 = num2 * Environment.inst.secondaryPingScale;
                bool flag3 = true;
                // When both cars have racing contexts, Range(0,3) returns 1 or 2 two times in
                // three, which skips the kick; arcade physics skips it whenever either car has a
                // context.
                if (inRacingContext && (bool)componentInParent.racingContext && UnityEngine.Random.Range(0, 3) != 0)
                {
                    flag3 = false;
                }

                if (PerkRegistry.arcadePhysics && (inRacingContext || (bool)componentInParent.racingContext))
                {
                    flag3 = false;
                }

                if (flag3)
                {
                    // A positive dot means the other wheel is ahead along this car's forward axis.
                    // This car's wheel is then launched upward and takes suspension wear, while
                    // the other wheel gets a random horizontal kick; the else branch swaps the
                    // roles. The upward change is the RPM sum times num2; for example, 1000 RPM
                    // with num2 of 0.4 and the 0.15 factor gives 60.
                    if (Vector3.Dot(tyre.transform.position - tyre2.transform.position, base.transform.forward) > 0f)
                    {
                        if (applyWear)
                        {
                            this.racingContext.suspensionWear += contAomt;
                            this.chassis.damageReport += contAomt;
                        }

                        if (inRacingContext)
                        {
                            num2 *= CONT.Tier.tyrePingForce;
                        }
                        else
                        {
                            num2 *= 0.15f;
                        }

                        tyre2.wheel.attachedRigidbody.AddForceAtPosition(Vector3.up * (tyre2.RPM + tyre.RPM) * num2, tyre2.transform.position, ForceMode.VelocityChange);
                        float num4 = (tyre2.RPM + tyre.RPM) * num3;
                        tyre.wheel.attachedRigidbody.AddForceAtPosition(new Vector3(UnityEngine.Random.Range(0f - num4, num4), 0f, UnityEngine.Random.Range(0f - num4, num4)), tyre.transform.position, ForceMode.VelocityChange);
                    }
                    else
                    {
                        if ((bool)componentInParent.racingContext)
                        {
                            num2 *= CONT.Tier.tyrePingForce;
                            if (CONT.WorldEvent.enableDamage)
                            {
                                componentInParent.racingContext.suspensionWear += contAomt;
                                componentInParent.chassis.damageReport += contAomt;
                            }
                        }
                        else
                        {
                            num2 *= 0.15f;
                        }

                        tyre.wheel.attachedRigidbody.AddForceAtPosition(Vector3.up * (tyre2.RPM + tyre.RPM) * num2, tyre.transform.position, ForceMode.VelocityChange);
                        float num4 = (tyre2.RPM + tyre.RPM) * num3;
                        tyre2.wheel.attachedRigidbody.AddForceAtPosition(new Vector3(UnityEngine.Random.Range(0f - num4, num4), 0f, UnityEngine.Random.Range(0f - num4, num4)), tyre2.transform.position, ForceMode.VelocityChange);
                    }
                }
            }
        }

        // Every hit adds random chassis and suspension wear up to half the impact. Front hits add
        // brake wear and damage both wings, the rear at half strength. Rear hits add gearbox wear
        // up to half the impact, engine wear up to a quarter, and rear wing damage.
        if (applyWear)
        {
            float num5 = UnityEngine.Random.Range(0f, num * 0.5f) * PerkRegistry.collisionDamageMod;
            this.chassis.damageReport += num5;
            this.racingContext.suspensionWear += num5;
            if (vector2.z > this.innerBoundsMax.z)
            {
                float num6 = UnityEngine.Random.Range(0f, num * 0.5f) * PerkRegistry.collisionDamageMod;
                this.racingContext.brakesWear += num6;
                this.brakes.damageReport += num6;
                this.frontWing.HandleImpact(num, vector, collision.gameObject.tag, collision.impulse, collision.contacts[0].point);
                this.rearWing.HandleImpact(num * 0.5f, vector, collision.gameObject.tag, collision.impulse, collision.contacts[0].point);
            }
            else if (vector2.z < this.innerBoundsMin.z)
            {
                float num7 = UnityEngine.Random.Range(0f, num * 0.5f) * PerkRegistry.collisionDamageMod;
                float num8 = UnityEngine.Random.Range(0f, num * 0.25f) * PerkRegistry.collisionDamageMod;
                this.engine.damageReport += num8;
                this.gearbox.damageReport += num7;
                this.racingContext.gearboxWear += num7;
                this.racingContext.engineWear += num8;
                this.rearWing.HandleImpact(num, vector, collision.gameObject.tag, collision.impulse, collision.contacts[0].point);
            }
        }

        // Volume is impact/10 clamped to 1, so an impact of 4 plays at 0.4 and 10 or more at full
        // volume.
        NoiseHandle.OneShot("Impact").Place(collision.contacts[0].point).Volume(Mathf.Clamp01(num / 10f))
            .Play();
        if ((bool)this.noises)
        {
            this.noises.StartScrape();
        }

        // Impacts above 5 burst sparks and set debris spawn parameters; carIndex2 falls back to
        // this car's index when the other object is not a vehicle.
        if (num > 5f)
        {
            ParticlePool.inst.Trigger("SparkBurst", collision.contacts[0].point, UnityEngine.Quaternion.Euler(-90f, 0f, 0f), this.rigid.GetPointVelocity(collision.contacts[0].point));
            DebrisSpawner.spawnNormal = collision.contacts[0].normal;
            DebrisSpawner.spawnPoint = collision.contacts[0].point;
            DebrisSpawner.impact = num;
            DebrisSpawner.velocity = this.rigid.velocity;
            DebrisSpawner.carIndex1 = this.control.team.driverId % 10;
            DebrisSpawner.carIndex2 = ((componentInParent != null) ? (componentInParent.control.team.driverId % 10) : DebrisSpawner.carIndex1);
        }
    }

    /// <summary>
    /// Scrape noise is the sliding speed times Clamp01(0.5 + num/5): half volume at no normal speed
    /// and full at 2.5 or more. Contacts with Track or OffTrack colliders are stored for the next
    /// spark update.
    /// </summary>
    private void OnCollisionStay(Collision collision)
    {
        Vector3 normal = collision.contacts[0].normal;
        float num = Mathf.Abs(Vector3.Dot(collision.relativeVelocity, normal));
        Vector3 vector = collision.relativeVelocity - normal * num;
        if ((bool)this.noises)
        {
            this.noises.ContinueScrape(vector.magnitude * Mathf.Clamp01(0.5f + num / 5f));
        }

        if (collision.collider.CompareTag("Track") || collision.collider.CompareTag("OffTrack"))
        {
            for (int i = 0; i < collision.contacts.Length; i++)
            {
                this.scrapePoints.Add(base.transform.InverseTransformPoint(collision.contacts[i].point));
            }
        }
    }

    /// <summary>
    /// Copies wheel collider settings and tyre parameters from a template, names the tyre type
    /// after the template's parent, and rolls starting wear (-5 to 5) and a blow-out point (103 to
    /// 115).
    /// </summary>
    public void ReplaceWheel(int i, Transform from, Material[] materials, float wearMod = 1f)
    {
        Tyre tyre = wheels[i];
        tyre.tyreTypeName = from.parent.name;
        WheelCollider component = from.GetComponent<WheelCollider>();
        tyre.wheel.mass = component.mass;
        tyre.wheel.radius = component.radius;
        tyre.wheel.wheelDampingRate = component.wheelDampingRate;
        tyre.wheel.suspensionDistance = component.suspensionDistance;
        tyre.wheel.forceAppPointDistance = component.forceAppPointDistance;
        tyre.wheel.center = component.center;
        tyre.wheel.suspensionSpring = component.suspensionSpring;
        tyre.wheel.forwardFriction = component.forwardFriction;
        tyre.wheel.sidewaysFriction = component.sidewaysFriction;
        // WheelFrictionCurve is a struct, so the live curves and caches are separate copies;
        // forward asymptote is then forced to 1 on both.
        tyre.sidewaysFriction = tyre.wheel.sidewaysFriction;
        tyre.forwardFriction = tyre.wheel.forwardFriction;
        tyre.sidewaysFrictionCache = tyre.wheel.sidewaysFriction;
        tyre.forwardFrictionCache = tyre.wheel.forwardFriction;
        tyre.forwardFriction.asymptoteValue = tyre.forwardFrictionCache.asymptoteValue = 1f;
        Tyre component2 = from.GetComponent<Tyre>();
        tyre.wear = UnityEngine.Random.Range(-5f, 5f);
        tyre.blowOut = UnityEngine.Random.Range(103f, 115f);
        tyre.wearFactor = component2.wearFactor * wearMod;
        tyre.stiffness = component2.stiffness;
        tyre.stiffnessScale = component2.stiffnessScale;
        tyre.extremum = component2.extremum;
        tyre.impairment = 0f;
        tyre.performanceCurve = component2.performanceCurve;
        tyre.powerCurve = component2.powerCurve;
        tyre.moistureMod = component2.moistureMod;
        // Self-driving AI with aiVersion above 0 gets 15% extra stiffness scale.
        if (control.selfDrive && control.aiVersion > 0)
        {
            tyre.stiffnessScale *= 1.15f;
        }

        // With a racing context, renderer.materials gives per-renderer instances; otherwise
        // sharedMaterials assigns the given materials without copying. The burst model needs at
        // least three materials.
        if ((bool)this.racingContext)
        {
            if (tyre.wholeModel != null)
            {
                tyre.wholeModel.GetComponent<MeshRenderer>().materials = materials;
                tyre.tyreMaterials = tyre.wholeModel.GetComponent<MeshRenderer>().materials;
            }

            if (tyre.burstModel != null)
            {
                Material[] materials2 = new[]
                {
                    materials[1],
                    materials[2]
                };
                tyre.burstModel.GetComponent<MeshRenderer>().materials = materials2;
            }
        }
        else
        {
            if (tyre.wholeModel != null)
            {
                tyre.wholeModel.GetComponent<MeshRenderer>().sharedMaterials = materials;
                tyre.tyreMaterials = tyre.wholeModel.GetComponent<MeshRenderer>().sharedMaterials;
            }

            if (tyre.burstModel != null)
            {
                Material[] sharedMaterials = new[]
                {
                    materials[1],
                    materials[2]
                };
                tyre.burstModel.GetComponent<MeshRenderer>().sharedMaterials = sharedMaterials;
            }
        }
    }

    /// <summary>
    /// Writes two values and advances offset by 2; Retrieve must read them in the same order.
    /// </summary>
    public void Store(float[] buffer, ref int offset)
    {
        buffer[offset++] = racePosition;
        buffer[offset++] = this.control.team.driver.inRaceRelationshipDelta;
    }

    public void Retrieve(float[] buffer, ref int offset)
    {
        // Race position goes through the float buffer and is cast back to int.
        this.racePosition = (int)buffer[offset++];
        this.control.team.driver.inRaceRelationshipDelta = buffer[offset++];
        // Restarts the progress check: it falls due 5 seconds from now, with the current track
        // progress y as its baseline.
        this.control.progressCheckTime = Time.time + 5f;
        this.control.progressCheck = this.trackCounter.racePosition.y;
    }

    /// <summary>
    /// Always true, so this car is always included.
    /// </summary>
    public bool Include()
    {
        return true;
    }
}
