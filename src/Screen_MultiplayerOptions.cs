using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using Rewired;

// Second level of menus
public class Screen_MultiplayerOptions : MonoBehaviour
{

    public Animator globeEntryAnim;
    public Animator globeLocationAnim;
    public TMP_Text locationName;
    public GameObject flagParent;
    public GameObject videoList;
    public GameObject videoTV;
    public RaceEventsList raceEventsList;
    public GameObject standingsTable;
    public GameObject standingsEntry;
    public GameObject aiStandingsEntry;
    public TMP_Text raceCounter;
    public Sprite champSprite;
    public GlobeLocation[] locations;
    int visibleTrophy = -1;

    public static int selectedLocation = 0;

    public UIMinimapHelper minimapHelper;

    public Animator champButton;
    public Animator customButton;

    public TMP_Text champTitle;

    int lapsChangeRate = 0;
    float lapsChangeDelay = 0f;

    WorldEvent_Championship thisLocationChamp;

    MeshFilter trophyMF;

    private void Awake()
    {
        selectedLocation = TWK.DefaultChamp;
        raceEventsList.selectCallback = SelectCard;
    }

    private void SelectCard(RaceEventsListCard card)
    {
        WorldEvent worldEvent = card.worldEvent;
        CONT.Championship = (WorldEvent_Championship)worldEvent;
        TWK.WonChamp = CONT.Championship.WonChamp;
        champTitle.text = Locale.Get(CONT.Championship.champTitle);

        MouseClickPosition.ForceTo(card.transform);

        minimapHelper.SetAltVisible(worldEvent.trackName.Contains(" Alt"));

        RefreshVisibilityTweaks();
    }

    // Use this for initialization
    void Start () {
    }

    int FindLocationFromTrackName(string trackName)
    {
        string trackPrefix = trackName.Replace(" Alt", "").Replace(" Mirror", "");
        for(int i = 0; i < locations.Length; i++)
        {
            if(locations[i].locationTrackPrefix == trackPrefix)
            {
                return i;
            }
        }
        return 0;
    }

    void OnEnable()
    {
        TWK.ChampsWon = TWK.ChampsCompleted = 0;
        foreach(WorldEvent worldEvent in WorldEventsLibrary.Inst.worldEventsCache.Values)
        {
            if(!(worldEvent is WorldEvent_Championship)) continue;
            if(worldEvent.GoalIsComplete("WonChamp")) TWK.ChampsWon++;
            if(worldEvent.GoalIsComplete("PartChamp")) TWK.ChampsCompleted++;
        }

        if(TWK.ChampsCompleted >= 2) TrophyCabinet.Award("UnlockSilver");
        if(TWK.ChampsCompleted >= 5) TrophyCabinet.Award("UnlockGold");

        visibleTrophy = -1;

        this.champButton.SetBool("ForceSelect", TWK.ChampOrCustom == 0);
        this.customButton.SetBool("ForceSelect", TWK.ChampOrCustom == 1);
        if(CONT.Championship)
        {
            TWK.WonChamp = CONT.Championship.WonChamp;
            champTitle.text = Locale.Get(CONT.Championship.champTitle);

            if(CONT.Multiplayer.championshipProgress == CONT.Multiplayer.championshipLength)
                selectedLocation = FindLocationFromTrackName(CONT.Championship.trackSequence[0]);
            else
                selectedLocation = FindLocationFromTrackName(CONT.Championship.trackSequence[CONT.Multiplayer.championshipProgress]);
        }
        else
        {
            TWK.WonChamp = 0;
        }

        CareerData.Save("");

        globeEntryAnim.Play("Globe_Entry");
        globeLocationAnim.Play("Globe_Position_" + locations[selectedLocation].locName);

        TWK.MPOpponentString = OpponentString((int) CONT.Multiplayer.aICars);
        TWK.MPOpponentEditString = OpponentConfirmString((int) CONT.Multiplayer.aICars);

        TWK.MPRaceCountString = RaceCountString(CONT.Multiplayer.championshipLength);
        TWK.MPRaceCountEditString = RaceCountConfirmString(CONT.Multiplayer.championshipLength);

        RefreshVisibilityTweaks();

        standingsTable.DestroyChildren();
        List<int> standingIndices = CONT.Multiplayer.TeamIndicesSortedByPoints();

        if(CONT.Championship && CONT.Multiplayer.championshipProgress < CONT.Championship.championshipLength)
            CONT.Multiplayer.AdoptChampionshipSettings(CONT.Championship);
        CONT.Multiplayer.ChooseAIDrivers();

        RacingDriver driver0 = CONT.Multiplayer.raceData.teamsInRace[standingIndices[0] >> 16].driver;
        Context.Box("MPLeader", driver0);

        int leadDriverProgress = 10 - CONT.Multiplayer.playerCount;
        bool hasChamp = true;
        int pos = 1;
        for(int i = 0; i < standingIndices.Count; i++)
        {
            GameObject entry;
            int standingsIndex = standingIndices[i] >> 16;
            if(standingsIndex < leadDriverProgress)
            {
                if(CONT.Multiplayer.aICars == 0) continue; // 1 player mode
                entry = Instantiate(aiStandingsEntry, standingsTable.transform);
                entry.SetChildText("Text_Name", CONT.Multiplayer.raceData.teamsInRace[standingsIndex].driver["FullName"].ToString());
            }
            else
            {
                int driverIndex = System.Array.IndexOf(CONT.Multiplayer.playerTeamData, CONT.Multiplayer.raceData.teamsInRace[standingsIndex]);
                entry = Instantiate(standingsEntry, standingsTable.transform);
                if(hasChamp && TWK.MPConcludeChamp == 1)
                {
                    TWK.ChampTLA = CONT.Multiplayer.driverTLA[driverIndex];
                    hasChamp = false;
                }
                entry.SetChildText("Text_Number", (driverIndex + 1).ToString());
                entry.GetImage("Img_Driver").color = CONT.Multiplayer.driverColours[driverIndex];
                if(TWK.ChampTLA == CONT.Multiplayer.driverTLA[driverIndex])
                    entry.GetImage("Img_Driver").sprite = champSprite;
                entry.SetChildText("Text_Name", CONT.Multiplayer.driverTLA[driverIndex]);
            }
            TeamData team = CONT.Multiplayer.raceData.teamsInRace[standingsIndex];
            entry.SetChildText("Text_Points", ((int)(standingIndices[i] & 65535 /* 0xffff to remove the identity index */)).ToString());
            entry.SetChildText("Text_PosA", pos.ToString());
            entry.SetChildText("Text_PosB", pos.Ordinal());
            pos++;
        }

        raceCounter.text = Locale.Get("[MP_AFTER_RACES]{" + CONT.Multiplayer.championshipProgress + "}{" + CONT.Multiplayer.championshipLength + "}");

        StartCoroutine(DelayedMinimap()); // Needed to show minimap on first appearance
    }

    void RefreshVisibilityTweaks()
    {
        TWK.MPShowStandings = CONT.Multiplayer.championshipProgress == 0 ? 0 : 1;
        TWK.MPConcludeChamp = CONT.Multiplayer.championshipLength == CONT.Multiplayer.championshipProgress ? 1 : 0;
        TWK.MPShowContinue = 1 - TWK.MPConcludeChamp;
        if(TWK.UnlockAllGPS == 0 && CONT.Championship)
        {
            if(CONT.Championship.champsToUnlock > TWK.ChampsCompleted || !CONT.Championship.readyForRelease) TWK.MPShowContinue = 0;
        }

        if(TWK.ChampOrCustom == 1)
        {
            TWK.MPShowEvents = 0;
            TWK.MPShowSettings = 1 - TWK.MPShowStandings;
        }
        else
        {
            TWK.MPShowEvents = 1 - TWK.MPShowStandings;
            TWK.MPShowSettings = 0;
        }
    }

    IEnumerator DelayedMinimap()
    {
        yield return null;
        SelectLocation(selectedLocation);
    }

    string RaceCountString(int setting)
    {
        return setting.ToString() + Locale.Get("[MP_RACES_POSTFIX]");
    }

    string RaceCountConfirmString(int setting)
    {
        return "<sprite index=10 tint=1> " + setting.ToString() + Locale.Get("[MP_RACES_POSTFIX]");
    }

    string OpponentString(int setting)
    {
        return Locale.Get("[MP_AI_" + setting.ToString() + "]");
    }

    string OpponentConfirmString(int setting)
    {
        return OpponentString(setting); // Different because the arrow sprite is behind the choice text
    }

    void SelectLocation(int locIndex)
    {
        locations[selectedLocation].isSelected = false;
        selectedLocation = locIndex;
        locations[selectedLocation].isSelected = true;
        GlobeLocation currLoc = locations[selectedLocation];
        TWK.MPRandomSelected = (locations[selectedLocation].locName == "RDM") ? 1 : 0;

        RefreshMinimap();
        RefreshEvents();
        ShowLocationVideo(locations[selectedLocation].locName);
    }

    void ShowFastestLap(string fullTrackName, int tier)
    {
        TLARecord.TrackRecord.mirrorRelevant = fullTrackName.Contains(" Mirror");
        TLARecord.TrackRecord.altRelevant = fullTrackName.Contains(" Alt");
        string basicTrackName = fullTrackName.Replace(" Mirror", "").Replace(" Alt", "");
        List<TLARecord.TrackRecord> records = new List<TLARecord.TrackRecord>();
        if(fullTrackName != "RDM")
        {
            records = TLADatabase.inst.GetRecordsForTrack(basicTrackName, tier).FindAll(x => x.RelevantLapTime != 100000.0f);
        }
        if(records.Count > 0)
        {
            // Sort in ascending order
            records.Sort((a,b) => a.RelevantLapTime.CompareTo(b.RelevantLapTime));
            // Display fastest lap
            TWK.CurrentTrackRecord = Locale.Get("[FASTEST_LAP]".WithParams(records[0].tla, records[0].RelevantLapTime.MinutesSecondsHundredths()));
        }
        else
        {
            // Display no official record
            TWK.CurrentTrackRecord = Locale.Get("[NO_LAP_RECORD]");
        }
    }

    void RefreshMinimap()
    {
        string fullTrackName = locations[selectedLocation].locationTrackPrefix;
        if(TWK.MPReverse == 1)
        {
            fullTrackName += " Mirror";
            minimapHelper.SetAltVisible(false);
        }
        else if(TWK.MPTrackType == 1)
        {
            fullTrackName += " Alt";
            minimapHelper.SetAltVisible(true);
        }
        else
        {
            minimapHelper.SetAltVisible(false);
        }

        minimapHelper.ShowMinimapTrack(fullTrackName);
        minimapHelper.ShowMinimapFlag(fullTrackName.Replace(" Mirror", "").Replace(" Alt", ""));
    }

    void ShowChampMinimap(string trackName)
    {
        minimapHelper.SetAltVisible(trackName.Contains(" Alt"));
        minimapHelper.ShowMinimapTrack(trackName);
        minimapHelper.ShowMinimapFlag(trackName.Replace(" Mirror", "").Replace(" Alt", ""));
    }

    public void CycleLocation(int d)
    {
        if(CONT.Championship && CONT.Multiplayer.championshipProgress > 0) return;
        int newSelectedLocation = ((selectedLocation + locations.Length) + d) % locations.Length;
        if(TWK.ChampOrCustom == 0 && locations[newSelectedLocation].locName == "RDM")
            newSelectedLocation = ((newSelectedLocation + locations.Length) + d) % locations.Length;
        SelectLocation(newSelectedLocation);
    }

    public void SetMode(int mode)
    {
        TWK.ChampOrCustom = mode;

        if(locations[selectedLocation].locName == "RDM")
        {
            CycleLocation(1);
            RefreshVisibilityTweaks();
        }
        else
        {
            RefreshEvents();
            RefreshVisibilityTweaks();
            ShowLocationVideo(locations[selectedLocation].locName);
        }
    }

    void RefreshEvents()
    {
        GlobeLocation currLoc = locations[selectedLocation];

        raceEventsList.ClearLocationCards();

        if(TWK.ChampOrCustom == 1)
        {
            CONT.Championship = null;
            raceEventsList.RefreshTabDots(1,0);
            return;
        }

        if(CONT.Multiplayer.championshipProgress > 0)
        {
            raceEventsList.RefreshTabDots(1,0);
            return;
        }

        WorldEvent[] worldEvents = ScreenRaceEvents.GetLocationWorldEvents(currLoc.locName, true);

        // Championship exists?
        int totalEventTrophies = 0;
        int totalCurrentTrophies = 0;
        for(int i = 0; i < worldEvents.Length; i++)
        {
            if(worldEvents[i] is WorldEvent_Championship)
            {
                thisLocationChamp = worldEvents[i] as WorldEvent_Championship;
            }

            worldEvents[i].GenerateListCards(raceEventsList, currLoc.locationGPTitle);
            totalEventTrophies += worldEvents[i].MaxTrophies();
            totalCurrentTrophies += worldEvents[i].CurrentTrophies();
        }

        raceEventsList.SnapToNewCards();
    }
    
    public void TogglePitting()
    {
        TWK.MPPitting = 1 - TWK.MPPitting;
    }

    public void ToggleWeather()
    {
        TWK.MPWeather = 1 - TWK.MPWeather;
    }

    public void ToggleReverse()
    {
        TWK.MPReverse = 1 - TWK.MPReverse;
    }

    public void ToggleShort()
    {
        TWK.MPTrackType = 1 - TWK.MPTrackType;
        RefreshMinimap();
    }

    public void OpenRaceCountDialog()
    {
        TWK.MPRaceCount = CONT.Multiplayer.championshipLength;
        TWK.MPRaceCountEditString = RaceCountString(TWK.MPRaceCount);
        TWK.MPRaceCountConfirmString = RaceCountString(TWK.MPRaceCount);
        TWK.MPRaceCountString = RaceCountString(TWK.MPRaceCount);
    }

    public void NudgeRaceCount(int dir)
    {
        TWK.MPRaceCount = Mathf.Clamp(TWK.MPRaceCount + dir, 1, 10);
        TWK.MPRaceCountConfirmString = RaceCountString(TWK.MPRaceCount);
        CONT.Multiplayer.ResetChampionship();
    }

    public void ConfirmRaceCountDialog()
    {
        CONT.Multiplayer.championshipLength = TWK.MPRaceCount;
        TWK.MPRaceCountString = RaceCountString(TWK.MPRaceCount);
        TWK.MPRaceCountEditString = RaceCountConfirmString(TWK.MPRaceCount);
    }

    public void CancelRaceCountDialog()
    {
        TWK.MPRaceCountString = RaceCountString(CONT.Multiplayer.championshipLength);
        TWK.MPRaceCountEditString = RaceCountConfirmString(CONT.Multiplayer.championshipLength);
    }

    public void OpenOpponentDialog()
    {
        TWK.MPOpponents = (int) CONT.Multiplayer.aICars;
        TWK.MPOpponentConfirmString = OpponentConfirmString(TWK.MPOpponents);
        TWK.MPEditPersistentDamage = TWK.MPPersistentDamage;
        TWK.MPEditPhysics = TWK.MPPhysics;
        TWK.MPEditDamage = CONT.Multiplayer.enableDamage ? 1 : 0;
    }

    public void NudgeOpponents(int dir)
    {
        TWK.MPOpponents = Mathf.Clamp(TWK.MPOpponents + dir, 0, 4);
        TWK.MPOpponentConfirmString = OpponentConfirmString(TWK.MPOpponents);
    }

    public void ToggleDamage()
    {
        TWK.MPEditDamage = 1 - TWK.MPEditDamage;
    }

    public void TogglePersistentDamage()
    {
        TWK.MPEditPersistentDamage = 1 - TWK.MPEditPersistentDamage;
    }

    public void ToggleArcadePhysics()
    {
        TWK.MPEditPhysics = 1 - TWK.MPEditPhysics;
    }

    public void ConfirmOpponentDialog()
    {
        CONT.Multiplayer.aICars = TWK.MPOpponents;
        TWK.MPOpponentString = OpponentString(TWK.MPOpponents);
        TWK.MPOpponentEditString = OpponentConfirmString(TWK.MPOpponents);
        CONT.Multiplayer.enableDamage = TWK.MPEditDamage > 0;
        TWK.MPPhysics = TWK.MPEditPhysics;
        TWK.MPPersistentDamage = TWK.MPEditPersistentDamage;
    }

    public void OpenLapsDialog()
    {
        TWK.MPLaps = CONT.Multiplayer.Laps;
    }

    public void ConfirmLaps()
    {
        CONT.Multiplayer.Laps = TWK.MPLaps;
    }

    public void NudgeLaps(int change)
    {
        TWK.MPLaps = Mathf.Clamp(TWK.MPLaps + change, 1, 99);
    }

    public void SetLapsChangeRate(int change)
    {
        lapsChangeRate = change;
        lapsChangeDelay = 0.2f;
        NudgeLaps(change);
    }

    public void NudgeTier(int change)
    {
        CONT.Multiplayer.tier = Mathf.Clamp(CONT.Multiplayer.tier + change, 1, 5);
    }

    void Update()
    {
        if(lapsChangeRate != 0)
        {
            if(lapsChangeDelay > 0)
            {
                lapsChangeDelay -= Time.deltaTime;
            }
            else
            {
                NudgeLaps(lapsChangeRate);
                lapsChangeDelay = 0.05f;
            }
        }

        if(CONT.Championship)
        {
            int trophyIndex = FindLocationFromTrackName(CONT.Championship.trackSequence[0]);
            if(trophyIndex != visibleTrophy)
            {
                if(visibleTrophy >= 0)
                {
                    locations[visibleTrophy].GetComponent<Animator>().SetBool("ShowTrophy", false);
                }
                visibleTrophy = trophyIndex;
                locations[visibleTrophy].GetComponent<Animator>().SetBool("ShowTrophy", true);
                trophyMF = locations[visibleTrophy].transform.FindInChildren("Trophy").GetComponentInChildren<MeshFilter>();
            }

            if(trophyMF) trophyMF.mesh = CONT.Championship.trophyMesh;
        }
        else
        {
            if(visibleTrophy >= 0)
            {
                locations[visibleTrophy].GetComponent<Animator>().SetBool("ShowTrophy", false);
                visibleTrophy = -1;
            }
        }

        globeLocationAnim.SetInteger("Location", locations[selectedLocation].locAnimIndex);
    }


    Coroutine co;
    void ShowLocationVideo(string locName)
    {
        StopAllCoroutines();
        if(TWK.ChampOrCustom == 0)
        {
            co = StartCoroutine(ShowChampionshipVideoAndMapLoop());
            return;
        }

        locationName.SetText(Locale.Get(locations[selectedLocation].locationTitle));

        foreach (Transform child in flagParent.transform) UnityEngine.Object.Destroy(child.gameObject);
        Instantiate(locations[selectedLocation].flag, flagParent.transform);

        string fullTrackName = GetFullTrackName(false);
        ShowFastestLap(fullTrackName, CONT.Multiplayer.tier);

        co = StartCoroutine(ShowLocationVideoRoutine(locName));
    }

    IEnumerator ShowChampionshipVideoAndMapLoop()
    {
        if(CONT.Multiplayer.championshipProgress > 0 && CONT.Multiplayer.championshipProgress < CONT.Championship.trackSequence.Length)
        {
            ShowChampionshipVideoAndMap(CONT.Multiplayer.championshipProgress);
            yield break;
        }
        while(true)
        {
            for(int i = 0; i < CONT.Championship.trackSequence.Length; i++)
            {
                ShowChampionshipVideoAndMap(i);
                yield return new WaitForSeconds(TWK.ChampVideoLoopInterval);
            }
        }
    }

    private void ShowChampionshipVideoAndMap(int i)
    {
        int locIndex = FindLocationFromTrackName(CONT.Championship.trackSequence[i]);
        GlobeLocation loc = locations[locIndex];
        string locName = loc.locName;
        subco = StartCoroutine(ShowLocationVideoRoutine(locName));

        ShowChampMinimap(CONT.Championship.trackSequence[i]);
        foreach (Transform child in flagParent.transform) UnityEngine.Object.Destroy(child.gameObject);

        locationName.SetText(Locale.Get(loc.locationTitle));
        Instantiate(loc.flag, flagParent.transform);

        ShowFastestLap(CONT.Championship.trackSequence[i], CONT.Championship.tier);
    }

    Coroutine subco;
    IEnumerator ShowLocationVideoRoutine(string locName)
    {
        // Deactivate all videos
        foreach (Transform child in videoList.transform)
        {
            UnityEngine.Component comp = child;
            comp.gameObject.GetComponent<UnityEngine.Video.VideoPlayer>().Stop();
            comp.gameObject.SetActive(false);
        }

        videoTV.SetActive(true);

        // Activate current location
        GameObject locGO = videoList.FindInChildren(locName);
        if(!locGO) yield break;
        UnityEngine.Video.VideoPlayer locVP = locGO.GetComponent<UnityEngine.Video.VideoPlayer>();

        yield return null; // Must wait before prepare to load video frame
        locGO.SetActive(true);
        yield return new WaitUntil(()=>locGO.activeInHierarchy);
        locVP.Prepare();

        // Extra danger wait
        yield return new WaitForSeconds(1.0f);

        // Wait for truly ,  definitely prepared
        yield return new WaitUntil(()=>locVP.isPrepared);

        locVP.Play();

        yield return null;
        videoTV.SetActive(false);
        co = null;
    }

    public void ConcludeChampionship()
    {
        CONT.Multiplayer.ResetChampionship();
        TWK.MPShowStandings = 0;
        TWK.MPConcludeChamp = 0;
        if(CONT.Championship)
        {
            TWK.MPShowEvents = 1;
            TWK.MPShowSettings = 0;
        }
        else
        {
            TWK.MPShowEvents = 0;
            TWK.MPShowSettings = 1;
        }
        RefreshEvents();

        CareerData.Save("");
    }

    List<string> randomisedLocations = new List<string>();
    string GetRandomLocationPrefix()
    {
        if(randomisedLocations.Count == 0)
        {
            for(int i = 0; i < locations.Length - 1; i++)
            {
                randomisedLocations.Add(locations[i].locationTrackPrefix);
            }
            randomisedLocations.Shuffle(Time.frameCount, randomisedLocations.Count);
        }
        string next = randomisedLocations[0];
        randomisedLocations.RemoveAt(0);
        return next;
    }

    string GetFullTrackName(bool allowRandom)
    {
        string fullTrackName = locations[selectedLocation].locationTrackPrefix;
        if(fullTrackName == "RDM")
        {
            if(allowRandom)
            {
                fullTrackName = GetRandomLocationPrefix();
            }
            else
            {
                return "RDM";
            }
        }
        if(TWK.MPReverse == 1)
        {
            fullTrackName += " Mirror";
        }
        else if(TWK.MPTrackType == 1)
        {
            fullTrackName += " Alt";
        }
        return fullTrackName;
    }

    public void ContinueToRace()
    {
        if(CONT.Championship)
        {
            CONT.Multiplayer.AdoptChampionshipSettings(CONT.Championship);
        }
        else
        {
            CONT.Multiplayer.trackName = GetFullTrackName(true);
            CONT.Multiplayer.maxAggression = 1;

            CONT.Multiplayer.pitting = CONT.Multiplayer.fuelUse = CONT.Multiplayer.tyreWear = CONT.Multiplayer.componentWear = TWK.MPPitting;
            CONT.Multiplayer.weather = TWK.MPWeather == 1 ? WorldEvent.WeatherChoice.Random : WorldEvent.WeatherChoice.Sun;
        }

        FlowPump.Message("Continue");
    }

    public void QuitChampionship()
    {
        ConcludeChampionship();
    }
}
