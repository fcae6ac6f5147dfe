/*
 * Runs the race-events screen around a globe. Selecting a location fills an event card list and a
 * tag showing weather, flag, minimap, tyre wear or lap record, and a location video. A row of
 * season progress flags covers the current league. Awake caches the tag's children by fixed
 * hierarchy paths, so those object names must stay as they are. Lower league numbers are higher
 * tiers: MaxLeagueUnlocked and EarlyAccessManager.topLeagueReady set how far up the player may go.
 * The tier handlers start a new league through F_ShowPromotion and rebuild the whole screen.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Rewired;
using UnityEngine.Video;
using System.Collections;

public class ScreenRaceEvents : MonoBehaviour
{
    public static ScreenRaceEvents Inst;

    [Header("Globe")]
    public GlobeControl globe;
    public Animator globeAnimator;

    [Header("Events List")]
    public RaceEventsList raceEventsList;
    public TMP_Text unlockLocationText;
    public Transform snappingListReferencePoint;
    public Image flagPreview;

    [Header("Event Tag")]
    public GameObject raceEventTag;

    GameObject weatherSunny;
    GameObject weatherMixed;
    GameObject weatherRainy;

    GameObject flagRef;
    GameObject locationFlag;

    TMP_Text tagText;
    GameObject hintButtonEasy;
    GameObject hintButtonMedium;
    GameObject hintButtonHard;

    GameObject videoList;
    GameObject videoTV;

    GameObject seasonProgressContent;

    TMP_Text wearOrLapRecord;

    public GameObject SeasonRaceFlag;

    public Color currentRaceHighlight;
    public Color notCurrentRaceHighlight;

    public UIMinimapHelper minimapHelper;
    public Transform locationCar;

    [Header("Tier select")]
    public GameObject buttonsTierSelect;
    public GameObject buttonRaceTier;
    private TMP_Text raceTierNumber;
    public string tierSelectAnimTrigger = "TIER_SELECT_BUTTONS";

    [Header("UI Effects")]
    public Animator whiteOut;
    public UnityEngine.UI.Button continueButton;
    public GameObject continueHint;

    // Rewired
    Player player;
    /// <summary>
    /// Name of the selected GlobeLocation. It is compared with "Marker_" plus a GP's parent name,
    /// and with the names of the season flags.
    /// </summary>
    string currentLocationName;
    /// <summary>
    /// The running video coroutine, kept so a new selection can stop it.
    /// </summary>
    Coroutine co;

    void Awake()
    {
        // Selections in the list are routed to SelectCard.
        raceEventsList.selectCallback = SelectCard;
        Inst = this;

        wearOrLapRecord = raceEventTag.FindInChildren("Text_TyreWear_Title").GetComponent<TMP_Text>();

        // Each Find below needs this exact path; if an object is missing, Find returns null and
        // the following .gameObject or GetComponent call throws.
        tagText = raceEventTag.transform.Find("Tag_Content/Img_Header/Text_Location").GetComponent<TMP_Text>();

        weatherSunny = raceEventTag.transform.Find("Tag_Content/Weather/Img_Weather_Sunny").gameObject;
        weatherMixed = raceEventTag.transform.Find("Tag_Content/Weather/Img_Weather_Mixed").gameObject;
        weatherRainy = raceEventTag.transform.Find("Tag_Content/Weather/Img_Weather_Rainy").gameObject;

        seasonProgressContent = raceEventTag.transform.Find("Tag_Content/Img_Footer/Season Progress/Content").gameObject;

        flagRef = raceEventTag.transform.Find("Tag_Content/Img_Header/Img_Flag_BG/Img_Mask/Img_Flag").gameObject;
        // The template flag stays hidden; SelectLocation instantiates the location's own flag
        // beside it.
        flagRef.SetActive(false);

        hintButtonEasy = raceEventTag.transform.Find("Tag_Content/Img_Footer/Hint_Difficulty_Easy").gameObject;
        hintButtonMedium = raceEventTag.transform.Find("Tag_Content/Img_Footer/Hint_Difficulty_Medium").gameObject;
        hintButtonHard = raceEventTag.transform.Find("Tag_Content/Img_Footer/Hint_Difficulty_Hard").gameObject;

        videoList = raceEventTag.transform.Find("Tag_Content/VIDEO/Video_Players").gameObject;
        videoTV = raceEventTag.transform.Find("Tag_Content/VIDEO/NSGP_TV").gameObject;

        raceTierNumber = buttonRaceTier.transform.Find("No Raycast/Text_Era").gameObject.GetComponent<TMP_Text>();
    }

    void OnEnable()
    {
        RefreshAll();
        StartCoroutine(HighlightCurrentCardAfterEnable());
    }

    IEnumerator HighlightCurrentCardAfterEnable()
    {
        // The list's reference point is forced as the click position after one second.
        yield return new WaitForSeconds(1);
        if (snappingListReferencePoint) {
            MouseClickPosition.ForceTo(snappingListReferencePoint);
        }
    }

    void Start()
    {
    }

    void Update()
    {
        // Sends the selected location's animation index to the globe animator each frame; nothing
        // is sent until a location is chosen.
        if (CONT.CurrentLocation) {
            globeAnimator.SetInteger("Location", CONT.CurrentLocation.locAnimIndex);
        }
    }

    public void RefreshAll()
    {
        player = ReInput.players.GetPlayer(0);
        RefreshTierButtons();
        // The old flags are cleared first, so the row holds one flag per location of the current
        // league.
        seasonProgressContent.transform.DestroyChildren(0);

        int i = 0;
        // Race number within the season. With seasonLength 6 and seasonProgress 8 it is 2, so the
        // third location is highlighted.
        int currentLeagueRaceNumber = CONT.Tier.seasonProgress % CONT.Tier.seasonLength;

        foreach (var loc in globe.locationsByTier[TWK.LeagueNumber].locs) {
            GameObject newFlag = Instantiate(SeasonRaceFlag, seasonProgressContent.transform);

            newFlag.transform.GetChild(1).GetComponent<Image>().sprite = loc.flagSprite;

            if (i == currentLeagueRaceNumber) {
                newFlag.transform.GetChild(0).GetComponent<Image>().color = currentRaceHighlight;
            }
            else {
                newFlag.transform.GetChild(0).GetComponent<Image>().color = notCurrentRaceHighlight;
            }

            // Flags for races before the current one are tinted grey.
            if (i < currentLeagueRaceNumber) {
                newFlag.transform.GetChild(1).GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
            }

            // Flags take the location name so RefreshCurrentLocationFlag can match them with
            // currentLocationName.
            newFlag.name = loc.name;
            ++i;
        }

        RefreshCurrentLocationFlag();
    }

    bool CanRaceGPNow(WorldEvent_GP gp)
    {
        // Once the season is complete and the league number is above MaxLeagueUnlocked, only the
        // GP at the selected location may run, and only if it was not raced this season. For
        // example, with length 6 and progress 6, season is 1 and a GP last raced in season 0 is
        // allowed. Otherwise a GP is open when its minSeasonProgress equals the race number within
        // the season.
        if (CONT.Tier.seasonProgress >= CONT.Tier.seasonLength && TWK.LeagueNumber > TWK.MaxLeagueUnlocked) {
            if ("Marker_" + gp.transform.parent.name == currentLocationName) {
                // Allow repeats only if the GP has not been raced in this season
                var season = CONT.Tier.seasonProgress / CONT.Tier.seasonLength;
                if (WorldEventsLibrary.Inst.GetProgress(gp).seasonRacedIn < season) {
                    return true;
                }
            }
        }
        else {
            if (gp.minSeasonProgress == (CONT.Tier.seasonProgress % CONT.Tier.seasonLength)) {
                return true;
            }
        }
        return false;
    }

    void RefreshCurrentLocationFlag()
    {
        // The car moves to every raceable GP of this league, so if several qualify, the last one
        // in cache order wins.
        foreach (var kpv in WorldEventsLibrary.Inst.worldEventsCache) {
            var we = kpv.Value as WorldEvent_GP;
            if (we != null && we.tier == TWK.LeagueNumber) {
                if (CanRaceGPNow(we)) {
                    string gpLocName = "Marker_" + we.transform.parent.name;
                    foreach (var loc in globe.locationsByTier[TWK.LeagueNumber].locs) {
                        if (loc.name == gpLocName) {
                            locationCar.transform.position = loc.transform.position;
                            // The car is turned 180 degrees about X relative to the marker.
                            locationCar.transform.rotation = loc.transform.rotation * Quaternion.Euler(180,0,0);
                        }
                    }
                }
            }
        }

        // Only the flag matching the selected location shows its first child, and that flag's
        // 1-based position is recorded.
        for (int i = 0; i < seasonProgressContent.transform.childCount; ++i) {
            var t = seasonProgressContent.transform.GetChild(i);
            bool match = t.name == currentLocationName;
            t.GetChild(0).gameObject.SetActive(match);
            if (match) {
                TWK.SelectedLocRaceNumber = i+1; // i is zero based
            }
        }
    }

    public void SelectLocation(GlobeLocation loc, bool instantAnim=false)
    {
        // currentLocationName is set before RefreshCurrentLocationFlag, which reads it.
        currentLocationName = loc.name;
        RefreshCurrentLocationFlag();

        CONT.CurrentLocation = loc;
        WorldEvent[] wes = GetLocationWorldEvents(loc.locName, false);

        int maxTrophies = 0;
        int currentTrophies = 0;

        raceEventsList.ClearLocationCards();

        bool xLocked = false;
        bool alreadyRaced = false; // For a first time tier
        // For GP events of the current league: a GP whose minSeasonProgress is still ahead locks
        // the location and sets the unlock text. A GP already passed counts as raced once
        // displayedProgress has caught up with seasonProgress.
        foreach (var we in wes) {
            if (we.tier == TWK.LeagueNumber) {
                var gp_we = we as WorldEvent_GP;
                if (gp_we != null) {
                    TrackDataLibrary.inst.SetActiveTrack(we.trackName);
                    if (gp_we.minSeasonProgress > CONT.Tier.seasonProgress) {
                        xLocked = true;
                        unlockLocationText.text = "[GP_LOCKED_STATUS]".WithParams(gp_we.unlocksAfter.Loc()).Loc();
                    }
                    else if (gp_we.minSeasonProgress < CONT.Tier.seasonProgress) {
                        if (CONT.Tier.displayedProgress == CONT.Tier.seasonProgress) {
                            alreadyRaced = true;
                        }
                    }
                }
            }
        }

        // The UnlockAllGPS tweak overrides any lock.
        if (TWK.UnlockAllGPS > 0) xLocked = false;

        if (!xLocked) {
            for (int i = 0; i < wes.Length; ++i) {
                var we_gp = wes[i] as WorldEvent_GP;
                // Trophies are summed only for non-GP events whose cards were generated.
                if (wes[i].GenerateListCards(raceEventsList, loc.locationGPTitle)) {
                    if (we_gp == null) {
                        maxTrophies += wes[i].MaxTrophies();
                        currentTrophies += wes[i].CurrentTrophies();
                    }
                }
            }
            TWK.GlobeLocationEvents = wes.Length;

            // FirstTimeBack is set only on a return to a raced location with trophies still
            // missing, for example 2 of 6 earned.
            if (alreadyRaced) {
                if (maxTrophies > currentTrophies) {
                    TWK.FirstTimeBack = 1;
                }
            }
        }
        else {
            // Locked for X races. So don't show any options
            minimapHelper.HideAllMinimapTracks();
            if (wes.Length > 0) {
                minimapHelper.ShowMinimapTrack(wes[0].trackName);
            }
            TWK.GlobeLocationEvents = 0;
        }
        raceEventsList.SnapToNewCards();

        minimapHelper.HideAllMinimapFlags();
        minimapHelper.ShowMinimapFlag(loc.locName);

        // Dynamically update the flag image on the GP tag
        var parentTag = flagRef.transform.parent;
        // The previous location's flag is replaced, not stacked.
        if (locationFlag != null) { Destroy(locationFlag); }
        locationFlag = Instantiate(loc.flag, parentTag);

        TWK.GlobeShowTag = 1;

        // In menus the "instant" for the globe is done immediately. Otherwise it has to wait until the anim has finished
        // So we play that rotation animation from the start state on order to "forcefully" hide that animation from view
        // when we can see it straight away
        if (instantAnim) {
            // Jumps the globe straight to the location's position state.
            globeAnimator.Play("Globe_Position_" + loc.locName);
        }

        ShowLocationVideo(loc.locName);

        wearOrLapRecord.text = Locale.Get(CONT.ActiveTrackData.tyreWear);
    }

    public void UnselectLocation()
    {
        // Clears the cards and hides the tag, undoing SelectLocation's list and tag state.
        raceEventsList.ClearLocationCards();
        TWK.GlobeLocationEvents = 0;
        TWK.GlobeShowTag = 0;
    }

    public void SelectCard(RaceEventsListCard newSel)
    {
        var we = newSel.worldEvent;

        if (snappingListReferencePoint) {
            MouseClickPosition.ForceTo(snappingListReferencePoint);
        }
        else {
            MouseClickPosition.ForceTo(newSel.transform);
        }

        // All three icons are hidden first, so a weather choice outside these cases shows none.
        weatherSunny.SetActive(false);
        weatherMixed.SetActive(false);
        weatherRainy.SetActive(false);

        switch (we.weather) {
        case WorldEvent.WeatherChoice.Sun: weatherSunny.SetActive(true); break;
        case WorldEvent.WeatherChoice.Random: weatherMixed.SetActive(true); break;
        case WorldEvent.WeatherChoice.Rain: weatherRainy.SetActive(true); break;
        }

        // A track name containing " Alt" switches the minimap to its alternate view.
        minimapHelper.SetAltVisible(we.trackName.Contains(" Alt"));

        var progress = WorldEventsLibrary.Inst.GetProgress(we.keyId);
        // A lap record of 0 falls back to the tyre wear text.
        if (progress.lapRecord == 0) {
            wearOrLapRecord.text = Locale.Get(CONT.ActiveTrackData.tyreWear);
        }
        else {
            wearOrLapRecord.text = Locale.Get("[LAP_RECORD]".WithParams(progress.lapRecord.MinutesSecondsHundredths(-1)));
        }

        minimapHelper.ShowMinimapTrack(we.trackName);
    }

    public void RefreshTierButtons()
    {
        Debug.Log("Refreshing Tier Buttons");
        // MaxLeagueUnlocked holds the lowest league number reached, so entering a lower number
        // lowers it.
        if (TWK.LeagueNumber < TWK.MaxLeagueUnlocked) {
            TWK.MaxLeagueUnlocked = TWK.LeagueNumber;
        }

        EnableTierButton(1);
        EnableTierButton(2);
        EnableTierButton(3);
        EnableTierButton(4);
        EnableTierButton(5);
    }

    void EnableTierButton(int t)
    {
        // A tier button works only when both limits are at or below its number. With
        // MaxLeagueUnlocked 3 and topLeagueReady 2, tiers 3 to 5 are enabled.
        bool unlocked = (TWK.MaxLeagueUnlocked <= t) && (EarlyAccessManager.topLeagueReady <= t);

        var btn = buttonsTierSelect.transform.Find("Parent/Content/Hor group/Button_RaceTier " + t).GetComponent<UnityEngine.UI.Button>();
        btn.interactable = unlocked;
        // The button for the current league is forced to look selected.
        btn.animator.SetBool("ForceSelect", t == TWK.LeagueNumber);
    }

    public void ToggleTierButton()
    {
        // Fetch the last state and switch the value
        var anim = buttonsTierSelect.GetComponent<Animator>();
        // Flips the tier-select animator integer between 0 and 1, as
        // AnimatorExtension.ToggleInteger does.
        int lastState = anim.GetInteger(tierSelectAnimTrigger);
        if (lastState == 0) {
            lastState = 1;
        }
        else {
            lastState = 0;
        }
        anim.SetInteger(tierSelectAnimTrigger, lastState);
    }


    public void HandleTierChangeButton(int t)
    {
        // League numbers above the early-access limit (smaller numbers) are refused silently;
        // otherwise t names the league, so 3 starts "F3".
        if (t < EarlyAccessManager.topLeagueReady) return;

        Debug.Log("Changing to tier [" + t + "]");
        F_ShowPromotion.StartLeague("F" + t);
        if (whiteOut) {
            whiteOut.SetTrigger("WhiteOut");
        }
        RefreshTierButtons();
        RefreshAll();
    }

    public void LowerTier()
    {
        // League 5 is the bottom, so lowering further plays an error sound.
        if (TWK.LeagueNumber == 5) {
            Hullabaloo.AutoPlay("Error");
            return;
        }
        HandleTierChangeButton(TWK.LeagueNumber + 1);
        Hullabaloo.AutoPlay("ChangeTab");
    }

    public void HigherTier()
    {
        // Refuses to go above the highest unlocked league or the early-access limit.
        if (TWK.LeagueNumber == TWK.MaxLeagueUnlocked ||
            TWK.LeagueNumber == EarlyAccessManager.topLeagueReady
        ) {
            Hullabaloo.AutoPlay("Error");
            return;
        }
        HandleTierChangeButton(TWK.LeagueNumber - 1);
        Hullabaloo.AutoPlay("ChangeTab");
    }

    public static string GetWorldEventPath(string locName, bool champs)
    {
        // Events are looked up as children of WorldEventsLibrary at "<location>/Champ" or
        // "<location>/<league>".
        if (champs) {
            return locName + "/Champ";
        }
        else {
            return locName + "/" + TWK.League;
        }
    }

    public static string GetTweakPath(string locName)
    {
        // Builds a key of the form "<location>_<league>".
        return locName + "_" + TWK.League;
    }

    public static WorldEvent[] GetLocationWorldEvents(string locName, bool champs = false)
    {
        var path = ScreenRaceEvents.GetWorldEventPath(locName, champs);
        var eventSrc = WorldEventsLibrary.Inst.transform.Find(path);
        if (eventSrc == null) {
            return new WorldEvent[0]; // Location not visited this tier
        }
        // Every WorldEvent component on that child counts as an event of the location.
        return eventSrc.GetComponents<WorldEvent>();
    }

    public void ShowLocationVideo(string locName)
    {
        // Only one video routine runs at a time; starting one stops the last.
        if (co != null) StopCoroutine(co);
        co = StartCoroutine(ShowLocationVideoRoutine(locName));
    }

    IEnumerator ShowLocationVideoRoutine(string locName)
    {
        // Every location video is stopped and hidden while the TV placeholder covers the area.
        foreach (var t in videoList.transform) {
            var go = ((Transform)t).gameObject;
            go.GetComponent<VideoPlayer>().Stop();
            go.SetActive(false);
        }
        videoTV.SetActive(true);

        var whichVideo = videoList.transform.Find(locName);
        // With no video for this location, the TV placeholder stays up.
        if (whichVideo == null) yield break;

        var locGO = whichVideo.gameObject;

        var locVP = locGO.GetComponent<VideoPlayer>();
        
        // Activation waits one frame, and Prepare waits until the object is active in the
        // hierarchy.
        yield return null;
        locGO.SetActive(true);
        yield return new WaitUntil(() => locGO.activeInHierarchy);
        locVP.Prepare();

        // Playback waits at least one second, even if preparation finishes sooner.
        yield return new WaitForSeconds(1.0f);

        yield return new WaitUntil(() => locVP.isPrepared);
        locVP.Play();

        // The placeholder is hidden one frame after Play, and the routine then marks itself
        // finished.
        yield return null;
        videoTV.SetActive(false);
        co = null;
    }
}
