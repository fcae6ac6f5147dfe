/*
 * Acts as the central save and load hub for career progress. Components subscribe to the static
 * saveAllCareerData and loadAllCareerData delegates, and Save and Load fire them around the
 * PlayerFile write or read. RefreshTweaks then rebuilds context state from the loaded data:
 * current race data, player team, standings, upgrades and season progress. Values are stored as
 * strings under keys prefixed by the static id, with multi-field records joined by '|' and arrays
 * by ','. Awake must run before Save, Load or RefreshTweaks, because these read the static inst
 * and fire the delegates without null checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using UnityEngine;

public class CareerData : MonoBehaviour
{
    /// <summary>
    /// These are multicast events. Each subscriber writes or reads its own keys when Save or Load
    /// fires them.
    /// </summary>
    public static CareerData.ManageCareerData saveAllCareerData;
    public static CareerData.ManageCareerData loadAllCareerData;
    /// <summary>
    /// Fired after a load and tweak refresh finish. It may be null, so callers invoke it with a
    /// null check.
    /// </summary>
    public static CareerData.ManageCareerData postCareerLoad;

    [Header("Career Data")]
    public static string id = "Career1";

    /// <summary>
    /// Written under STATEID on save and read back in LoadCareerData.
    /// </summary>
    public string saveState = "DEFAULT";
    /// <summary>
    /// One builder is shared by the static save helpers, and each helper clears it before use.
    /// </summary>
    private static StringBuilder stringBuilder = new StringBuilder();

    public static CareerData inst;

    /// <summary>
    /// Holds the split record from the most recent LoadObjects call and is overwritten by each
    /// call.
    /// </summary>
    public static string[] loadedObjects;
    private void OnDestroy()
    {
        // Only the instance that is still inst detaches its handlers. Awake reassigns inst on
        // every instance, so the last one to wake holds it.
        if (inst == this)
        {
            saveAllCareerData -= new CareerData.ManageCareerData(SaveCareerData);
            loadAllCareerData -= new CareerData.ManageCareerData(LoadCareerData);
        }
    }
    private void Awake()
    {
        inst = this;
        // The file is read before the load event fires, so every subscriber sees stored values.
        PlayerFile.Load();

        saveAllCareerData += new CareerData.ManageCareerData(SaveCareerData);
        loadAllCareerData += new CareerData.ManageCareerData(LoadCareerData);
        // No null check is needed here because this instance has just subscribed.
        loadAllCareerData();
        postCareerLoad?.Invoke();
    }
    public static void Save(string stateID = "")
    {
        // An empty stateID keeps the previous saveState.
        if (stateID != "")
        {
            inst.saveState = stateID;
        }
        Debug.Log("SAVE AS [" + inst.saveState + "]");
        SaveString("STATEID", inst.saveState);

        // Subscribers write their keys before PlayerFile.Save flushes. Reversing these steps would
        // persist the previous values.
        saveAllCareerData();
        PlayerFile.Save();

        RefreshTweaks();
    }
    public static void Load()
    {
        Debug.Log("Loading " + id);
        PlayerFile.Load();

        loadAllCareerData();
        // Raises the league number to topLeagueReady if the save holds a lower one.
        if(TWK.LeagueNumber < EarlyAccessManager.topLeagueReady)
        {
            TWK.LeagueNumber = EarlyAccessManager.topLeagueReady;
        }
        RefreshTweaks();
        postCareerLoad?.Invoke();
    }
    static void FixBrokenSaves()
    {
        // In each tier, a body shell of 0 is replaced with that tier's fixed default before the
        // progress repair runs.
        if(CONT.TierF4.installedBodyShell == 0)
        {
            CONT.TierF4.installedBodyShell = 3;
        }
        if (CONT.TierF3.installedBodyShell == 0)
        {
            CONT.TierF3.installedBodyShell = 6;
        }
        if (CONT.TierF2.installedBodyShell == 0)
        {
            CONT.TierF2.installedBodyShell = 9;
        }
        if (CONT.TierF1.installedBodyShell == 0)
        {
            CONT.TierF1.installedBodyShell = 12;
        }
        CONT.TierF1.FixBrokenProgress();
        CONT.TierF2.FixBrokenProgress();
        CONT.TierF3.FixBrokenProgress();
        CONT.TierF4.FixBrokenProgress();
        CONT.TierF5.FixBrokenProgress();

        // These camera tweaks are reset to 0 on every refresh, whatever the save contained.
        TWK.PredictiveCamera = 0;
        TWK.PredictiveCameraMP2 = 0;
        TWK.PredictiveCameraMP3 = 0;
        TWK.PredictiveCameraMP4 = 0;
    }
    public static void RefreshTweaks()
    {
        //Appearance refresh
        ProfileCustomiser.RefreshAppearanceCode();

        //League Refresh
        WorldEventsLibrary.Inst.BuildLib();
        FixBrokenSaves();
        // Finds the race data by GameObject name, "RaceData" plus the league. If no object has
        // that name, the GetComponent call throws.
        RaceData raceData = (GameObject.Find("RaceData" + TWK.League)).GetComponent<RaceData>();
        TWK.RaceData = raceData;
        TWK.PlayerTeamData = raceData.teamsInRace.Find(TWK.TeamName);
        Context.Box("PlayerTeam", TWK.PlayerTeamData);
        TWK.RaceData.CalculateChampOrder();

        //Career Refresh

        Context.Box("Goals", ContextBox.Get("Goals" + TWK.League).unboxed);


        // A position is only computed once at least one grand prix in the current tier is
        // complete. Otherwise the text is "-".
        if (WorldEventsLibrary.GetCurrentTierGPCompleteCount() > 0)
        {
            // Sorts a copy, so the race's own team order is left untouched.
            List<TeamData> leaderboard = new List<TeamData>(raceData.teamsInRace);
            leaderboard.Sort(TeamData.ByChampionshipPoints);
            int pos = 1;
            // Counts the teams ahead of the player. If two teams outrank the player, pos ends at 3
            // and the text becomes "3" plus its ordinal suffix. If the player team is absent, pos
            // ends one past the team count.
            foreach (TeamData team in leaderboard)
            {
                if (team == TWK.PlayerTeamData)
                {
                    break;
                }
                pos += 1;
            }
            TWK.TeamChampPos = pos.ToString() + pos.Ordinal();
        }
        else
        {
            TWK.TeamChampPos = "-";
        }


        // Requires at least ten teams in the race. This rebinds the player's team to index 9 and
        // re-boxes "PlayerTeam", replacing the value boxed above.
        CastList.inst.thePlayer.teamData = TWK.RaceData.teamsInRace[9];
        BaseContext.registry["PlayerTeam"] = CastList.inst.thePlayer.teamData;
        Context.Box("PlayerTeam", CastList.inst.thePlayer.teamData);
        TWK.MinionsAvailBusy = (TWK.MinionsAvail.ToString() + "/" + TWK.MinionsBusy.ToString());

        SetGelDotVisByInputController.RefreshHintTwk();

        // These registry keys are built from the league name, so each league must have registered
        // its upgrades and tier under those names.
        Context.Box("Upgrades", BaseContext.registry[TWK.League + "Upgrades"]);
        Context.Box("UpgradePreview", BaseContext.registry["PreviewUpgrades"]);
        Context.Box("Tier", BaseContext.registry["Tier" + TWK.League]);

        // Rival progress that is out of range or NaN is reset to the midpoint, 0.5, before it is
        // published.
        if (CONT.Tier.rivalProgress > 1f || CONT.Tier.rivalProgress < 0f || float.IsNaN(CONT.Tier.rivalProgress))
        {
            CONT.Tier.rivalProgress = 0.5f;
        }
        TWK.SeasonProgressFrac = Mathf.Clamp01(CONT.Tier.rivalProgress);
        // Shows progress within the current season: seasonProgress 7 with seasonLength 5 gives
        // "2/5".
        TWK.SeasonProgress = ((CONT.Tier.seasonProgress % CONT.Tier.seasonLength).ToString() + "/" + CONT.Tier.seasonLength.ToString());

        UpgradeTree.inst.RefreshTweaks();

        CastList.inst.thePlayer.helmetIndex = TWK.ProfileHelmet;

        //race event refresh
        WorldEventsLibrary.RefreshTweaks();
        // Rebuilds the current world event from the last event key once the event library has
        // refreshed.
        CONT.WorldEvent = WorldEventsLibrary.GetWorldEvent(TWK.LastEventKeyId);

        int suitColA = TWK.ProfileCarColIndexA;
        int suitColB = TWK.ProfileCarColIndexB;
        // Sets driver clothing colours from the tier's suit colour indices into the livery table.
        PlayerAttireTable.inst.SetDriverClothingColours(CarColourTable.inst.liveryColours[CONT.Tier.suitColA], CarColourTable.inst.liveryColours[CONT.Tier.suitColB], null);

        TWK.RunningOnMobile = (MyExtensions.RunningOnMobile() ? 1 : 0);
    }
    private void LoadCareerData()
    {
        Debug.Log("LOADING ALL LEAGUE DATA");
        saveState = LoadString("STATEID", "DEFAULT");
        // Each team has three records, suffixed A, B and C, keyed by race name plus team name. The
        // field order in each must match SaveCareerData.
        foreach (RaceData raceData in RaceData.all)
        {
            foreach (TeamData teamData in raceData.teamsInRace)
            {
                // If a stored record is shorter than the field list, the missing trailing fields
                // keep their current values.
                LoadObjects(raceData.name + teamData.teamName + "A", ref teamData.championshipPoints, ref teamData.wins, ref teamData.podiums, ref teamData.winnings, ref teamData.lastResult);
                LoadObjects(raceData.name + teamData.teamName + "B", ref teamData.driver.unlockedHeadToHead);
                LoadObjects(raceData.name + teamData.teamName + "C", ref teamData.prevResult,  ref teamData.lastTyreStrat, ref teamData.banLength, ref teamData.driver.happiness);
            }
        }
    }
    /// <summary>
    /// Reads the stored value, or the default when none exists, and pushes it into the tweak table.
    /// The Save*Tweak methods do the reverse, with fallbacks of "", 0 and 0f.
    /// </summary>
    public static void LoadStringTweak(string s, string def)
    {
        Tweaks.SetString(s, LoadString(s, def));
    }
    public static void LoadIntTweak(string s, int def)
    {
        Tweaks.SetInt(s, LoadInt(s, def));
    }
    public static void LoadFloatTweak(string s, float def)
    {
        Tweaks.SetFloat(s, LoadFloat(s, def));
    }
    public static void SaveStringTweak(string s)
    {
        SaveString(s, Tweaks.AsString(s, ""));
    }
    public static void SaveIntTweak(string s)
    {
        SaveInt(s, Tweaks.AsInt(s, 0));
    }
    public static void SaveFloatTweak(string s)
    {
        SaveFloat(s, Tweaks.AsFloat(s, 0f));
    }
    private void SaveCareerData()
    {
        foreach (RaceData raceData in RaceData.all)
        {
            foreach (TeamData teamData in raceData.teamsInRace)
            {
                SaveObjects(raceData.name + teamData.teamName + "A", teamData.championshipPoints, teamData.wins, teamData.podiums, teamData.winnings, teamData.lastResult);
                SaveObjects(raceData.name + teamData.teamName + "B", teamData.driver.unlockedHeadToHead);
                SaveObjects(raceData.name + teamData.teamName + "C", teamData.prevResult, teamData.lastTyreStrat, teamData.banLength, teamData.driver.happiness);
            }
        }
    }


    public static string LoadString(string tag, string def)
    {
        // The key actually stored is id + tag, so every tag is scoped to the current career id.
        if (PlayerFile.HasKey(id + tag))
        {
            return PlayerFile.GetString(id + tag);
        }
        return def;
    }
    public static int LoadInt(string tag, int def)
    {
        if (PlayerFile.HasKey(id + tag))
        {
            return PlayerFile.GetInt(id + tag);
        }
        return def;
    }
    public static float LoadFloat(string tag, float def)
    {
        if (PlayerFile.HasKey(id + tag))
        {
            return PlayerFile.GetFloat(id + tag);
        }
        return def;
    }
    public static void LoadObjects<A>(string tag, ref A a)
    {
        // An empty or absent record leaves every ref untouched.
        string value = LoadString(tag, "");
        if (value == "") return;
        loadedObjects = value.Split("|"[0]);
        // The first field is always converted, using the TypeConverter that TypeDescriptor returns
        // for the target type.
        a = (A)TypeDescriptor.GetConverter(typeof(A)).ConvertFromString(loadedObjects[0]);
    }
    public static void LoadObjects<A, B>(string tag, ref A a, ref B b)
    {
        string value = LoadString(tag, "");
        if (value == "") return;
        loadedObjects = value.Split("|"[0]);
        int len = loadedObjects.Length;
        a = (A)TypeDescriptor.GetConverter(typeof(A)).ConvertFromString(loadedObjects[0]);
        // Later fields are only assigned when the record holds that many parts, so older records
        // with fewer fields still load.
        if (len > 1)
        {
            b = (B)TypeDescriptor.GetConverter(typeof(B)).ConvertFromString(loadedObjects[1]);
        }
    }
    public static void LoadObjects<A, B, C>(string tag, ref A a, ref B b, ref C c)
    {
        string value = LoadString(tag, "");
        if (value == "") return;
        loadedObjects = value.Split("|"[0]);
        int len = loadedObjects.Length;
        a = (A)TypeDescriptor.GetConverter(typeof(A)).ConvertFromString(loadedObjects[0]);
        if (len > 1)
        {
            b = (B)TypeDescriptor.GetConverter(typeof(B)).ConvertFromString(loadedObjects[1]);
        }
        if (len > 2)
        {
            c = (C)TypeDescriptor.GetConverter(typeof(C)).ConvertFromString(loadedObjects[2]);
        }
    }
    public static void LoadObjects<A, B, C, D>(string tag, ref A a, ref B b, ref C c, ref D d)
    {
        string value = LoadString(tag, "");
        if (value == "") return;
        loadedObjects = value.Split("|"[0]);
        int len = loadedObjects.Length;
        a = (A)TypeDescriptor.GetConverter(typeof(A)).ConvertFromString(loadedObjects[0]);
        if (len > 1)
        {
            b = (B)TypeDescriptor.GetConverter(typeof(B)).ConvertFromString(loadedObjects[1]);
        }
        if (len > 2)
        {
            c = (C)TypeDescriptor.GetConverter(typeof(C)).ConvertFromString(loadedObjects[2]);
        }
        if (len > 3)
        {
            d = (D)TypeDescriptor.GetConverter(typeof(D)).ConvertFromString(loadedObjects[3]);
        }
    }
    public static void LoadObjects<A, B, C, D, E>(string tag, ref A a, ref B b, ref C c, ref D d, ref E e)
    {
        string value = LoadString(tag, "");
        if (value == "") return;
        loadedObjects = value.Split("|"[0]);
        int len = loadedObjects.Length;
        a = (A)TypeDescriptor.GetConverter(typeof(A)).ConvertFromString(loadedObjects[0]);
        if (len > 1)
        {
            b = (B)TypeDescriptor.GetConverter(typeof(B)).ConvertFromString(loadedObjects[1]);
        }
        if (len > 2)
        {
            c = (C)TypeDescriptor.GetConverter(typeof(C)).ConvertFromString(loadedObjects[2]);
        }
        if (len > 3)
        {
            d = (D)TypeDescriptor.GetConverter(typeof(D)).ConvertFromString(loadedObjects[3]);
        }
        if (len > 4)
        {
            e = (E)TypeDescriptor.GetConverter(typeof(E)).ConvertFromString(loadedObjects[4]);
        }
    }
    public static void LoadObjects<A, B, C, D, E, F>(string tag, ref A a, ref B b, ref C c, ref D d, ref E e, ref F f)
    {
        string value = LoadString(tag, "");
        if (value == "") return;
        loadedObjects = value.Split("|"[0]);
        int len = loadedObjects.Length;
        a = (A)TypeDescriptor.GetConverter(typeof(A)).ConvertFromString(loadedObjects[0]);
        if (len > 1)
        {
            b = (B)TypeDescriptor.GetConverter(typeof(B)).ConvertFromString(loadedObjects[1]);
        }
        if (len > 2)
        {
            c = (C)TypeDescriptor.GetConverter(typeof(C)).ConvertFromString(loadedObjects[2]);
        }
        if (len > 3)
        {
            d = (D)TypeDescriptor.GetConverter(typeof(D)).ConvertFromString(loadedObjects[3]);
        }
        if (len > 4)
        {
            e = (E)TypeDescriptor.GetConverter(typeof(E)).ConvertFromString(loadedObjects[4]);
        }
        if (len > 5)
        {
            f = (F)TypeDescriptor.GetConverter(typeof(F)).ConvertFromString(loadedObjects[5]);
        }
    }

    public static void SaveString(string tag, string val)
    {
        PlayerFile.SetString(id + tag, val);
    }
    public static void SaveObject(string tag, object val)
    {
        // Stores the value's ToString, which the converters in LoadObjects must be able to parse
        // back.
        SaveString(tag, val.ToString());
    }
    public static void SaveObjects(string tag, params object[] vals)
    {
        // Joins the values with '|', so (12, 3, 1) becomes "12|3|1". A value whose text contains
        // '|' would shift the following fields on load.
        stringBuilder.Clear();

        for (int i = 0; i < vals.Length; i++)
        {
            if (i > 0)
            {
                stringBuilder.Append("|");
            }
            stringBuilder.Append(vals[i]);
        }
        SaveString(tag, stringBuilder.ToString());
    }
    public static void SaveInt(string tag, int val)
    {
        PlayerFile.SetInt(id + tag, val);
    }
    public static void SaveFloat(string tag, float val)
    {
        PlayerFile.SetFloat(id + tag, val);
    }
    public static void SaveIntArray(string tag, int[] vals)
    {
        stringBuilder.Clear();

        for (int i = 0; i < vals.Length; i++)
        {
            if (i > 0)
            {
                stringBuilder.Append(",");
            }
            stringBuilder.Append(vals[i]);
        }
        SaveString(tag, stringBuilder.ToString());
    }
    public static int[] LoadIntArray(string tag, int[] def)
    {
        // Empty or absent input returns def unchanged.
        string toParse = LoadString(tag, "");
        if (toParse.Length == 0)
        {
            return def;
        }

        string[] strs = toParse.Split(',');
        int[] vals = new int[strs.Length];

        for (int i = 0; i < strs.Length; i++)
        {
            // Entries that fail to parse become 0, so "4,x,7" loads as [4, 0, 7].
            int.TryParse(strs[i], out vals[i]);
        }

        return vals;
    }

    public static void SaveFloatArray(string tag, float[] vals)
    {
        stringBuilder.Clear();

        for (int i = 0; i < vals.Length; i++)
        {
            if (i > 0)
            {
                stringBuilder.Append(",");
            }
            // Invariant culture keeps the decimal separator a period in every locale, matching the
            // parse in LoadFloatArray.
            stringBuilder.Append(vals[i].ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        SaveString(tag, stringBuilder.ToString());
    }
    public static float[] LoadFloatArray(string tag, float[] def)
    {
        string toParse = LoadString(tag, "");
        if (toParse.Length == 0)
        {
            return def;
        }

        string[] strs = toParse.Split(',');
        float[] vals = new float[strs.Length];

        for (int i = 0; i < strs.Length; i++)
        {
            // Parses with the same invariant culture. Entries that fail to parse become 0.
            System.Single.TryParse(strs[i], System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out vals[i]);
        }

        return vals;
    }

    /// <summary>
    /// This is the signature shared by the three static career events.
    /// </summary>
    public delegate void ManageCareerData();
}
