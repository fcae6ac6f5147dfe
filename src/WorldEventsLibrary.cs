/*
 * Builds and serves the world-event registry. BuildLib walks child objects arranged as country,
 * then tier, then events, listing each tier's GP keys and caching every WorldEvent under a
 * "country.tier.RaceType" key it also writes into the event. Progress records share those keys,
 * are created lazily by GetProgress, and are saved and loaded as JSON through CareerData callbacks
 * hooked in OnEnable. RefreshTweaks recomputes per-tier trophy totals. Static helpers go through
 * Inst, so Awake must have run, and the GP helpers also need BuildLib.
 */
using System.Collections.Generic;
using UnityEngine;
using Rewired;
using UnityEngine.Events;
using System;
using TMPro;
using UnityEngine.UI;

[System.Serializable]
public class EventGoal
{
    public string id;
    public string desc;
    public int trophies;
    public int bux;
    public int[] buxByTier;
    public string bonusTweak;
    public int levelUp = 0;

    /// <summary>
    /// Picks the buxByTier entry at the current league number, so the array needs an entry at that
    /// index.
    /// </summary>
    public int BuxWithBonus
    {
        get
        {
            return buxByTier[TWK.LeagueNumber];
        }
    }
}

public class WorldEventsLibrary : MonoBehaviour
{
    public static WorldEventsLibrary Inst;
    /// <summary>
    /// Keyed by event keyId; entries are added lazily by GetProgress and replaced wholesale on
    /// load.
    /// </summary>
    [HideInInspector]
    public Dictionary<string, WEProgress> progress = new Dictionary<string, WEProgress>();
    /// <summary>
    /// Keys "F1" to "F5", each holding a list of GP event keys for that tier, filled by BuildLib.
    /// </summary>
    [HideInInspector]
    public Dictionary<string, List<string>> gpEventsPerTier;
    public Dictionary<string,WorldEvent> worldEventsCache = new Dictionary<string, WorldEvent>();

    [Header("Max event trophies")]
    public int GPMaxTrophies =5;
    public int TTMaxTrophies = 5;
    public int ELMaxTrophies = 2;
    public int CHMaxTrophies = 3;
    public int MIMaxTrophies = 3;
    public int RIMaxTrophies = 2;

    [Header("Total Trophies For Next Tier")]
    public int trophiesF5ToF4;
    public int trophiesF4ToF3;
    public int trophiesF3ToF2;
    public int trophiesF2ToF1;

    [Header("Goals")]
    public EventGoal[] goals;

    /// <summary>
    /// Static, so it is shared across instances; Awake resets it so a new library instance rebuilds
    /// once.
    /// </summary>
    public static bool libBuilt=false;

    [Header("Difficulty Icons and Colours")]
    public Color[] difficultyColours;
    public Sprite[] difficultyIcons;

    public void Awake()
    {
        Inst = this;
        Debug.Log("WEL: Inst set");

        libBuilt = false;
    }

    private void OnEnable()
    {
        // Subscribed on enable and removed in OnDisable, so saving and loading only reach an
        // enabled library.
        CareerData.saveAllCareerData += SaveCareerData;
        CareerData.loadAllCareerData += LoadCareerData;
    }

    public void BuildLib()
    {
        if (libBuilt)
        {
            return;
        }
        libBuilt = true;

        Debug.Log("WEL: BuildLib");

        gpEventsPerTier = new Dictionary<string, List<string>>();
        var F1 = new List<string>();
        var F2 = new List<string>();
        var F3 = new List<string>();
        var F4 = new List<string>();
        var F5 = new List<string>();

        gpEventsPerTier.Add("F1", F1);
        gpEventsPerTier.Add("F2", F2);
        gpEventsPerTier.Add("F3", F3);
        gpEventsPerTier.Add("F4", F4);
        gpEventsPerTier.Add("F5", F5);

        // GP counts are rebuilt from zero on each build, and each tier's count rises once per tier
        // object holding a WorldEvent_GP. RefreshTweaks later resets these totals and overwrites
        // them with trophy sums.
        CONT.OtherTier(5).gpTrophiesTotal = 0;
        CONT.OtherTier(4).gpTrophiesTotal = 0;
        CONT.OtherTier(3).gpTrophiesTotal = 0;
        CONT.OtherTier(2).gpTrophiesTotal = 0;
        CONT.OtherTier(1).gpTrophiesTotal = 0;

        foreach (Transform ch in transform)
        {
            string country = ch.gameObject.name;
            foreach (Transform chCh in ch)
            {
                var t = chCh as Component;
                string tier = t.gameObject.name;
                // Only the first GP event under a tier object is listed, and only if it is on an
                // active object. The tier name must be one of the five keys added above, or the
                // indexer throws.
                var gpe = t.GetComponentInChildren<WorldEvent_GP>();
                if(gpe != null)
                {
                    gpEventsPerTier[tier].Add(GetKey(country, tier, gpe));

                    CONT.OtherTier(tier).gpTrophiesTotal++;
                }

            }
        }

        worldEventsCache = new Dictionary<string, WorldEvent>();

        foreach (Transform ch1 in transform)
        {
            string country = ch1.gameObject.name;
            foreach (Transform ch2 in ch1)
            {
                var t = ch2 as Component;
                string tier = t.gameObject.name;
                //some events are under dynamic content
                WorldEvent[] events = t.GetComponentsInChildren<WorldEvent>(true);
                for(int i=0;i< events.Length; i++)
                {
                    events[i].countryId = country;
                    events[i].keyId = GetKey(country, tier,events[i]);

                    worldEventsCache[events[i].keyId] = events[i];
                }
            }
        }
    }

    public string GetKey(string country,string tier)
    {
        return country + "." + tier ;
    }
    /// <summary>
    /// Example: country "CountryA", tier "F3" and an event whose RaceType is "Checkpoint" give
    /// "CountryA.F3.Checkpoint".
    /// </summary>
    public string GetKey(string country, string tier,WorldEvent worldEvent)
    {
        return GetKey(country, tier) + "." + worldEvent.RaceType;
    }

    public WEProgress GetProgress(WorldEvent worldEvent)
    {
        if(worldEvent == null)
        {
            return null;
        }

        WEProgress wep = null;

        // Asking for progress creates and stores an empty record, so even read-only lookups add
        // entries that will be saved.
        if (!progress.ContainsKey(worldEvent.keyId))
        {
            wep = new WEProgress(worldEvent);
            progress[wep.keyId] = wep;
        }
        else
        {
            wep = progress[worldEvent.keyId];
        }

        return wep;
    }

    public WEProgress GetProgress(string keyId)
    {
        WEProgress wep = null;

        if (!progress.ContainsKey(keyId))
        {
            // Same lazy creation for a key with no event object, using the parameterless
            // constructor.
            wep = new WEProgress();
            wep.keyId = keyId;

            progress[wep.keyId] = wep;
        }
        else
        {
            wep = progress[keyId];
        }

        return wep;
    }

    private void OnDisable()
    {
        CareerData.saveAllCareerData -= SaveCareerData;
        CareerData.loadAllCareerData -= LoadCareerData;
    }

    public void SaveCareerData()
    {
        string jsonString = "";

        // The whole dictionary is serialised into one string under the WorldEvents career state
        // name.
        jsonString = progress.ToJSON();

        CareerData.SaveString(CareerState.WorldEvents.ToString(), jsonString);

        string ddf = CareerData.LoadString(CareerState.WorldEvents.ToString(),"");
    }

    public void LoadCareerData()
    {
        Debug.Log("WEL: LoadCareerData for["+ CareerData.id + CareerState.WorldEvents.ToString() + "] . Inst:" + ((Inst==null)?"Null":"Ok"));

        string jsonString = CareerData.LoadString(CareerState.WorldEvents.ToString(), "");

        // Cleared first so that a failed parse, which is only logged, leaves an empty dictionary
        // rather than stale data.
        progress.Clear();

        try
        {
            progress.FromJSON(jsonString);
        }
        catch (Exception e)
        {
            Debug.LogException(e,this);
        }

        if (progress == null)
        {
            progress = new Dictionary<string, WEProgress>();
        }
    }

    public static void RefreshTweaks()
    {
        // These two counts are set even without a library, since those helpers return 0 when Inst
        // is null.
        TWK.GPEventsInSeason = GetCurrentTierGPCount();
        TWK.GPEventsInSeasonComplete = GetCurrentTierGPCompleteCount();
        
        if (Inst != null)
        {
            // Tiers 1 to 5 are zeroed before summing because the totals accumulate across
            // countries with +=.
            for(int i=1;i<=5;i++)
            {
                CONT.OtherTier(i).trophiesComplete = 0;
                CONT.OtherTier(i).trophiesTotal = 0;

                CONT.OtherTier(i).gpTrophiesComplete = 0;
                CONT.OtherTier(i).gpTrophiesTotal = 0;
            }

            foreach (Transform ch in Inst.transform)
            {
                string country = ch.gameObject.name;
                foreach (Transform chCh in ch)
                {
                    var t = chCh as Component;
                    string tier = t.gameObject.name;

                    if (tier == "Champ")    //not counted in trophies
                    {
                        continue;
                    }


                    // Without the includeInactive flag only events on active objects count, unlike
                    // in BuildLib's cache pass.
                    WorldEvent[] events = t.GetComponentsInChildren<WorldEvent>();

                    int max = 0;
                    int completed = 0;

                    int maxGP = 0;
                    int completedGP = 0;

                    for (int i = 0; i < events.Length; i++)
                    {
                        completed += events[i].CurrentTrophies();
                        max += events[i].MaxTrophies();

                        // GP sums come only from events whose RaceType is "NormalRace".
                        if (events[i].RaceType == "NormalRace")
                        {
                            completedGP += events[i].CurrentTrophies();
                            maxGP += events[i].MaxTrophies();
                        }
                    }

                    // Example: events at 2 of 5 and 1 of 3 trophies give TrophiesDisplay "3/8" and
                    // TrophiesAllComplete 0.
                    Tweaks.SetInt(country + "_" + tier + "_TrophiesComplete", completed);
                    Tweaks.SetInt(country + "_" + tier + "_TrophiesTotal", max);
                    Tweaks.SetString(country + "_" + tier + "_TrophiesDisplay", completed.ToString() + "/" + max.ToString());
                    Tweaks.SetInt(country + "_" + tier + "_TrophiesAllComplete", completed == max ? 1 : 0);

                    CONT.OtherTier(tier).trophiesComplete += completed;
                    CONT.OtherTier(tier).trophiesTotal += max;

                    CONT.OtherTier(tier).gpTrophiesComplete += completedGP;
                    CONT.OtherTier(tier).gpTrophiesTotal += maxGP;
                }
            }
        }
    }

    public void DebugPrintGPEvents()
    {
        foreach(var kvp in gpEventsPerTier)
        {
            string str = "";
            for (int i = 0; i < kvp.Value.Count; i++)
            {
                str += kvp.Value[i] + ",";
            }

            Debug.Log(kvp.Key + ":: " + str); 
        }
    }

    //=============
    // Event Access Helpers
    //=============

    public static void SetComplete(WorldEvent we,bool completed)
    {
        // Trophy totals are recomputed after each change so the tweaks match the new state.
        if(we==null)
        {
            return;
        }
        
        Inst.GetProgress(we).completed = completed;

        RefreshTweaks();
    }

    public static bool GetComplete(WorldEvent we)
    {
        if (we == null)
        {
            return false;
        }
        // Creates a progress record if none exists yet.
        return Inst.GetProgress(we).completed;
    }

    public static void SetStarted(WorldEvent we)
    {
        if (we == null)
        {
            return;
        }
        Inst.GetProgress(we).started = true;
    }

    public static WorldEvent GetWorldEvent(string keyId)
    {
        // Returns null when no library exists or when BuildLib has not cached the key.
        if(Inst == null)
        {
            return null;
        }

        if(!Inst.worldEventsCache.ContainsKey(keyId))
        {
            return null;
        }

        return Inst.worldEventsCache[keyId];
    }

    //============== GOALS ============================

    public static EventGoal GetGoalById(string id)
    {
        // A linear search returns the first goal whose id matches, and null when none matches or
        // no goals are set.
        if(Inst.goals == null)
        {
            return null;
        }
        for(int i=0;i<Inst.goals.Length;i++)
        {
            if(Inst.goals[i].id.Equals(id))
            {
                return Inst.goals[i];
            }
        }
        return null;
    }


    public static int GetGoalBux(string id)
    {
        var goal = GetGoalById(id);
        if(goal==null)
        {
            // Unknown goal ids are logged and pay 0.
            Debug.LogWarning("GetGoalBux: Invalid goal["+id+"]");
            return 0;
        }

        return goal.BuxWithBonus;
    }

    //============== GP RELATED ============================

    public static bool CurrentTierGPComplete()
    {
        // Reads the current league's list; an empty list returns true because nothing in it is
        // uncompleted.
        var gpList = Inst.gpEventsPerTier[TWK.League];
        for (int i = 0; i < gpList.Count; i++)
        {
            string key = gpList[i];
            if (!Inst.progress.ContainsKey(key))
            {
                return false; //not complete if none of the events are there yet
            }

            if (!Inst.progress[key].completed)
            {
                return false; //not complete if any uncompleted
            }
        }
        return true; //complete -- because there were no uncompleted
    }

    public static void ClearAllCurrentTierGPProgress()
    {
        var gpList = Inst.gpEventsPerTier[TWK.League];
        for (int i = 0; i < gpList.Count; i++)
        {
            string key = gpList[i];
            if (Inst.progress.ContainsKey(key))
            {
                // Only existing records are reset, and Clear keeps their times; totals are
                // recomputed afterwards.
                Inst.progress[key].Clear();//remove from completed progress 
            }
        }

        RefreshTweaks();
    }

    public static void CompleteAllCurrentTierGPProgress()
    {
        var gpList = Inst.gpEventsPerTier[TWK.League];
        for (int i = 0; i < gpList.Count; i++)
        {
            string key = gpList[i];
            // Creates records where missing; unlike clearing, this does not call RefreshTweaks.
            Inst.GetProgress(key).completed = true;
        }
    }

    public static int GetCurrentTierGPCompleteCount()
    {
        if (Inst == null)
        {
            Debug.LogError("WEL:... Inst null");
            return 0;
        }
        if (Inst.progress==null)
        {
            Debug.LogError("WEL:... Inst.progress null");
            return 0;
        }

        int complete = 0;
        var gpList = Inst.gpEventsPerTier[TWK.League];
        for (int i = 0; i < gpList.Count; i++)
        {
            string key = gpList[i];
            // Keys with no record count as not complete.
            if (Inst.progress.ContainsKey(key) && Inst.progress[key].completed)
            {
                complete++;
            }
        }
        return complete;
    }


    public static int GetCurrentTierGPCount()
    {
        if (Inst == null)
        {
            Debug.LogError("WEL:... Inst null");
            return 0;
        }
        if (Inst.gpEventsPerTier == null)
        {
            Debug.LogError("WEL:... Inst.gpEventsPerTier null");
            return 0;
        }
        if (Inst.gpEventsPerTier[TWK.League] == null)
        {
            Debug.LogError("WEL:... Inst.gpEventsPerTier[TWK.League] null");
            return 0;
        }

        var gpList = Inst.gpEventsPerTier[TWK.League];
        return gpList.Count;
    }

    public static string GetRandomUncompleteGP()
    {
        var gpList = Inst.gpEventsPerTier[TWK.League];

        List<string> uncompleted = new List<string>();

        for(int i=0;i< gpList.Count; i++)
        {
            string key = gpList[i];
            // Going through GetProgress creates a record for every listed key that lacks one.
            if(!Inst.GetProgress(key).completed)
            {
                uncompleted.Add(key);
            }
        }

        // Returns an empty string when every GP in the tier is complete.
        if(uncompleted.Count==0)
        {
            return "";
        }

        // Random.Range with integers excludes the maximum, so the index lies between 0 and
        // Count-1.
        int index = UnityEngine.Random.Range(0, uncompleted.Count);

        return uncompleted[index];
    }

    //============== LEAGUE RELATED ============================   
    public static int GetTrophiesInLeagueNeededForProgress()
    {
        if(Inst==null)
        {
            return 0;
        }
        // Each league returns the trophy total set for moving up to the next league; F1, any other
        // league and a missing library give 0.
        switch (TWK.League)
        {
            case "F5":
                return Inst.trophiesF5ToF4;
            case "F4":
                return Inst.trophiesF4ToF3;
            case "F3":
                return Inst.trophiesF3ToF2;
            case "F2":
                return Inst.trophiesF2ToF1;
            case "F1":
                return 0;
            default:
                return 0;
        }
    }
}
