/*
 * Holds one car's eight upgrade levels and keeps a purchase cost for each in step with its level.
 * It exposes levels and costs to the context system, the career save and load events, and the
 * display readouts. The cost fields are derived state. Every path here that writes a level ends in
 * RefreshCosts: the int setters, ContextSet, LoadCareerData and OnEnable. Levels are saved under
 * keys prefixed by the object's name, and that name is also its context key.
 */
using UnityEngine;

public class CarUpgradeSettings : BaseMonoContext
{
    /// <summary>
    /// These are the upgrade levels. PurchaseAvailable and CountRemainingUpgrades compare their sum
    /// against a per-league limit times eight.
    /// </summary>
    public int speed, acceleration, braking, tyreWear, tyreGrip, efficiency, aerodynamics, gearChange;
    /// <summary>
    /// RefreshCosts derives each of these from the matching level. They are not saved, so they are
    /// rebuilt after a load.
    /// </summary>
    public int costSpeed, costAcceleration, costBraking, costTyreWear, costTyreGrip, costEfficiency, costAerodynamics, costGearChange;
    public static string[] upgradeTypes = new string[] { "Acceleration", "TopSpeed", "Braking", "TyreGrip", "TyreWear", "Aerodynamics", "Efficiency", "GearChange" };

    /// <summary>
    /// Recomputes each cost from the league's tweak modifier for that stat and the stat's current
    /// level. A cost therefore reflects the level it was last refreshed with.
    /// </summary>
    public void RefreshCosts()
    {
        int league = TWK.LeagueNumber;

        costSpeed = Economy.UpgradeBux(TWK.UpgradeModSpeed, speed);
        costAcceleration = Economy.UpgradeBux(TWK.UpgradeModAccel, acceleration);
        costBraking = Economy.UpgradeBux(TWK.UpgradeModBraking, braking);
        costTyreWear = Economy.UpgradeBux(TWK.UpgradeModTyreWear, tyreWear);
        costTyreGrip = Economy.UpgradeBux(TWK.UpgradeModTyreGrip, tyreGrip);
        costEfficiency = Economy.UpgradeBux(TWK.UpgradeModEfficiency, efficiency);
        costAerodynamics = Economy.UpgradeBux(TWK.UpgradeModAerodynamics, aerodynamics);
        costGearChange = Economy.UpgradeBux(TWK.UpgradeModGearChange, gearChange);
    }
    public int CheapestUpgradeCost()
    {
        // Returns the lowest of the eight cached costs, as of the last RefreshCosts.
        return Mathf.Min(costSpeed, costAcceleration, costBraking, costTyreWear, costTyreGrip, costEfficiency, costAerodynamics, costGearChange);
    }
    /// <summary>
    /// Copies the eight levels only. The cost fields keep their current values until RefreshCosts
    /// runs.
    /// </summary>
    public void Clone(CarUpgradeSettings other)
    {
        this.speed = other.speed;
        this.acceleration = other.acceleration;
        this.aerodynamics = other.aerodynamics;
        this.braking = other.braking;
        this.tyreGrip = other.tyreGrip;
        this.tyreWear = other.tyreWear;
        this.efficiency = other.efficiency;
        this.gearChange = other.gearChange;
    }
    public bool PurchaseAvailable()
    {
        // Looks up the per-league limit by the current league number, so that number must be a
        // valid index into upperLimits.
        int limit = UpgradeTree.inst.upperLimits[TWK.LeagueNumber];
        // True while the summed levels are below the limit times eight. With a limit of 5 the
        // total is 40, so a sum of 39 allows one more purchase and a sum of 40 does not.
        return (acceleration + speed + braking + aerodynamics + tyreWear + tyreGrip + efficiency + gearChange) < (limit * 8);
    }
    public int CountRemainingUpgrades()
    {
        int limit = UpgradeTree.inst.upperLimits[TWK.LeagueNumber];
        // Uses the same total as PurchaseAvailable. A limit of 5 and a level sum of 37 give 40 -
        // 37 = 3, and the result goes negative if the levels exceed the total.
        return ((limit * 8) - (speed + acceleration + aerodynamics + braking + tyreGrip + tyreWear + efficiency + gearChange));
    }
    public int CountUpgrades()
    {
        return 24;
    }
    public float AveragePerformanceLevel()
    {
        // Averages six stats and leaves out tyre wear and efficiency. Levels 4, 2, 3, 3, 6 and 0
        // give 18 / 6 = 3.
        return (acceleration + braking + aerodynamics + gearChange + speed + tyreGrip) / (6f);
    }
    public float TopSpeedReadout
    {
        get
        {
            // Weights speed three to one against aerodynamics. Speed 8 and aerodynamics 4 give (24
            // + 4) / 4 = 7.
            return (((float)speed * 3f) + ((float)aerodynamics)) / (4f);
        }
    }
    public float AccelerationReadout
    {
        get
        {
            // Uses the same 3:1 weighting, with gear change as the minor term. Acceleration 6 and
            // gear change 2 give (18 + 2) / 4 = 5.
            return (((float)acceleration * 3f) + ((float)gearChange)) / (4f);
        }
    }
    public float HandlingReadout
    {
        get
        {
            // Takes the plain mean of grip and aerodynamics, so 5 and 2 give 3.5.
            return (((float)tyreGrip + (float)aerodynamics) / 2f);
        }
    }
    public float BrakingReadout
    {
        get
        {
            return ((float)braking);
        }
    }
    public float EfficiencyReadout
    {
        get
        {
            return ((float)efficiency);
        }
    }
    public override string UID()
    {
        // The GameObject name serves as both the context key and the save-key prefix, so two
        // instances with the same name share both.
        return base.name;
    }
    private void OnEnable()
    {
        // Registration, event subscription and boxing run before RefreshCosts, so the costs are
        // set before the first save or load event reaches this object.
        RegisterProvider();
        CareerData.saveAllCareerData += new CareerData.ManageCareerData(SaveCareerData);
        CareerData.loadAllCareerData += new CareerData.ManageCareerData(LoadCareerData);
        Context.Box(UID(), this);
        RefreshCosts();
    }
    private void OnDisable()
    {
        // Removing a newly built delegate works because delegate equality compares target and
        // method. This detaches the handlers that OnEnable added.
        CareerData.saveAllCareerData -= new CareerData.ManageCareerData(SaveCareerData);
        CareerData.loadAllCareerData -= new CareerData.ManageCareerData(LoadCareerData);
    }
    public override object Contextualise(string key)
    {
        // Keys fall into three groups: raw levels, raw costs, and the same costs formatted by
        // Delimit. Any other key goes to the base class.
        switch (key)
        {
            case "Speed":
                return speed;
            case "Acceleration":
                return acceleration;
            case "Braking":
                return braking;
            case "TyreWear":
                return tyreWear;
            case "TyreGrip":
                return tyreGrip;
            case "Efficiency":
                return efficiency;
            case "Aerodynamics":
                return aerodynamics;
            case "GearChange":
                return gearChange;

            case "CostSpeed":
                return costSpeed;
            case "CostAcceleration":
                return costAcceleration;
            case "CostBraking":
                return costBraking;
            case "CostTyreWear":
                return costTyreWear;
            case "CostTyreGrip":
                return costTyreGrip;
            case "CostEfficiency":
                return costEfficiency;
            case "CostAerodynamics":
                return costAerodynamics;
            case "CostGearChange":
                return costGearChange;

            case "DelCostSpeed":
                return costSpeed.Delimit();
            case "DelCostAcceleration":
                return costAcceleration.Delimit();
            case "DelCostBraking":
                return costBraking.Delimit();
            case "DelCostTyreWear":
                return costTyreWear.Delimit();
            case "DelCostTyreGrip":
                return costTyreGrip.Delimit();
            case "DelCostEfficiency":
                return costEfficiency.Delimit();
            case "DelCostAerodynamics":
                return costAerodynamics.Delimit();
            case "DelCostGearChange":
                return costGearChange.Delimit();

            default:
                return base.Contextualise(key);
        }
    }
    public override void ContextSet(string key, object value)
    {
        // Only the eight levels can be written here. Cost keys fall through to the base class like
        // any unknown key.
        switch (key)
        {
            case "Speed":
                // ToInt converts whatever value the caller boxed. The cost refresh runs after the
                // level is stored, so it uses the new value.
                speed = value.ToInt();
                RefreshCosts();
                break;
            case "Acceleration":
                acceleration = value.ToInt();
                RefreshCosts();
                break;
            case "Braking":
                braking = value.ToInt();
                RefreshCosts();
                break;
            case "TyreWear":
                tyreWear = value.ToInt();
                RefreshCosts();
                break;
            case "TyreGrip":
                tyreGrip = value.ToInt();
                RefreshCosts();
                break;
            case "Efficiency":
                efficiency = value.ToInt();
                RefreshCosts();
                break;
            case "Aerodynamics":
                aerodynamics = value.ToInt();
                RefreshCosts();
                break;
            case "GearChange":
                gearChange = value.ToInt();
                RefreshCosts();
                break;

            default:
                base.ContextSet(key, value);
                break;
        }
    }
    public override void SaveCareerData()
    {
        // Stores each level as its string form under "<name>_<Stat>", the same keys LoadCareerData
        // reads.
        string uid = UID();
        CareerData.SaveObject(uid + "_Speed", speed);
        CareerData.SaveObject(uid + "_Acceleration", acceleration);
        CareerData.SaveObject(uid + "_Braking", braking);
        CareerData.SaveObject(uid + "_TyreWear", tyreWear);
        CareerData.SaveObject(uid + "_TyreGrip", tyreGrip);
        CareerData.SaveObject(uid + "_Efficiency", efficiency);
        CareerData.SaveObject(uid + "_Aerodynamics", aerodynamics);
        CareerData.SaveObject(uid + "_GearChange", gearChange);

    }
    /// <summary>
    /// Loading assigns the fields directly and then calls RefreshCosts.
    /// </summary>
    public override void LoadCareerData()
    {
        string uid = UID();
        // If a key has no stored value, the field keeps its current value, so a missing entry
        // leaves the scene's default level in place.
        CareerData.LoadObjects(uid + "_Speed", ref speed);
        CareerData.LoadObjects(uid + "_Acceleration", ref acceleration);
        CareerData.LoadObjects(uid + "_Braking", ref braking);
        CareerData.LoadObjects(uid + "_TyreWear", ref tyreWear);
        CareerData.LoadObjects(uid + "_TyreGrip", ref tyreGrip);
        CareerData.LoadObjects(uid + "_Efficiency", ref efficiency);
        CareerData.LoadObjects(uid + "_Aerodynamics", ref aerodynamics);
        CareerData.LoadObjects(uid + "_GearChange", ref gearChange);
        RefreshCosts();
    }
    public int Speed()
    {
        return speed;
    }
    public int Speed(int value)
    {
        // Each setter stores the level, refreshes all eight costs, then returns the stored level.
        speed = value;
        RefreshCosts();
        return speed;
    }
    public int Acceleration()
    {
        return acceleration;
    }
    public int Acceleration(int value)
    {
        acceleration = value;
        RefreshCosts();
        return acceleration;
    }
    public int Braking()
    {
        return braking;
    }
    public int Braking(int value)
    {
        braking = value;
        RefreshCosts();
        return braking;
    }
    public int TyreWear()
    {
        return tyreWear;
    }
    public int TyreWear(int value)
    {
        tyreWear = value;
        RefreshCosts();
        return tyreWear;
    }
    public int TyreGrip()
    {
        return tyreGrip;
    }
    public int TyreGrip(int value)
    {
        tyreGrip = value;
        RefreshCosts();
        return tyreGrip;
    }
    public int Efficiency()
    {
        return efficiency;
    }
    public int Efficiency(int value)
    {
        efficiency = value;
        RefreshCosts();
        return efficiency;
    }
    public int Aerodynamics()
    {
        return aerodynamics;
    }
    public int Aerodynamics(int value)
    {
        aerodynamics = value;
        RefreshCosts();
        return aerodynamics;
    }
    public int GearChange()
    {
        return gearChange;
    }
    public int GearChange(int value)
    {
        gearChange = value;
        RefreshCosts();
        return gearChange;
    }
    public string DelCostSpeed()
    {
        // Formats the cached cost with Delimit without refreshing costs first.
        return costSpeed.Delimit();
    }
    public string DelCostAcceleration()
    {
        return costAcceleration.Delimit();
    }
    public string DelCostBraking()
    {
        return costBraking.Delimit();
    }
    public string DelCostTyreWear()
    {
        return costTyreWear.Delimit();
    }
    public string DelCostTyreGrip()
    {
        return costTyreGrip.Delimit();
    }
    public string DelCostEfficiency()
    {
        return costEfficiency.Delimit();
    }
    public string DelCostAerodynamics()
    {
        return costAerodynamics.Delimit();
    }
    public string DelCostGearChange()
    {
        return costGearChange.Delimit();
    }
}
