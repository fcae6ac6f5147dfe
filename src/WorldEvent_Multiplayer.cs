/*
 * Holds the settings and per-player state for up to four human players racing in a ten-car field,
 * and carries that state through a multi-race championship. Values are exposed by string key
 * through Contextualise and ContextSet and through matching properties. While enabled, the object
 * hooks the career save and load events and boxes itself under its UID. ChooseAIDrivers fills the
 * grid with AI teams from the tier's RaceData at the low indices and with players from index 9
 * downward. Because cumulativePoints is indexed by grid slot, PlayersSortedByPoints depends on
 * that layout. Championship state is cleared by ResetChampionship, copied from a
 * WorldEvent_Championship by AdoptChampionshipSettings, and saved or loaded through CareerData
 * only when playerCount is at most 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WorldEvent_Multiplayer : WorldEvent
{
    public float aICars;
    public RaceData raceData;
    public int championshipProgress;

    /// <summary>
    /// These four-entry arrays are indexed by player slot, the same index as playerTeamData, where
    /// null marks an empty slot.
    /// </summary>
    public int[] driverHCap = new int[4];
    public string[] driverEra = new string[4];
    public int[] driverReady = new int[4];
    public string[] driverTLA = new string[4];

    public RacingContext[] racingContexts = new RacingContext[4];

    public Color[] driverColours = new Color[4];
    /// <summary>
    /// This is the palette that ComputePlayerColours draws from; each colour goes to at most one
    /// player.
    /// </summary>
    public Color[] playerColourOptions;

    public override string UID()
    {
        return "Multiplayer";
    }

    /// <summary>
    /// The subscriptions made here are removed in OnDisable, so disabling and re-enabling the
    /// object does not leave a second handler attached.
    /// </summary>
    void OnEnable()
    {
        RegisterProvider();
        CareerData.saveAllCareerData += SaveCareerData;
        CareerData.loadAllCareerData += LoadCareerData;
        Context.Box(UID(), this);
    }

    void OnDisable()
    {
        CareerData.saveAllCareerData -= SaveCareerData;
        CareerData.loadAllCareerData -= LoadCareerData;
    }

    public override object Contextualise(string key)
    {
        switch (key)
        {
            case "AICars": return aICars;
            case "Driver1Ready" : return driverReady[0];
            case "Driver2Ready" : return driverReady[1];
            case "Driver3Ready" : return driverReady[2];
            case "Driver4Ready" : return driverReady[3];
            case "Driver1HCap" : return driverHCap[0];
            case "Driver2HCap" : return driverHCap[1];
            case "Driver3HCap" : return driverHCap[2];
            case "Driver4HCap" : return driverHCap[3];
            case "Driver1Era" : return driverEra[0];
            case "Driver2Era" : return driverEra[1];
            case "Driver3Era" : return driverEra[2];
            case "Driver4Era" : return driverEra[3];
            case "Driver1TLA" : return driverTLA[0];
            case "Driver2TLA" : return driverTLA[1];
            case "Driver3TLA" : return driverTLA[2];
            case "Driver4TLA" : return driverTLA[3];

            case "ChampionshipLength": return championshipLength;
            case "ChampionshipProgress": return championshipProgress;

            // Slot 0 is not checked. The result is 0 if any occupied slot from 1 to 3 has a ready
            // value other than 1; empty slots are ignored. For example, slot 2 occupied with ready
            // 0 gives 0.
            case "AllDriversReady": return ((driverReady[1] != 1 && playerTeamData[1] != null) ||
                                        (driverReady[2] != 1 && playerTeamData[2] != null) ||
                                        (driverReady[3] != 1 && playerTeamData[3] != null)) ? 0 : 1;

            // Inverts the tier, so tier 1 gives 5 and tier 5 gives 1.
            case "RaceSpeed": return 6 - tier;
        }
        
        return base.Contextualise(key);

    }

    /// <summary>
    /// Incoming values are converted with ToFloat, ToInt or ToString. The keys AllDriversReady and
    /// RaceSpeed have no setter here and go to the base ContextSet instead.
    /// </summary>
    public override void ContextSet(string key, object value)
    {
        switch (key)
        {
            case "AICars": aICars = value.ToFloat(); break;
            case "Driver1Ready": driverReady[0] = value.ToInt(); break;
            case "Driver2Ready": driverReady[1] = value.ToInt(); break;
            case "Driver3Ready": driverReady[2] = value.ToInt(); break;
            case "Driver4Ready": driverReady[3] = value.ToInt(); break;
            case "Driver1HCap": driverHCap[0] = value.ToInt(); break;
            case "Driver2HCap": driverHCap[1] = value.ToInt(); break;
            case "Driver3HCap": driverHCap[2] = value.ToInt(); break;
            case "Driver4HCap": driverHCap[3] = value.ToInt(); break;
            case "Driver1Era": driverEra[0] = value.ToString(); break;
            case "Driver2Era": driverEra[1] = value.ToString(); break;
            case "Driver3Era": driverEra[2] = value.ToString(); break;
            case "Driver4Era": driverEra[3] = value.ToString(); break;
            case "Driver1TLA": driverTLA[0] = value.ToString(); break;
            case "Driver2TLA": driverTLA[1] = value.ToString(); break;
            case "Driver3TLA": driverTLA[2] = value.ToString(); break;
            case "Driver4TLA": driverTLA[3] = value.ToString(); break;

            case "ChampionshipLength": championshipLength = value.ToInt(); break;
            case "ChampionshipProgress": championshipProgress = value.ToInt(); break;

            default: base.ContextSet(key, value); break;
        }
    }

    public float AICars { get { return aICars; } set { aICars = value; } }
    public int Driver1Ready { get { return driverReady[0]; } set { driverReady[0] = value; } }
    public int Driver2Ready { get { return driverReady[1]; } set { driverReady[1] = value; } }
    public int Driver3Ready { get { return driverReady[2]; } set { driverReady[2] = value; } }
    public int Driver4Ready { get { return driverReady[3]; } set { driverReady[3] = value; } }

    public int Driver1HCap { get { return driverHCap[0]; } set { driverHCap[0] = value; } }
    public int Driver2HCap { get { return driverHCap[1]; } set { driverHCap[1] = value; } }
    public int Driver3HCap { get { return driverHCap[2]; } set { driverHCap[2] = value; } }
    public int Driver4HCap { get { return driverHCap[3]; } set { driverHCap[3] = value; } }

    public string Driver1Era { get { return driverEra[0]; } set { driverEra[0] = value; } }
    public string Driver2Era { get { return driverEra[1]; } set { driverEra[1] = value; } }
    public string Driver3Era { get { return driverEra[2]; } set { driverEra[2] = value; } }
    public string Driver4Era { get { return driverEra[3]; } set { driverEra[3] = value; } }

    public string Driver1TLA { get { return driverTLA[0]; } set { driverTLA[0] = value; } }
    public string Driver2TLA { get { return driverTLA[1]; } set { driverTLA[1] = value; } }
    public string Driver3TLA { get { return driverTLA[2]; } set { driverTLA[2] = value; } }
    public string Driver4TLA{ get { return driverTLA[3]; } set { driverTLA[3] = value; } }

    public int ChampionshipLength { get { return championshipLength; } set { championshipLength = value; } }
    public int ChampionshipProgress { get { return championshipProgress; } set { championshipProgress = value; } }

    /// <summary>
    /// Same rule as the "AllDriversReady" key in Contextualise; the two should change together.
    /// </summary>
    public int AllDriversReady
    {
        get
        {
            return ((driverReady[1] != 1 && playerTeamData[1] != null) ||
                                        (driverReady[2] != 1 && playerTeamData[2] != null) ||
                                        (driverReady[3] != 1 && playerTeamData[3] != null)) ? 0 : 1;
        }
    }

    public int RaceSpeed { get { return 6 - tier; } }
    public int Laps { get { return laps; } set { laps = value; } }

    /// <summary>
    /// Stays 3 until AdoptChampionshipSettings sets it to the championship's number of tracks.
    /// </summary>
    public int championshipLength = 3;

    /// <summary>
    /// Makes a greedy assignment over up to four rounds. Each round checks every occupied slot that
    /// has no colour yet against every colour left in the palette and takes the single closest pair
    /// overall. That colour is assigned and removed from the palette. Because the comparison is
    /// strict, ties go to the first pair found. If the palette runs out, the remaining slots keep
    /// Color.clear.
    /// </summary>
    public void ComputePlayerColours()
    {
        List<Color> colourOptions = new List<Color>(playerColourOptions);

        // Color.clear marks a slot as unassigned, so clearing the array first keeps colours from a
        // previous call from counting as taken.
        Array.Fill(driverColours, Color.clear);

        for (int i = 0; i < driverColours.Length; i++)
        {
            int bestMatch = -1;
            Color bestColour = Color.clear;
            float bestDist = 1000.0f;

            for (int j = 0; j < driverColours.Length; j++)
            {
                if (driverColours[j] != Color.clear || playerTeamData[j] == null)
                    continue;

                foreach (var c in colourOptions)
                {
                    float d = c.DistanceTo(playerTeamData[j].teamCol1);

                    if (d < bestDist)
                    {
                        bestDist = d;
                        bestMatch = j;
                        bestColour = c;
                    }

                    // The secondary team colour's distance is doubled, so the primary colour wins
                    // unless the secondary match is more than twice as close. For example, a
                    // primary distance of 0.1 beats a secondary distance of 0.08, which counts as
                    // 0.16.
                    d = c.DistanceTo(playerTeamData[j].teamCol2) * 2.0f;

                    if (d < bestDist)
                    {
                        bestDist = d;
                        bestMatch = j;
                        bestColour = c;
                    }
                }
            }

            if (bestMatch >= 0)
            {
                driverColours[bestMatch] = bestColour;
                // Removes the chosen colour so no other slot can receive it in a later round.
                colourOptions.Remove(bestColour);
            }
        }
    }

    /// <summary>
    /// The current track is indexed by CONT.Multiplayer.championshipProgress, not by this object's
    /// own field. That progress must be below the length of trackSequence, or the lookup throws.
    /// </summary>
    public void AdoptChampionshipSettings(WorldEvent_Championship champ)
    {
        championshipLength = champ.trackSequence.Length;
        trackName = champ.trackSequence[CONT.Multiplayer.championshipProgress];
        weather = champ.weather;
        Laps = champ.Laps;

        pitting = champ.pitting;
        fuelUse = champ.fuelUse;
        tyreWear = champ.tyreWear;
        componentWear = champ.componentWear;
        weather = champ.weather;
        aICars = champ.aICars;
        blockLimit = champ.blockLimit;
        tier = champ.tier;
        enableDamage = champ.enableDamage;

        TWK.MPPersistentDamage = champ.accumulateDamage;

        TWK.MPPhysics = (1 - champ.arcadePhysics);

    }

    /// <summary>
    /// Starts a championship from progress 0 and then clears wear and damage. ResetWearAndDamage
    /// can also be called alone to clear only the wear and damage arrays.
    /// </summary>
    public void ResetChampionship()
    {
        cumulativePoints.Reset(0);
        totalScore.Reset(0);
        totalTime.Reset(0.0f);

        championshipProgress = 0;

        ResetWearAndDamage();
        
    }

    public void ResetWearAndDamage()
    {

        engineWear.Reset(0.0f);
        suspensionWear.Reset(0.0f);
        gearboxWear.Reset(0.0f);
        brakesWear.Reset(0.0f);

        frontWingDamage.Reset(0.0f);
        rearWingDamage.Reset(0.0f);
    }


    /// <summary>
    /// This array is indexed by grid slot in raceData.teamsInRace (0 to 9); the arrays below have
    /// one entry per player slot.
    /// </summary>
    public int[] cumulativePoints = new int[10];

    public float[] engineWear = new float[4];
    public float[] suspensionWear = new float[4];
    public float[] gearboxWear = new float[4];
    public float[] brakesWear = new float[4];

    public float[] frontWingDamage = new float[4];
    public float[] rearWingDamage = new float[4];

    public int[] totalScore = new int[4];
    public float[] totalTime = new float[4];

    private void Awake()
    {
        raceType = "Multiplayer";
        tyreWear = 1;
        maxAggression = 0;
        fuelUse = 1;
        laps = 4;
        pitting = 1;
        blockLimit = 1;
        preRacingDrive = 0;
        componentWear = 1;
    }

    [NonSerialized]
    string cardName = "Race_Event_Multiplayer";

    /// <summary>
    /// Plain multiplayer events produce no list cards and report nothing to list;
    /// WorldEvent_Championship overrides this.
    /// </summary>
    public override bool GenerateListCards(RaceEventsList rel, string locationGPTitle)
    {
        return false;
    }

    public override string EventTitle()
    {
        return "[EVENT_MULTIPLAYER]";
    }

    public override string RaceTypeShort() { return "MULTI"; }

    public override int MaxTrophies()
    {
        return 0;
    }

    public override int GetPendingRewardsUpTo(string goalId)
    {
        return 0;
    }

    public override void RefreshDifficulty(GameObject card, GameObject cardEx)
    {
    }

    /// <summary>
    /// The grid is rebuilt as ten slots, and the tyre choices are copied from the scene object
    /// named "RaceData" plus TierName.
    /// </summary>
    public void ChooseAIDrivers()
    {
        raceData.teamsInRace = new TeamData[10];

        RaceData tierRaceData = GameObject.Find("RaceData" + TierName).GetComponent<RaceData>();

        raceData.dryAITyres = tierRaceData.dryAITyres;
        raceData.dryHighFuelAITyres = tierRaceData.dryHighFuelAITyres;
        raceData.wetAITyres = tierRaceData.wetAITyres;

        int teamNum = 0;

        // `ai` counts filled AI slots and `teamNum` walks the tier's teams. A team that belongs to
        // any player is skipped by decrementing `ai`, so that slot is retried with the next team.
        // For example, with one player on tier team 2, slots 0 to 7 get teams 0, 1 and 3 to 8.
        // Index 9 is skipped, so slot 8 gets team 10, which requires the tier list to have at
        // least 11 entries.
        for (int ai = 0; ai < (10 - playerCount); ai++)
        {
            bool success = true;

            for (int p = 0; p < 4; p++)
            {
                if (playerTeamData[p] == tierRaceData.teamsInRace[teamNum]) { success = false; break; }
            }

            if (success)
            {
                raceData.teamsInRace[ai] = tierRaceData.teamsInRace[teamNum];
            }

            teamNum++;
            if (teamNum == 9) teamNum++; // random tier exemption

            if (!success) ai--;
        }

        TWK.RaceData = raceData;

        int i = 0;
        // Occupied slots fill from index 9 downward in slot order, e.g. slots 0 and 2 go to
        // indices 9 and 8.
        for (int p = 0; p < playerCount; p++)
        {
            while (playerTeamData[i] == null) i++;
            raceData.teamsInRace[9 - p] = playerTeamData[i];
            i++;
        }
    }

    /// <summary>
    /// Packs the player slot into the high 16 bits and the points into the low 16, then sorts by
    /// points, highest first. For example, slot 2 with 25 points becomes 131097, and callers decode
    /// it with &gt;&gt; 16 and &amp; 0xFFFF. Points must stay between 0 and 65535 for the packing
    /// to hold, and List.Sort leaves the order of ties unspecified.
    /// </summary>
    public List<int> PlayersSortedByPoints()
    {
        var teamIndices = new List<int>();

        int score = 9;
        for (int p = 0; p < 4; p++)
        {
            if (playerTeamData[p] == null)
                continue;

            // Reads points from index 9 downward per occupied slot, counting only occupied slots,
            // so it matches grid placement.
            teamIndices.Add((p << 16) + cumulativePoints[score--]);
        }

        teamIndices.Sort((p1, p2) => (p2 & 0xFFFF).CompareTo(p1 & 0xFFFF));

        return teamIndices;
    }

    /// <summary>
    /// Uses the same packing as PlayersSortedByPoints, but over all ten grid slots.
    /// </summary>
    public List<int> TeamIndicesSortedByPoints()
    {
        var teamIndices = new List<int>();

        for (int t = 0; t < 10; t++)
        {
            teamIndices.Add((t << 16) + cumulativePoints[t]);
        }

        teamIndices.Sort((p1, p2) => (p2 & 0xFFFF).CompareTo(p1 & 0xFFFF));

        return teamIndices;
    }

    /// <summary>
    /// Sorts the slot indices by their points, highest first, then maps them to
    /// raceData.teamsInRace, so this relies on the grid built by ChooseAIDrivers. The order of tied
    /// teams is unspecified.
    /// </summary>
    public List<TeamData> TeamsSortedByPoints()
    {
        List<int> teamIndices = new List<int>();
        
        for (int t = 0; t < 10; t++)
        {
            teamIndices.Add(t);
        }

        teamIndices.Sort((p1, p2) => cumulativePoints[p2].CompareTo(cumulativePoints[p1]));

        List<TeamData> teamsSorted = new List<TeamData>();

        for (int t = 0; t < 10; t++)
        {
            teamsSorted.Add(raceData.teamsInRace[teamIndices[t]]);
        }

        return teamsSorted;
    }

    /// <summary>
    /// Does nothing without a boxed championship or with more than one player. Otherwise it writes
    /// the championship ID, standings, wear and progress, then calls CareerData.Save.
    /// </summary>
    public void SaveChampProgress()
    {
        if (CONT.Championship == null)
            return;

        if (playerCount > 1) // MP too hard.
            return;

        CareerData.SaveString("ChampInProgress", CONT.Championship.champID);
        CareerData.SaveIntArray("ChampPoints", cumulativePoints);

        CareerData.SaveIntArray("ChampScores", totalScore);
        CareerData.SaveFloatArray("ChampTimes", totalTime);
        CareerData.SaveFloatArray("ChampEngineWear", engineWear);
        CareerData.SaveFloatArray("ChampGearboxWear", gearboxWear);
        CareerData.SaveFloatArray("ChampBrakesWear", brakesWear);
        CareerData.SaveFloatArray("ChampSuspensionWear", suspensionWear);
        CareerData.SaveFloatArray("ChampFrontWingDamage", frontWingDamage);
        CareerData.SaveFloatArray("ChampRearWingDamage", rearWingDamage);

        CareerData.SaveInt("ChampProgress", championshipProgress);

        CareerData.Save("");
    }

    public void LoadChampProgress()
    {
        if (playerCount > 1) // MP too hard.
            return;

        string id = CareerData.LoadString("ChampInProgress", "");
        // Cleared before the search, so a saved ID that matches no championship leaves
        // CONT.Championship null instead of keeping an earlier one.
        CONT.Championship = null;

        foreach (var champ in WorldEventsLibrary.Inst.GetComponentsInChildren<WorldEvent_Championship>())
        {
            if (champ.champID == id)
            {
                CONT.Championship = champ;
                break;
            }
        }

        // With no match, the method returns before loading, and the current arrays and progress
        // stay as they are.
        if (CONT.Championship == null)
            return;

        // The current arrays serve as the defaults, and each field is replaced by the array that
        // LoadIntArray or LoadFloatArray returns.
        cumulativePoints = CareerData.LoadIntArray("ChampPoints", cumulativePoints);

        totalScore = CareerData.LoadIntArray("ChampScores", totalScore);
        totalTime = CareerData.LoadFloatArray("ChampTimes", totalTime);
        engineWear = CareerData.LoadFloatArray("ChampEngineWear", engineWear);
        gearboxWear = CareerData.LoadFloatArray("ChampGearboxWear", gearboxWear);
        brakesWear = CareerData.LoadFloatArray("ChampBrakesWear", brakesWear);
        suspensionWear = CareerData.LoadFloatArray("ChampSuspensionWear", suspensionWear);
        frontWingDamage = CareerData.LoadFloatArray("ChampFrontWingDamage", frontWingDamage);
        rearWingDamage = CareerData.LoadFloatArray("ChampRearWingDamage", rearWingDamage);

        championshipProgress = CareerData.LoadInt("ChampProgress", championshipProgress);
    }
}
