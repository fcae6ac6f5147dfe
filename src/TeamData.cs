/*
 * Holds one team's assigned assets, season tallies and last-race data, and builds that team's cars
 * on the starting grid. SpawnAI creates a car from carTemplate at a grid marker and removes the
 * marker. It copies performance settings onto the car with the reflection-based CopyComponent,
 * then sets the car's fuel-stop schedule, starting fuel and tyres. SpawnPlayer only places and
 * labels a car that is already in the scene. Both read the driver field, so it must be assigned
 * before either is called. Contextualise turns string keys into team values for display and passes
 * unknown keys on to the driver, while the two static comparers order teams for standings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class TeamData : BaseContext
{
    /*
    Assigned variables
    */
    public string teamStory;
    public string preferredStrategyString = "[STRAT_ONE_STOP]";

    public GameObject logo;
    public GameObject carTemplate;
    public Mesh helmetLivery;
    public string teamName;
    public string shortName;
    public GameObject carConfig;

    public Color TLAcol = Color.black;
    public TeamTraits traits;
    public RaceStrategy[] strategies;
    public float pitTime = 5f;

    /*
    Unityassigned variables
    */
    public int driverId;
    public int championshipPoints;
    public int champStanding;
    public int oldPoints;
    public int banLength; //this is so that drivers can be ejected from a team for a few seasons

    public int prevChampionshipPoints;
    public int prevChampOrder;

    public int winnings;
    public int oldWinnings;
    public int podiums;
    public int wins;

    public int lastResult;
    public int prevResult;
    public float seasonProgress;
    public int tyresFitted;

    public RaceOutcome.RaceRecord raceRecord;

    public string lastTyreStrat;
    public float lastRaceTime;
    public int lastLapCount;

    public Color teamCol1;
    public Color teamCol2;
    public Color teamCol3;

    public string liveryDesc;
    public int pitGarageIndex;

    /*
    Compile Time variables
    */
    [System.NonSerialized] public RacingDriver driver;

    /// <summary>
    /// Used as the tie-break in both sort comparers, so equal-point teams keep a fixed order.
    /// </summary>
    public int teamIndex;
    public int tierIndex;

    /*
    Methods
    */

    public Vehicle SpawnAI(Transform location, int gridPos, Waypoint startFinish)
    {
        //we need to spawn our vehicle and configure it
        Transform newCar;
        Transform driverPos = null;

        var carObject = GameObject.Instantiate(carTemplate);
        carObject.transform.position = location.position;
        carObject.transform.rotation = location.rotation;

        // The DriverInfo child of the grid marker is found here and used only for its position and
        // rotation, so each marker must have one.
        driverPos = location.GetComponentInChildren<DriverInfo>().transform;

        Object.Destroy(location.gameObject);
        newCar = carObject.transform;

        carObject.GetComponentInChildren<GiveSlipstream>().ApplyScale();

        Vehicle vh = newCar.GetComponent<Vehicle>();

        // In Checkpoint races none of the name, position or colour labels below are set up.
        if (CONT.WorldEvent.raceType != "Checkpoint")
        {
            //Assign all the in game stuff for each vehicle, just the team name and driver name
            DriverInfo di = vh.driverInfo;
            // The car's own DriverInfo gets the full name and team colours, while each spawned
            // race label gets only the last name and no colours.
            var driverInfoRace = RacingContextManager.inst.SpawnDriverInfos(vh);

            di.transform.position = driverPos.transform.position;
            di.transform.rotation = driverPos.transform.rotation;
            di.SetTeamName(teamName);
            di.SetDriverName(driver["FullName"].ToString());
            di.SetTrackPosition(gridPos);
            di.SetTeamColours(teamCol1, teamCol2, teamCol3);
            di.SetAppearance(driver);

            foreach (var x in driverInfoRace)
            {
                x.driverInfoRace.SetTeamName(teamName);
                x.driverInfoRace.SetDriverName(driver["LastName"].ToString());
                x.driverInfoRace.SetTrackPosition(gridPos);
                
                x.driverInfoRace.SetAppearance(driver);
            }
        }

        //ok so now we've got to replace their whole damn upgrade tree...
        //first off, lets pick out the right component references
        CarControl cc = newCar.GetComponent<CarControl>();
        // Fields with these names are never copied, so the new car keeps its own audio profile,
        // wheels, boost particles and gear ratios.
        var exclusionList = new List<string>() {"audioProfile", "wheels", "boostParticles", "ratios"};
        CopyComponent<Brakes>(carConfig.GetComponent<Brakes>(), newCar.GetComponent<Brakes>(), exclusionList);

        CopyComponent<FuelTank>(carConfig.GetComponent<FuelTank>(), newCar.GetComponent<FuelTank>(), exclusionList);

        //OK so gearbox needs a) base speed and b) ratios
        CopyComponent<Gearbox>(UpgradeTree.inst.carSettings[1].GetComponent<Gearbox>(), vh.gearbox, exclusionList);
        // Ratios are on the exclusion list and are cloned here instead, so this car gets its own
        // array and changing it cannot alter the shared settings asset.
        vh.gearbox.ratios = (float[]) UpgradeTree.inst.carSettings[1].GetComponent<Gearbox>().ratios.Clone();
        //and upgrade
        int stage = (6 - CONT.WorldEvent.Tier) * 3;
        // Lower tiers give higher stages: Tier 1 gives (6-1)*3 = 15 and Tier 6 gives 0. The same
        // value is passed as both stage arguments when upgrading toward carSettings[5].
        vh.gearbox.Upgrade(UpgradeTree.inst.carSettings[5].GetComponent<Gearbox>(), stage, stage);

        //same for the engine
        CopyComponent<Engine>(carConfig.GetComponent<Engine>(), newCar.GetComponent<Engine>(), exclusionList);

        //and now the chassis... we override the wings too
        CopyComponent<Chassis>(carConfig.GetComponent<Chassis>(), newCar.GetComponent<Chassis>(), exclusionList);

        // Each Wing on carConfig is copied onto the FrontWing or RearWing child, chosen by
        // isFront. If the config has two wings of one kind, the later one overwrites the earlier.
        foreach (Wing w in carConfig.GetComponents<Wing>())
        {
            if (w.isFront)
            {
                CopyComponent<Wing>(w, newCar.Find("FrontWing").GetComponent<Wing>(), exclusionList);
            }
            else
            {
                CopyComponent<Wing>(w, newCar.Find("RearWing").GetComponent<Wing>(), exclusionList);
            }
        }


        // Applied after the copies, so the 10% extra downforce sits on top of the config's values.
        // SpawnPlayer applies the same boost.
        newCar.Find("FrontWing").GetComponent<Wing>().downforce *= 1.1f;
        newCar.Find("RearWing").GetComponent<Wing>().downforce *= 1.1f;

        //Create head
        GameObject pilotHead = BaseCharacter.InstantiateAppearance(driver, true, true, cc.helmet.transform);
        // The head is parented under the helmet, and this rotation and offset are fixed local
        // values. The same values are used for the player.
        pilotHead.transform.localEulerAngles = new Vector3(0, 90, 90);
        pilotHead.transform.localPosition = new Vector3(0, 0, 0.17f);
        // Links the car back to this team so car-side code can reach it.
        cc.team = this;

        Debug.Log("Setting up driver for " + teamName);

        //==========================================================================
        //SETTING UP FUEL

        if (CONT.WorldEvent.pitting == 0)
        {
            // With pitting at 0, the first stop is on lap 2 with an interval of 10, and the AI
            // lerp points are zeroed.
            vh.fuelTank.refuelOnLap = 2;
            vh.fuelTank.refuelInterval = 10;
            vh.fuelTank.aiLerpStart = vh.fuelTank.aiLerpEnd = Vector2.zero;
        }
        else
        {
            // For 1 to 3 laps the first stop is on the last lap. Random.Range with ints excludes
            // the maximum, so the other cases pick lap 2 or 3, and for 5 or more laps the interval
            // is also 2 or 3.
            switch (CONT.WorldEvent.Laps)
            {
                case 1:
                case 2:
                case 3:
                    {
                        vh.fuelTank.refuelOnLap = CONT.WorldEvent.Laps;
                        vh.fuelTank.refuelInterval = 10;
                        break;
                    }
                case 4:
                    {
                        vh.fuelTank.refuelOnLap = Random.Range(2, 4);
                        vh.fuelTank.refuelInterval = 10;
                        break;
                    }
                default:
                    {
                        vh.fuelTank.refuelOnLap = Random.Range(2, 4);
                        vh.fuelTank.refuelInterval = Random.Range(2, 4);
                        break;
                    }
            }
        }

        //OK. Force the car in first place to stop at a different time
        if (gridPos == 1 || Random.Range(0, 3) == 0)
        {
            if (CONT.WorldEvent.aiFirstStop > 0)
            {
                vh.fuelTank.refuelOnLap = CONT.WorldEvent.aiFirstStop;
            }
            if (CONT.WorldEvent.aiStopInterval > 0)
            {
                vh.fuelTank.refuelInterval = CONT.WorldEvent.aiStopInterval;
            }
        }
        // These overrides come last, so a positive value here wins over every choice above.
        if (TWK.ForceFirstStop > 0)
        {
            vh.fuelTank.refuelOnLap = TWK.ForceFirstStop;
        }
        if (TWK.ForceStopInterval > 0)
        {
            vh.fuelTank.refuelInterval = TWK.ForceStopInterval;
        }

        //set up fuel content...
        vh.fuelTank.contents =
            CONT.ActiveTrackData.fuelPerLapByTier[CONT.WorldEvent.tier] *
            vh.fuelTank.refuelOnLap;

        //====================================================================================
        //SETTING UP TYRES

        GameObject newTyreSet;

        // Dry tyres are chosen by CarControl from the first-stop lap. tyresFitted is what
        // Contextualise returns for "Tyres": 0 when the set's name contains "Soft", 1 for any
        // other dry set, and 2 for wet.
        if (TWK.StartingRainRate < 0.2f)
        {
            newTyreSet = cc.PickDryTyres(vh.fuelTank.refuelOnLap);
            cc.tyreWeather = TrackWeather.Weather.Sunny;
            tyresFitted = newTyreSet.name.Contains("Soft") ? 0 : 1;
        }
        else
        {
            newTyreSet = TWK.RaceData.wetAITyres;
            cc.tyreWeather = TrackWeather.Weather.HeavyCloud;
            tyresFitted = 2;
        }

        // All four wheels share the one tyre set's materials.
        Material[] mats = newTyreSet.GetComponent<MeshRenderer>().sharedMaterials;

        // The wheel indices map as 3 front left, 2 rear left, 1 front right and 0 rear right. Each
        // name must exist as a child of the tyre set.
        vh.ReplaceWheel(3, newTyreSet.transform.Find("frontleft"), mats, 1f);
        vh.ReplaceWheel(2, newTyreSet.transform.Find("rearleft"), mats, 1f);
        vh.ReplaceWheel(1, newTyreSet.transform.Find("frontright"), mats, 1f);
        vh.ReplaceWheel(0, newTyreSet.transform.Find("rearright"), mats, 1f);

        // The cornering curve comes with the tyre set, so changing tyres changes handling.
        cc.handling = newTyreSet.GetComponent<CorneringCurve>();

        //Set the start-finish that we're using
        newCar.GetComponentInChildren<TrackDistanceCounter>().startFinish = startFinish;
        return vh;
    }

    /// <summary>
    /// target is the car already in the scene and location is its grid marker, and the two may be
    /// the same transform. Unlike SpawnAI, no component settings, fuel or tyres are set here, so
    /// the car keeps its own setup.
    /// </summary>
    public Vehicle SpawnPlayer(Transform target, Transform location, int gridPos, Waypoint startFinish)
    {
        //we need to configure our vehicle, it should allready be in the scene
        Debug.Log("Setting up driver for " + teamName);

        //place the car from the grid wherever it says he should be, raycast to check it's on the ground
        RaycastHit hit;

        // The ray starts 1 unit above the marker and runs 3 units down on the Track layer, so it
        // finds ground up to 2 units below the marker. On a hit, the car faces the marker's
        // forward, is aligned to the surface normal and is lifted 0.67 along it.
        if (Physics.Raycast(new Ray(location.position + Vector3.up, Vector3.down), out hit, 3f,
            LayerMask.GetMask("Track")))
        {
            target.transform.rotation = Quaternion.LookRotation(location.forward, hit.normal);
            target.transform.position = hit.point + hit.normal * 0.67f;
        }
        else
        {
            // With no track surface found, the car simply copies the marker's transform.
            target.transform.position = location.position;
            target.transform.rotation = location.rotation;
        }

        // The driver label position is taken from the marker here, before the marker may be
        // destroyed.
        Transform driverPos = location.GetComponentInChildren<DriverInfo>().transform;

        // The marker is destroyed only when it is a separate object, since destroying target would
        // delete the player's own car.
        if (location != target)
        {
            Object.Destroy(location.gameObject);
        }

        Vehicle vh = target.GetComponent<Vehicle>();


        //Assign all the in game stuff for each vehicle, just the team name and driver name
        DriverInfo di = vh.driverInfo;
        var driverInfoRace = RacingContextManager.inst.SpawnDriverInfos(vh);

        di.transform.position = driverPos.transform.position;
        di.transform.rotation = driverPos.transform.rotation;
        di.SetTeamName(teamName);
        di.SetDriverName(driver["FullName"].ToString());
        di.SetTrackPosition(gridPos);
        di.SetTeamColours(teamCol1, teamCol2, teamCol3);
        di.SetAppearance(driver);

        foreach (var x in driverInfoRace)
        {
            x.driverInfoRace.SetTeamName(teamName);
            x.driverInfoRace.SetDriverName(driver["LastName"].ToString());
            x.driverInfoRace.SetTrackPosition(gridPos);
            x.driverInfoRace.SetAppearance(driver);
        }

        //pick out the right component references
        CarControl cc = target.GetComponent<CarControl>();


        // Gives the same 10% downforce increase that AI cars get, on the car's existing wings.
        target.Find("FrontWing").GetComponent<Wing>().downforce *= 1.1f;
        target.Find("RearWing").GetComponent<Wing>().downforce *= 1.1f;

        //Create head
        GameObject pilotHead = BaseCharacter.InstantiateAppearance(driver, true, false, cc.helmet.transform);
        pilotHead.transform.localEulerAngles = new Vector3(0, 90, 90);
        pilotHead.transform.localPosition = new Vector3(0, 0, 0.17f);
        cc.team = this;

        target.GetComponentInChildren<TrackDistanceCounter>().startFinish = startFinish;
        return vh;
    }

    /// <summary>
    /// Copies the values of public fields from original onto copy, using original's runtime type.
    /// Reference-typed values such as arrays are assigned rather than duplicated, which is why
    /// SpawnAI clones the gear ratios itself.
    /// </summary>
    void CopyComponent<T>(T original, T copy, List<string> ignore) where T : Component
    {
        System.Type type = original.GetType();

        var fields = type.GetFields();
        foreach (var field in fields)
        {
            //we have a list of exceptions at the top of this whole set of awfulness
            if (ignore.Contains(field.Name))
                continue;

            //so if it's a component reference we need to copy it, and if it's a gameobject
            //likewise does this make sense? yes because it's settings that we need to copy,
            //these are asset links, we don't want the performance and things but we do want
            //the sounds and markings and stuff.
            if (
                typeof(Component).IsAssignableFrom(field.FieldType) ||
                typeof(GameObject).IsAssignableFrom(field.FieldType) ||
                typeof(Transform).IsAssignableFrom(field.FieldType) ||
                field.IsLiteral)
            {
                // Skips fields that hold scene or asset objects, so the target keeps its own
                // links, and skips constants, which cannot be assigned.
                continue;
            }

            field.SetValue(copy, field.GetValue(original));
        }
    }

    public override string UID()
    {
        // Teams are identified by name, so two teams with the same teamName give the same UID.
        return this.teamName;
    }

    //We need something that can offset championshipPoints but leave
    //the ranking data in place
    public override void ContextSet(string query, object value)
    {
        //for fancy stuff
        if (query == "PointsMod")
        {
            // Subtracts the value and clamps at zero, so 12 points with a value of 20 leaves 0. A
            // negative value adds points. champStanding is left unchanged.
            championshipPoints = Mathf.Max(0, championshipPoints - value.ToInt());
        }
        else
        {
            base.ContextSet(query, value);
        }
    }

    private int MaxInBars(float val)
    {

        // Maps a 0–1 trait onto the bar readout range and truncates the result; Mathf.Lerp clamps
        // the fraction. For example, a range of (1,10) with val 0.5 gives 5.5, shown as 5.
        return (int)Mathf.Lerp(TWK.RaceData.barReadoutRange.x, TWK.RaceData.barReadoutRange.y, val);
    }

    private float InBars(float valmin, float valmax)
    {
        // First blends the initial and final trait by season progress, then maps the result into
        // the bar range, leaving it unrounded. For example, 0.2 to 0.6 at half progress gives 0.4,
        // which becomes 4.6 on a (1,10) range.
        return Mathf.Lerp(TWK.RaceData.barReadoutRange.x, TWK.RaceData.barReadoutRange.y, Mathf.Lerp(valmin, valmax, TWK.SeasonProgressFrac));
    }

    public override object Contextualise(string key)
    {
        switch (key)
        {
            case "Tyres":
                {
                    return tyresFitted;
                }
            case "TeamName":
                {
                    return teamName;
                }
            case "TeamShortName":
                {
                    return shortName;
                }
            case "Logo":
                {
                    return logo;
                }
            case "Wins":
                {
                    return wins;
                }
            case "Podiums":
                {
                    return podiums;
                }
            case "Winnings":
                {
                    return winnings;
                }
            case "Points":
                {
                    return championshipPoints;
                }
            case "AccMax":
                {
                    return MaxInBars(traits.finalProfile.acceleration);
                }
            case "Acc":
                {
                    return InBars(traits.initialProfile.acceleration, traits.finalProfile.acceleration);
                }
            case "TopSpeedMax":
                {
                    return MaxInBars(traits.finalProfile.topSpeed);
                }
            case "TopSpeed":
                {
                    return InBars(traits.initialProfile.topSpeed, traits.finalProfile.topSpeed);
                }
            case "BrakingMax":
                {
                    return MaxInBars(traits.finalProfile.braking);
                }
            case "Braking":
                {
                    return InBars(traits.initialProfile.braking, traits.finalProfile.braking);
                }
            case "HandlingMax":
                {
                    return MaxInBars(traits.finalProfile.cornering);
                }
            case "Handling":
                {
                    return InBars(traits.initialProfile.cornering, traits.finalProfile.cornering);
                }
            case "ReliabilityMax":
                {
                    // Reliability and Efficiency return fixed values rather than team data.
                    return 10;
                }
            case "Reliability":
                {
                    return 5;
                }
            case "EfficiencyMax":
                {
                    return 10;
                }
            case "Efficiency":
                {
                    return 5;
                }
            case "ChampPoints":
                {
                    return championshipPoints;
                }
            case "ChampStanding":
                {
                    return champStanding;
                }
            case "ChampStandingOrdinal":
                {
                    // Gives the standing as an ordinal string through the Ordinal extension.
                    return champStanding.Ordinal(false);
                }
            case "RatingMax":
                {
                    // Averages the four maximum bars and rounds up with +0.99 before truncating.
                    // For example, 7, 8, 6 and 8 average 7.25, which becomes 8, while an exact 7.0
                    // stays 7.
                    return (int)((MaxInBars(traits.finalProfile.acceleration) + MaxInBars(traits.finalProfile.topSpeed) + MaxInBars(traits.finalProfile.braking) + MaxInBars(traits.finalProfile.cornering))/4f + 0.99f);
                }
            case "Rating":
                {
                    // Returns the unrounded float average of the four current bar values.
                    return (
                        InBars(traits.initialProfile.acceleration, traits.finalProfile.acceleration) +
                        InBars(traits.initialProfile.topSpeed, traits.finalProfile.topSpeed) +
                        InBars(traits.initialProfile.braking, traits.finalProfile.braking) +
                        InBars(traits.initialProfile.cornering, traits.finalProfile.cornering))/4f;
                }
            default:
                {
                    // Any other key is looked up on the driver, so driver must be assigned or this
                    // call fails.
                    return driver[key];
                }

        }
    }

    //STAGE ONE OF RACE SORTING
    public static int ByChampionshipPoints(TeamData t1, TeamData t2)
    {
        // Used as a sort comparison, this places teams with more points first, because t1 with
        // more points gives -1. Equal points fall back to ascending teamIndex.
        if (t1.championshipPoints == t2.championshipPoints)
        {
            //tie break
            return t1.teamIndex.CompareTo(t2.teamIndex);
        }

        if (t1.championshipPoints <= t2.championshipPoints)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }

    public static int ByPreviousChampionshipPoints(TeamData t1, TeamData t2)
    {
        // Same ordering as above, but on last season's points.
        if (t1.prevChampionshipPoints == t2.prevChampionshipPoints)
        {
            //tie break
            return t1.teamIndex.CompareTo(t2.teamIndex);
        }

        if (t1.prevChampionshipPoints <= t2.prevChampionshipPoints)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }

    public RacingDriver LookUpDriver()
    {
        // Resolves the driver from driverId each time it is called, and does not store the result
        // in the driver field.
        return RacingDriver.LookUpFromId(driverId);
    }
}
