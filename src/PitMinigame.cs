/*
 * Runs a racing context's pit-stop minigame in two forms: a pre-race visit entered through
 * PreRaceSetup, which can show a strategy panel and returns the car to its grid slot, and an
 * in-race stop entered through PlayMinigame, which hands the car to AI driving at resumePoint.
 * Each entry disables the car collider and rewind, then starts parallel coroutines. One coroutine
 * drives the car into the box and the other handles fuel input, and they coordinate only through
 * carStopped. The car coroutine sets carStopped on arrival, the fuel loop or TryLeavePit clears
 * it, and the car coroutine then drives the car out. ChooseStrat and FitSpecificTyres set starting
 * fuel and tyres from a strategy code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Rewired;

public class PitMinigame : MonoBehaviour
{
    /// <summary>
    /// Set true by the car-animation coroutines when the car reaches the box and cleared by the
    /// leave checks; the fuel loops run while it is true and the car coroutines drive out once it
    /// goes false again.
    /// </summary>
    public bool carStopped;
    /// <summary>
    /// True while the fuel coroutine waits for the car to stop or for first-time hints to be
    /// dismissed, and false once input-driven fuelling starts.
    /// </summary>
    public bool pendingHints = true;
    /// <summary>
    /// Leaving speed: the exit ramp accelerates toward it, and after an in-race stop the car is
    /// placed at resumePoint moving at this speed.
    /// </summary>
    public float resumeSpeed = 45;
    /// <summary>
    /// Fuel added per second per unit of axis in the pre-race loop; a negative axis removes fuel at
    /// the same rate.
    /// </summary>
    public float preRaceFuelRate = 10;
    /// <summary>
    /// Overwritten in PreRaceFuel to 20 or 10 depending on the tier's refuel bonus; the in-race
    /// Refuel loop multiplies it by the perk fuelling-rate modifier.
    /// </summary>
    public float refuelRate = 10;
    /// <summary>
    /// When set, FitSpecificTyres passes the request to FitRandomTyres instead of fitting the
    /// requested type.
    /// </summary>
    public bool randomTyres;
    /// <summary>
    /// Empty means no strategy picked yet; PreRaceFuel polls until ChooseStrat writes a code.
    /// </summary>
    private string stratChosen = "";

    /// <summary>
    /// Subcategory fitted to each wheel by FitRandomTyres, indexed 0 to 3 like the vehicle's
    /// wheels; CarAnimation resets all four to the default value at the start of each in-race stop.
    /// </summary>
    private RepairChoice.Subcategory[] randomTyresFitted = new RepairChoice.Subcategory[4];

    private Player player;
    private Vehicle vehicle;
    /// <summary>
    /// Extra seconds CarAnimation waits before the normal pit-entry delay.
    /// </summary>
    public float extraDelay;

    /// <summary>
    /// Where the car is placed after an in-race stop before AI driving takes it back onto the
    /// track.
    /// </summary>
    public GameObject resumePoint;

    /// <summary>
    /// Start of the pit approach; the car is driven along this object's forward axis toward this
    /// component's own transform, which acts as the stopping point.
    /// </summary>
    public GameObject enterPitPoint;

    public Animator pitCamTransitionAnim;
    public GameObject autoPitMessage;
    public TMP_Text fuelButtonIcon;

    public Camera pitCam;

    public GameObject mainCanvas, strategyCanvas;
    public GameObject lap12Weather, lap34Weather, lap56Weather;
    public Sprite wetSprite, cloudSprite, sunSprite;


    /// <summary>
    /// Awake writes each garage's array position into its index, so the order in this array sets
    /// the indices.
    /// </summary>
    [Header("Ordered Garages - Closest one to the exit first")]
    public PitGarage[] garages;
    /// <summary>
    /// True from either entry point until the car is back on its grid slot or has been handed to AI
    /// driving.
    /// </summary>
    public bool playingMinigame;
    public RacingContext racingContext;
    /// <summary>
    /// Static, so shared by every instance: blockExit prevents leaving from the in-race Refuel loop
    /// and holds the pit light at state 1, blockFuel zeroes manual fuel input, and blockParts is
    /// not read here.
    /// </summary>
    public static bool blockExit, blockFuel, blockParts;
    /// <summary>
    /// True while the autoFuel perk is topping up below its limit; it holds the pit light at state
    /// 1 and prevents leaving from Refuel.
    /// </summary>
    bool autofuelling;
    /// <summary>
    /// Only shows the auto-pit message; Refuel clears it at the end of every frame, so it stays
    /// true for at most one frame unless it is set again each frame.
    /// </summary>
    public bool autotyring;
    public TMP_Text moreLessFuelIcons;

    /// <summary>
    /// Looping pump sound obtained in Awake, ramped in when fuelling starts and stopped when
    /// fuelling ends or the car leaves.
    /// </summary>
    NoiseHandle fuelFillNoise;

    /// <summary>
    /// Tyre type planned for later running; in Refuel, Soft selects a two-lap auto-fuel limit and
    /// any other value selects a three-lap limit.
    /// </summary>
    public RepairChoice.Subcategory autoTyres = RepairChoice.Subcategory.Soft;
    /// <summary>
    /// Set when ExitTransition starts and cleared once AI has finished driving out; the auto-drive
    /// warning appears only if it is still set two seconds after the exit animation.
    /// </summary>
    bool autodriveWarn;
    /// <summary>
    /// Non-zero values from FuelByMouse replace the Fuel axis in both fuel loops.
    /// </summary>
    float fuelByMouse;

    /// <summary>
    /// Obtains the pump sound and numbers the garages once, before any pit visit can use them.
    /// </summary>
    void Awake()
    {
        fuelFillNoise = NoiseHandle.Obtain(gameObject, "PitFuelPump");
        for (int i =0;i < garages.Length; ++i)
        {
            garages[i].index = i;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Pre-race entry point. The player number is one-based for the input-glyph tag, so playerIndex
    /// 0 gives "[P1_MORE_OR_LESS_FUEL]"; CanRemoveFuel is 1 because the pre-race loop accepts a
    /// negative fuel axis.
    /// </summary>
    public void PreRaceSetup(bool showStrategyPanel = false)
    {
        int playerNumber = racingContext.playerIndex + 1;
        moreLessFuelIcons.SetUnlocalisedText("[P" + playerNumber + "_MORE_OR_LESS_FUEL]");
        // Both canvases stay hidden until PreRaceFuel decides which one to show after the car has
        // stopped.
        mainCanvas.SetActive(false);
        strategyCanvas.SetActive(false);
        TWK.CanRemoveFuel = 1;
        TWK.CameraState = "Pitting";
        TWK.ShowRewinds = 0;
        playingMinigame = true;
        racingContext.PitLightState = 0;
        if(Rewind.inst)
            Rewind.inst.enabled = false;
        vehicle = racingContext.vehicle;
        carStopped = false;
        player = racingContext.player;
        // The car collider stays off while the car drives to and from the pit box.
        vehicle.carCollider.enabled = false;


        // The world colliders stay off while the car is teleported and driven toward the box;
        // PreRaceCarAnimation turns them back on when it arrives.
        SetWorldCollisionEnabled(false);

        StartCoroutine(PreRaceTransition(showStrategyPanel));
    }

    /// <summary>
    /// Toggles the two world colliders found by child path; if either path is missing, Find returns
    /// null and the GetComponent call throws a NullReferenceException.
    /// </summary>
    void SetWorldCollisionEnabled(bool enabled)
    {
        var col = vehicle.transform.Find("Car_chasis/WorldColliderL").GetComponent<Collider>();
        col.enabled = enabled;
        col = vehicle.transform.Find("Car_chasis/WorldColliderR").GetComponent<Collider>();
        col.enabled = enabled;
    }

    /// <summary>
    /// Sets the hint flags, gives player 0 the mouse, switches the context to pit mode and starts
    /// the car and fuel coroutines side by side, which then coordinate through carStopped; the
    /// coroutine itself finishes in its first step.
    /// </summary>
    IEnumerator PreRaceTransition(bool showStrategyPanel = false)
    {
        racingContext.PitHintAddFuel = 1;
        racingContext.PitHintSelect = 0;
        racingContext.PitHintStick = 1;
        if (racingContext.playerIndex == 0)
            UISettings.uiWantsMouse = true;
        racingContext.SwitchToPits();
        StartCoroutine(PreRaceCarAnimation());
        StartCoroutine(PreRaceFuel(showStrategyPanel));
        racingContext.CanRepair = 1;
        yield break;
    }

    /// <summary>
    /// Applies a strategy code. Codes starting with 1 use tankMult 1; Custom, 2S and 2W keep 2. The
    /// starting fuel is the tier's fuel-per-lap times extraLaps, capped at tank capacity.
    /// </summary>
    public void ChooseStrat(string s)
    {
        // Reset on every call so that only 1H and 1W leave a tyre type other than Soft.
        autoTyres = RepairChoice.Subcategory.Soft;
        stratChosen = s;
        float tankMult = 2;
        // Wet and dry choices are remembered separately so HighlightLastChosenStrat can preselect
        // the one matching the current weather.
        if (stratChosen.Contains("W"))
            TWK.P1LastWetStratChosen = stratChosen; 
        else
            TWK.P1LastStratChosen = stratChosen;
        switch (stratChosen)
        {
            case "Custom":
                TWK.P1LastWetStratChosen = stratChosen;
                break;
            case "1S":
                tankMult = 1;
                FitSpecificTyres(RepairChoice.Subcategory.Soft);
                break;
            case "1H":
                tankMult = 1;
                FitSpecificTyres(RepairChoice.Subcategory.Hard);
                autoTyres = RepairChoice.Subcategory.Hard;
                break;
            case "1W":
                tankMult = 1;
                FitSpecificTyres(RepairChoice.Subcategory.Wet);
                // With 1W, races of 1 to 4 laps plan Soft tyres for later; any other lap count,
                // including 0, plans Hard.
                if (CONT.WorldEvent.Laps > 0 && CONT.WorldEvent.Laps <= 4)
                    autoTyres = RepairChoice.Subcategory.Soft;
                else
                    autoTyres = RepairChoice.Subcategory.Hard;
                break;
            case "2S":
                FitSpecificTyres(RepairChoice.Subcategory.Soft);
                break;
            case "2W":
                FitSpecificTyres(RepairChoice.Subcategory.Wet);
                break;
        }
        // Float division, clamped to 1 to 3, with +0.5 before truncation so the result rounds to
        // the nearest whole number. For example, 6 laps with tankMult 1 gives 6/2=3, so 3 laps; 6
        // laps with tankMult 2 gives 6/3=2, so 2; 5 laps with tankMult 2 gives 1.67+0.5, truncated
        // to 2.
        int extraLaps = (int)(Mathf.Clamp(CONT.WorldEvent.Laps / (tankMult + 1), 1, 3) + 0.5f);
        racingContext.vehicle.fuelTank.contents = Mathf.Min(CONT.ActiveTrackData.fuelPerLapByTier[CONT.WorldEvent.Tier] * extraLaps, racingContext.vehicle.fuelTank.capacity);
    }


    /// <summary>
    /// Shows a strategy button only if its code appears in the string. "1H 2S" shows 1H and 2S and
    /// hides 1W, 1S and 2W; the Custom button is never touched.
    /// </summary>
    void ShowStrats(string strats)
    {
        strategyCanvas.FindInChildren("1H").SetActive(strats.Contains("1H"));
        strategyCanvas.FindInChildren("1W").SetActive(strats.Contains("1W"));
        strategyCanvas.FindInChildren("1S").SetActive(strats.Contains("1S"));
        strategyCanvas.FindInChildren("2S").SetActive(strats.Contains("2S"));
        strategyCanvas.FindInChildren("2W").SetActive(strats.Contains("2W"));
    }

    /// <summary>
    /// Reads the wet memory if any offered code contains W and the dry memory otherwise, and
    /// selects the button only if it exists and is active, so a remembered choice not offered under
    /// the current weather is ignored.
    /// </summary>
    void HighlightLastChosenStrat(string strats)
    {
        string laststrat = TWK.P1LastStratChosen;
        if (strats.Contains("W"))
            laststrat = TWK.P1LastWetStratChosen;
        GameObject o = strategyCanvas.FindInChildren(laststrat);
        if (o != null && o.activeSelf)
            strategyCanvas.GetComponentInChildren<NavScrollList>().SelectTransform(o.transform);
    }

    /// <summary>
    /// Chooses an advice text and a speaker for a strategy. Outside multiplayer, with no functional
    /// engineer, the commercial hire or pit crew speaks one generic line. Otherwise the engineer
    /// speaks: races of four laps or fewer get one fixed line, and longer races are sorted into
    /// dry, wet or changing weather, then by stop count, track length, tight corners, long pit lane
    /// and tyre wear.
    /// </summary>
    public void CommentOnStrat(string strat)
    {
        string txt = "";
        float shortLap = 2.5f;
        bool lowTyreWear = (CONT.ActiveTrackData.tyreWear == "[SETUP_INFO_TYREWEAR_LOW]");
        // Tyre wear is compared against localisation keys, so these flags depend on the track data
        // storing exactly those keys.
        bool highTyreWear = (CONT.ActiveTrackData.tyreWear == "[SETUP_INFO_TYREWEAR_HIGH]");
	    if(CONT.WorldEvent.raceType != "Multiplayer" && !CastList.inst.hiredEngineer.Functional())
	    {
		    // The integer Random.Range(0,2) returns 0 or 1, so the commercial hire speaks half the
		    // time when available, and always speaks when the pit crew is not functional.
		    if(CastList.inst.hiredCommercial.Functional() && (Random.Range(0,2) == 1 || !CastList.inst.hiredPitCrew.Functional()))
			{
				Context.Box("Advice", CastList.inst.hiredCommercial);
				txt = "[RACE_ADVICE_COMMERCIAL]";
			} else {
				Context.Box("Advice", CastList.inst.hiredPitCrew);
				txt = "[RACE_ADVICE_PITCREW]";
			}
	    } else {
		    Context.Box("Advice", CastList.inst.hiredEngineer);
            if (CONT.WorldEvent.laps > 4)
            {
                // Dry band: both later rain chances are under 30 percent and the starting rain
                // rate is under 0.3.
                if (TWK.RainChanceMid < 30 && TWK.RainChanceLate < 30 && TWK.StartingRainRate < 0.3f)
                {
                    switch (strat)
                    {
                        case "1W":
                        case "1S":
                        case "1H":
                            // Tracks shorter than 2.5 km count as short.
                            if (CONT.ActiveTrackData.lengthKM < shortLap)
                            {
                                txt = "[RACE_ADVICE_DRY_1_SHORT]";
                            }
                            else
                            {
                                if (CONT.ActiveTrackData.tightCorners)
                                {
                                    txt = "[RACE_ADVICE_DRY_1_LONG_WINDING]";
                                }
                                else
                                {
                                    txt = "[RACE_ADVICE_DRY_1_LONG]";
                                }
                            }
                            break;
                        case "2W":
                        case "2S":
                        case "2H":
                            if (CONT.ActiveTrackData.lengthKM < shortLap)
                            {
                                txt = "[RACE_ADVICE_DRY_2_SHORT]";
                            }
                            else
                            {
                                if (CONT.ActiveTrackData.tightCorners)
                                {
                                    txt = "[RACE_ADVICE_DRY_2_LONG_WINDING]";
                                }
                                else if (CONT.ActiveTrackData.longPitLane)
                                {
                                    txt = "[RACE_ADVICE_DRY_2_LONG_LONGPIT]";
                                }
                                else
                                {
                                    txt = "[RACE_ADVICE_DRY_2_LONG]";
                                }
                            }
                            break;
                        // Covers Custom and any code not listed above.
                        default:
                            if (CONT.ActiveTrackData.lengthKM < shortLap)
                            {
                                if (highTyreWear)
                                    txt = "[RACE_ADVICE_DRY_CUSTOM_SHORT_HIGH]";
                                else
                                    txt = "[RACE_ADVICE_DRY_CUSTOM_SHORT_LOW]";
                            }
                            else
                            {
                                if (CONT.ActiveTrackData.tightCorners)
                                {
                                    txt = "[RACE_ADVICE_DRY_CUSTOM_LONG_WINDING]";
                                }
                                else if (CONT.ActiveTrackData.longPitLane)
                                {
                                    txt = "[RACE_ADVICE_DRY_CUSTOM_LONG_LONGPIT]";
                                }
                                else if (highTyreWear)
                                {
                                    txt = "[RACE_ADVICE_DRY_CUSTOM_LONG_HIGH]";
                                }
                                else
                                {
                                    txt = "[RACE_ADVICE_DRY_CUSTOM_LONG]";
                                }
                            }
                            break;
                    }
                }
                else if (TWK.RainChanceMid > 70 && TWK.RainChanceLate > 70 && TWK.StartingRainRate > 0.5f)
                {
                    // Wet band needs all three values above 70, 70 and 0.5; any mix between the
                    // dry and wet bands falls through to the changing-weather advice below.
                    switch (strat)
                    {
                        case "1W":
                        case "1S":
                        case "1H":
                            if (CONT.ActiveTrackData.lengthKM < shortLap)
                            {
                                txt = "[RACE_ADVICE_WET_1_SHORT]";
                            }
                            else
                            {
                                txt = "[RACE_ADVICE_WET_1_LONG]";
                            }
                            break;
                        case "2W":
                        case "2S":
                        case "2H":
                            if (CONT.ActiveTrackData.lengthKM < shortLap)
                            {
                                txt = "[RACE_ADVICE_WET_2_SHORT]";
                            }
                            else
                            {
                                if (CONT.ActiveTrackData.longPitLane)
                                {
                                    txt = "[RACE_ADVICE_WET_2_LONG_LONGPIT]";
                                }
                                else
                                {
                                    txt = "[RACE_ADVICE_WET_2_LONG]";
                                }
                            }
                            break;
                        default:
                            txt = "[RACE_ADVICE_WET_CUSTOM]";
                            break;
                    }
                }
                else
                {
                    switch (strat)
                    {
                        case "1W":
                        case "1S":
                        case "1H":
                            if (CONT.ActiveTrackData.lengthKM < shortLap)
                            {
                                txt = "[RACE_ADVICE_CHANGE_1_SHORT]";
                            }
                            else
                            {
                                txt = "[RACE_ADVICE_CHANGE_1_LONG]";
                            }
                            break;
                        case "2W":
                        case "2S":
                        case "2H":
                            if (CONT.ActiveTrackData.lengthKM < shortLap)
                            {
                                txt = "[RACE_ADVICE_CHANGE_2_SHORT]";
                            }
                            else
                            {
                                txt = "[RACE_ADVICE_CHANGE_2_LONG]";
                            }
                            break;
                        default:
                            txt = "[RACE_ADVICE_CHANGE_CUSTOM]";
                            break;
                    }
                }
            }
            else
            {
                txt = "[RACE_ADVICE_4_LAPS]";
            }
	    }
        // The chosen key is localised only here; if no branch matched, txt stays empty.
        strategyCanvas.SetChildText("Text_Hint", txt.Loc());
    }

    /// <summary>
    /// Picks the offered strategies and fills the weather forecast panel. Starting rain under 0.5
    /// with 4 or fewer laps gives "1S", and with more laps "1H 2S". Rain of 0.5 or more gives "1W
    /// 2W" for more than 4 laps and "1W" otherwise. The returned string is used for highlighting.
    /// </summary>
    string ConfigureStrategyPanel()
    {
        var strats = "";
        if (TWK.StartingRainRate < 0.5f)
        {
            if (CONT.WorldEvent.Laps <= 4)
            {
                // Races of four laps or fewer have no laps 5 to 6, so that forecast slot is
                // hidden.
                lap56Weather.SetActive(false);
                strats = "1S";
                ShowStrats(strats);
            }
            else
            {
                lap56Weather.SetActive(true);
                strats = "1H 2S";
            }
        }
        else
        {
            if (CONT.WorldEvent.Laps > 4)
            {
                lap56Weather.SetActive(true);
                strats = "1W 2W";
            }
            else
            {
                lap56Weather.SetActive(false);
                strats = "1W";
            }
        }
        ShowStrats(strats);
        //1-2
        if (TWK.StartingRainRate > 0.7f)
            lap12Weather.GetImage("Img_Icon").sprite = wetSprite;
        else if (TWK.StartingRainRate > 0.3f)
            lap12Weather.GetImage("Img_Icon").sprite = cloudSprite;
        else
            lap12Weather.GetImage("Img_Icon").sprite = sunSprite;
        // The starting rain rate is a fraction, shown as a truncated percentage: 0.456 shows "45%"
        // with the cloud icon, since it lies above 0.3 but not above 0.7.
        lap12Weather.SetChildText("Text_Percentage", ((int)(TWK.StartingRainRate * 100)).ToString() + "%");
        //3-4
        if (TWK.RainChanceMid < 30)
            lap34Weather.GetImage("Img_Icon").sprite = sunSprite;
        else if (TWK.RainChanceMid < 70)
            lap34Weather.GetImage("Img_Icon").sprite = cloudSprite;
        else
            lap34Weather.GetImage("Img_Icon").sprite = wetSprite;
        // Mid- and late-race chances are already percentages and are truncated for display; under
        // 30 shows sun, under 70 cloud, and anything else, including exactly 70, shows rain.
        lap34Weather.SetChildText("Text_Percentage", ((int)TWK.RainChanceMid).ToString() + "%");
        //5-6
        if (TWK.RainChanceLate < 30)
            lap56Weather.GetImage("Img_Icon").sprite = sunSprite;
        else if (TWK.RainChanceLate < 70)
            lap56Weather.GetImage("Img_Icon").sprite = cloudSprite;
        else
            lap56Weather.GetImage("Img_Icon").sprite = wetSprite;
        lap56Weather.SetChildText("Text_Percentage", ((int)TWK.RainChanceLate).ToString() + "%");
        return strats;
    }

    /// <summary>
    /// Pre-race fuel flow: waits for the car to reach the box, optionally runs the strategy panel,
    /// shows first-time hints for player 0, then reads fuel input every frame until carStopped is
    /// cleared.
    /// </summary>
    IEnumerator PreRaceFuel(bool showStrategyPanel = false)
    {
        pendingHints = true;
        bool filling = false;
        while (!carStopped)
            yield return null;

        if (showStrategyPanel)
        {
            var strats = ConfigureStrategyPanel();
            stratChosen = "";
            strategyCanvas.SetActive(true);
            mainCanvas.SetActive(false);
            HighlightLastChosenStrat(strats);
            // Polls until a strategy button calls ChooseStrat.
            while (stratChosen == "")
                yield return null;
            // A preset strategy has already set fuel and tyres in ChooseStrat, so the car leaves
            // at once; only Custom goes on to manual fuelling.
            if(stratChosen != "Custom")
            {
                TryLeavePit();
                yield break;
            }
        }
        strategyCanvas.SetActive(false);
        mainCanvas.SetActive(true);
        // Set here for the in-race Refuel loop; the pre-race loop below uses preRaceFuelRate
        // instead.
        refuelRate = CONT.Tier.bonusRefuel > 0 ? 20 : 10;
        if(racingContext.playerIndex == 0)
        {
            // In multiplayer, the one-time multiplayer pit hint is turned into the general pit
            // hint, so the same FirstTimeHint screen shows it.
            if(CONT.WorldEvent.raceType == "Multiplayer" && TWK.FirstTimeHintMPPits == 1)
            {
                TWK.FirstTimeHintPits = 1;
                TWK.FirstTimeHintMPPits = 0;
            }
            StartCoroutine(FirstTimeHint());
            // FirstTimeHint freezes time while the flag is 1, and fuelling waits on the same flag
            // so it cannot start behind the hint.
            while (TWK.FirstTimeHintPits == 1)
            {
                yield return null;
            }
        }
        pendingHints = false;

        while (carStopped)
        {
            float fuel = player.GetAxis("Fuel");
            if (fuelByMouse != 0)
                fuel = fuelByMouse;
            // A 0.2 dead zone in either direction, because pre-race fuelling can also remove fuel.
            if (Mathf.Abs(fuel) > 0.2)
            {
                if(!filling)
                {
                    Hullabaloo.AutoPlay("PitFuelOn");
                    fuelFillNoise.Ramp(0.5f).Play();
                }

                filling = true;
                racingContext.PitHintAddFuel = 0;
                // The lower bound of 30 stops the tank from being drained below 30. For example,
                // contents 31, rate 10, axis -1 and a 0.2 s frame give 29, which is clamped to 30.
                vehicle.fuelTank.contents = Mathf.Clamp(vehicle.fuelTank.contents + preRaceFuelRate * fuel * Time.deltaTime, 30, vehicle.fuelTank.capacity);
            }
            else
            {
                if(filling)
                {
                    Hullabaloo.AutoPlay("PitFuelOff");
                    fuelFillNoise.Stop();
                }
                filling = false;
                racingContext.PitHintAddFuel = 1;
            }

            // The leave button is checked after the frame's yield; TryLeavePit clearing carStopped
            // ends this loop on its next check and releases PreRaceCarAnimation.
            yield return null;

            if (player.GetButton("LeavePit"))
                TryLeavePit();
        }
    }

    /// <summary>
    /// Shows the pitting hint, lets two frames pass, then sets timeScale to 0. Frame-based yields
    /// keep running at timeScale 0, so the loop still polls until the flag is cleared. If the flag
    /// is already 0, time is restored at once.
    /// </summary>
    IEnumerator FirstTimeHint()
    {
        GameObject hintObject = GameObject.Find("RaceMenus").FindInChildren("PittingHint");
        hintObject.SetActive(true);
        yield return null;
        yield return null;
        Time.timeScale = 0;
        while (TWK.FirstTimeHintPits == 1)
        {
            yield return null;
        }
        Time.timeScale = 1;
        hintObject.SetActive(false);
    }

    /// <summary>
    /// Same sequence as FirstTimeHint for the auto-pit hint, waiting on its own flag.
    /// </summary>
    IEnumerator FirstTimeAutoPitHint()
    {
        GameObject hintObject = GameObject.Find("RaceMenus").FindInChildren("AutoPittingHint");
        hintObject.SetActive(true);
        yield return null;
        yield return null;
        Time.timeScale = 0;
        while (TWK.FirstTimeHintAutoPits == 1)
        {
            yield return null;
        }
        Time.timeScale = 1;
        hintObject.SetActive(false);
    }

    /// <summary>
    /// Leaves only when no repairs are active and the debug console is closed. Unlike the leave
    /// check in Refuel, it ignores blockExit and auto-fuelling.
    /// </summary>
    public void TryLeavePit()
    {
        if (racingContext.activeRepairs.Count == 0 && !DebugConsole.isOnScreen)
        {
            carStopped = false;
            racingContext.PitHintStick = 0;
            racingContext.PitHintAddFuel = 0;
            fuelFillNoise.Stop();
            if (racingContext.playerIndex == 0)
                UISettings.uiWantsMouse = false;
        }
    }

    /// <summary>
    /// Pre-race car sequence: saves the grid pose, holds the car still, teleports it to the pit
    /// entry, drives it into the box, waits for carStopped to clear, accelerates it out, then puts
    /// it back on the saved grid pose.
    /// </summary>
    IEnumerator PreRaceCarAnimation()
    {
        Vector3 gridPos = vehicle.rigid.position;
        Quaternion gridOrientation = vehicle.rigid.rotation;
        vehicle.rigid.velocity = Vector3.zero;
        vehicle.control.selfDrive = true;
        vehicle.control.aiVersion = -1;
        vehicle.handBrake = false;
        float oldDrag = vehicle.rigid.drag;
        // Very high drag halts residual motion during the half-second wait; the previous drag is
        // restored afterwards.
        vehicle.rigid.drag = 100000;
        vehicle.control.motor = 0;
        yield return new WaitForSeconds(0.5f);
        vehicle.rigid.drag = oldDrag;
        vehicle.driverInfo.gameObject.SetActive(false);
        vehicle.transform.position = enterPitPoint.transform.position;
        vehicle.transform.forward = enterPitPoint.transform.forward;
        vehicle.rigid.angularVelocity = Vector3.zero;
        vehicle.control.leftRight = 0;
        var r = vehicle.transform.rotation;
        vehicle.rigid.rotation = r;
        float pitTime = 0;
        TWK.PitTimer = "";
        TWK.PitSubTimer = "";
        bool hasStopped = false;
        // hasStopped keeps the loop running before the car first arrives, while carStopped is
        // still false; after arrival, the loop ends when a leave check clears carStopped.
        while (carStopped || !hasStopped)
        {
            // f is the remaining distance from the car to this object along the entry's forward
            // axis. Velocity is 3 times f, so the car slows as it closes in: 10 m out gives 30,
            // and 1 m gives 3. The clamp at 0 stops it reversing, and under 0.5 counts as arrived.
            var f = Vector3.Dot(enterPitPoint.transform.forward, transform.position - vehicle.transform.position);
            vehicle.rigid.velocity = enterPitPoint.transform.forward * 3 * Mathf.Clamp(f, 0, 1000f);
            if(f < 0.5f)
            {
                SetWorldCollisionEnabled(true);
                carStopped = true;
                hasStopped = true;
                if(pitTime == 0)
                {
                    pitTime = Time.time;
                }
                // Light state 1 while auto-fuelling, exit-blocked or repairing, otherwise 2.
                racingContext.PitLightState = (autofuelling || blockExit || racingContext.RepairsActive > 0) ? 1 : 2;
                int t = (int)(Time.time - pitTime);
            }
            yield return new WaitForFixedUpdate();
        }

        // Starts the camera trigger and HUD removal immediately while the car accelerates away
        // from the box.
        StartCoroutine(ExitToGrid(0));
        float time = 0;
        while (time < 0.5f)
        {
            // Linear ramp: with resumeSpeed 45, at 0.4 s the velocity is 45*0.4*0.5 = 9 along the
            // entry axis.
            vehicle.rigid.velocity = enterPitPoint.transform.forward * (resumeSpeed * time * 0.5f);
            yield return new WaitForFixedUpdate();
            time += Time.fixedDeltaTime;
        }

        time = 0;

        racingContext.PitsToPreRace();
        TWK.ShowRewinds = CONT.WorldEvent.raceType != "Multiplayer" ? 1 : 0;

        // Teleports back to the saved grid pose and returns control to the player with the
        // handbrake on and the collider restored.
        vehicle.transform.position = gridPos;
        vehicle.transform.rotation = gridOrientation;
        vehicle.rigid.angularVelocity = Vector3.zero;
        vehicle.rigid.velocity = Vector3.zero;
        vehicle.handBrake = true;
        vehicle.control.selfDrive = false;
        vehicle.carCollider.enabled = true;
        FlowPump.Message("LeftPitForGrid");


        time = 0;
        // The grid pose and zero motion are rewritten every fixed step for one second before the
        // minigame is marked finished.
        while (time < 1.0f)
        {
            vehicle.transform.position = gridPos;
            vehicle.transform.rotation = gridOrientation;
            vehicle.rigid.angularVelocity = Vector3.zero;
            vehicle.rigid.velocity = Vector3.zero;

            yield return new WaitForFixedUpdate();
            time += Time.fixedDeltaTime;
        }

        playingMinigame = false;
    }

    /// <summary>
    /// In-race entry point: counts the stop in the race record and goals, allows adding fuel only,
    /// disables rewind, starts Transition and notifies the other contexts.
    /// </summary>
    public void PlayMinigame()
    {
        int playerNumber = racingContext.playerIndex + 1;
        moreLessFuelIcons.SetUnlocalisedText("[P" + playerNumber + "_ONLY_MORE_FUEL]");
        TWK.CanRemoveFuel = 0;
        racingContext.vehicle.raceRecord.pitCount += 1;
        TWK.ShowRewinds = 0;
        playingMinigame = true;
        racingContext.PitLightState = 0;
        CONT.Goals.PitstopCount += 1;
        if (Rewind.inst)
            Rewind.inst.enabled = false;
        vehicle = racingContext.vehicle;
        vehicle.carCollider.enabled = false;
        carStopped = false;
        player = racingContext.player;
        StartCoroutine(Transition());

        if(racingContext.playerIndex == 0)
            UISettings.uiWantsMouse = true;
        // With the perk in a single-context race, each stop gives one rewind charge capped at the
        // starting retries: 2 charges with a cap of 3 gives 3, and 3 stays 3.
        if (Perks.PerkRegistry.pitGivesRewind && RacingContextManager.inst.activeRacingContexts.Count == 1)
        {
            TWK.Retries = Rewind.inst.charges = Mathf.Min(Rewind.inst.charges + 1, TWK.StartRetries);
        }
        // The fuel still in the tank on entry is added to the waste-fuel score before any
        // refuelling.
        vehicle.raceRecord.ScoreWasteFuel += vehicle.fuelTank.contents;
        foreach (RacingContext c in RacingContextManager.inst.activeRacingContexts)
        {
            if(c != racingContext)
            {
                Context.Box("MPlayer", racingContext);
                c.feedback.QueuePitMessage("[PIT_MP_PLAYER_PITTING]", "Pete", "PM_Appear", racingContext.feedback.PitMessageInfo);
            }
        }
    }

    /// <summary>
    /// Plays the camera trigger, and after 0.5 s clears pit messages, shows the pit HUD and starts
    /// the car, refuel and repair coroutines together; repairs are enabled 0.5 s later.
    /// </summary>
    IEnumerator Transition()
    {
        racingContext.PitHintAddFuel = 1;
        racingContext.PitHintSelect = 0;
        racingContext.PitHintStick = 1; 
        pitCamTransitionAnim.SetTrigger("Pitting");
        yield return new WaitForSeconds(0.5f);
        racingContext.feedback.DismissAllPitMessages();

        racingContext.PitHudActive = 1;
        // Gives the mouse to keyboard users not on mobile, in addition to player 0, who gets it in
        // PlayMinigame.
        if (SetGelDotVisByInputController.UsingKeyboard() && TWK.RunningOnMobile == 0)
            UISettings.uiWantsMouse = true;
        racingContext.SwitchToPits();
        StartCoroutine(CarAnimation());
        StartCoroutine(Refuel());
        StartCoroutine(Repair());

        yield return new WaitForSeconds(0.5f);
        racingContext.CanRepair = 1;
    }

    /// <summary>
    /// Pre-race exit: disables repairs and, after the delay, plays the pit camera trigger and hides
    /// the pit HUD.
    /// </summary>
    IEnumerator ExitToGrid(float delay)
    {
        racingContext.CanRepair = 0;
        yield return new WaitForSeconds(delay);
        pitCamTransitionAnim.SetTrigger("Pitting");
        racingContext.PitHudActive = 0;
        UISettings.uiWantsMouse = false;
    }

    /// <summary>
    /// In-race exit animation. The stopwatch needle is scrubbed by hand with speed 0: for 1.5 s,
    /// time is pitDuration * max(0, 1 - until). It stays at 0 for the first 0.5 s and reaches half
    /// of pitDuration when until is 0.5, which is also when the HUD is hidden.
    /// </summary>
    IEnumerator ExitTransition(float delay, float pitDuration)
    {
        autodriveWarn = true;
        racingContext.CanRepair = 0;
        yield return new WaitForSeconds(delay);

        pitCamTransitionAnim.SetTrigger("LeavePit");
        UISettings.uiWantsMouse = false;
        AnimationState stopWatchAnim = MyExtensions.GetComponentInChild<Animation>(gameObject, "UI_Stopwatch")["Stopwatch_Needle"];
        stopWatchAnim.enabled = true;
        stopWatchAnim.weight = 1;
        stopWatchAnim.speed = 0;
        stopWatchAnim.time = 0;
        float until = 1.5f;
        while (until > 0)
        {
            stopWatchAnim.time = pitDuration * Mathf.Max(0, 1 - until);
            until -= Time.deltaTime;
            if (until <= 0.5)
            {
                racingContext.PitHudActive = 0;
            }
            yield return null;
        }
        stopWatchAnim.time = pitDuration;

        foreach (RacingContext c in RacingContextManager.inst.activeRacingContexts)
        {
            if (c != racingContext)
            {
                Context.Box("MPlayer", racingContext);
                c.feedback.QueuePitMessage("[PIT_MP_PLAYER_LEAVING]", "Pete", "PM_Appear", racingContext.feedback.PitMessageInfo);
            }
        }
        // Waits two seconds after notifying the other players; the warning appears only if
        // CarAnimation has not yet cleared autodriveWarn.
        yield return new WaitForSeconds(2);
        if (autodriveWarn)
            racingContext.autoDriveWarn.SetActive(true);
    }

    /// <summary>
    /// In-race car sequence: stops the car, teleports it to the pit entry, waits the entry delay,
    /// drives it into the box while running the pit timer, waits for carStopped to clear,
    /// accelerates it out, then places it at resumePoint and lets AI drive the pit exit before
    /// returning control.
    /// </summary>
    IEnumerator CarAnimation()
    {
        randomTyresFitted[0] = randomTyresFitted[1] = randomTyresFitted[2] = randomTyresFitted[3] = default(RepairChoice.Subcategory);
        autotyring = false;
        vehicle.rigid.velocity = Vector3.zero;
        vehicle.control.selfDrive = true;
        vehicle.control.aiVersion = -1;
        float oldDrag = vehicle.rigid.drag;
        vehicle.rigid.drag = 100000;
        vehicle.control.motor = 0;
        yield return new WaitForSeconds(0.5f);
        vehicle.rigid.drag = oldDrag;
        vehicle.transform.position = enterPitPoint.transform.position;
        vehicle.transform.forward = enterPitPoint.transform.forward;
        vehicle.rigid.angularVelocity = Vector3.zero;
        vehicle.control.leftRight = 0;
        if(extraDelay > 0)
        {
            yield return new WaitForSeconds(extraDelay);
        }
        // Whole laps completed are the race distance divided by track length, truncated. Equality
        // with Laps - 1 means the car is on its final lap, which uses the separate last-lap delay;
        // for example, 6 laps and 5.3 lengths gives 5. One second is added in both cases.
        if ((int)(vehicle.trackCounter.racePosition.y / Environment.inst.trackLength) == (CONT.WorldEvent.Laps - 1))
            yield return new WaitForSeconds(Environment.inst.lastLapPitEntryDelay + 1);
        else
            yield return new WaitForSeconds(Environment.inst.pitEntryDelay + 1);
        float pitTime = 0;
        TWK.PitTimer = "0:00";
        TWK.PitSubTimer = "00";
        float pitDuration = 0;
        bool hasStopped = false;
        while (carStopped || !hasStopped)
        {
            var f = Vector3.Dot(enterPitPoint.transform.forward, transform.position - vehicle.transform.position);
            vehicle.rigid.velocity = enterPitPoint.transform.forward * 3 * Mathf.Clamp(f, 0, 1000f);
            // Unlike the pre-race version, the position is rewritten onto the entry's forward line
            // at 20 - f along it and the rotation is locked to the entry, so the car moves only
            // along that line.
            vehicle.rigid.position = enterPitPoint.transform.position + enterPitPoint.transform.forward * (20 - f);
            vehicle.rigid.angularVelocity = Vector3.zero;
            vehicle.rigid.rotation = enterPitPoint.transform.rotation;
            if (f < 0.5f)
            {
                carStopped = true;
                hasStopped = true;
                if (pitTime == 0)
                {
                    pitTime = Time.time;
                }
                // Light state 1 while auto-fuelling, exit-blocked or repairing, otherwise 2.
                racingContext.PitLightState = (autofuelling || blockExit || racingContext.RepairsActive > 0) ? 1 : 2;
                pitDuration = Time.time - pitTime;
                int pitDurationSecs = (int)pitDuration;
                int pitDurationSubSecs = (int)((pitDuration - pitDurationSecs) * 100);
                TWK.PitSubTimer = "";
                // Minutes, then seconds, then hundredths, each two digits: 75.437 s gives
                // "1:15.43".
                TWK.PitTimer = (pitDurationSecs / 60).ToString() + ":" + (pitDurationSecs % 60).ToString("d2") + "." + pitDurationSubSecs.ToString("d2");
            }
            yield return new WaitForFixedUpdate();
        }
        StartCoroutine(ExitTransition(0, pitDuration));
        for (float time = 0; time < 0.5f; time += Time.fixedDeltaTime)
        {
            vehicle.rigid.velocity = enterPitPoint.transform.forward * (resumeSpeed * time * 0.5f);
            yield return new WaitForFixedUpdate();
        }
        TWK.ShowRewinds = CONT.WorldEvent.raceType != "Multiplayer" ? 1 : 0;
        // Teleports to resumePoint at resumeSpeed and puts AI into the pit-leave stage; control
        // returns only after the AI clears its pitting flag.
        vehicle.transform.position = resumePoint.transform.position;
        vehicle.transform.forward = resumePoint.transform.forward;
        vehicle.rigid.angularVelocity = Vector3.zero;
        vehicle.rigid.velocity = resumePoint.transform.forward * resumeSpeed;
        vehicle.control.selfDrive = true;
        vehicle.control.aiVersion = 2;
        racingContext.PitsToRace();
        vehicle.control.pitStage = CarControl.PitStage.Leave;
        vehicle.control.pitting = true;
        if (racingContext.playerIndex == 0)
            UISettings.uiWantsMouse = false;
        playingMinigame = false;
        while (vehicle.control.pitting) yield return new WaitForFixedUpdate();

        // Clearing the flag here stops ExitTransition from showing the warning if AI finished
        // within its two-second wait.
        autodriveWarn = false;
        racingContext.autoDriveWarn.SetActive(false);
        vehicle.control.selfDrive = false;
        vehicle.control.aiVersion = -1;

        // Rewind is reset as well as re-enabled.
        if (Rewind.inst)
        {
            Rewind.inst.enabled = true;
            Rewind.inst.Reset();
        }
    }

    /// <summary>
    /// Non-zero values override the Fuel axis in both fuel loops; passing 0 returns control to the
    /// axis.
    /// </summary>
    public void FuelByMouse(float amt)
    {
        fuelByMouse = amt;
    }

    /// <summary>
    /// In-race fuel loop: waits for the car to stop, shows the hint screen, then adds fuel each
    /// frame until the leave check clears carStopped; fuel can only be added, never removed.
    /// </summary>
    IEnumerator Refuel()
    {
        mainCanvas.SetActive(true);
        strategyCanvas.SetActive(false);
        bool filling = false;
        while (!carStopped)
            yield return null;

        pendingHints = true;
        if (Perks.PerkRegistry.autoFuel)
        {
            // Greyed out when the autoFuel perk handles fuelling.
            fuelButtonIcon.color = new Color(0.5f, 0.5f, 0.5f, 1);
        }
        else
        {
            fuelButtonIcon.color = Color.white;
        }
        // Runs the hint coroutine inline, so fuelling does not begin until it returns.
        if (Perks.PerkRegistry.autoFuel && Perks.PerkRegistry.autoTyres)
            yield return FirstTimeAutoPitHint();
        else
            yield return FirstTimeHint();
        
        pendingHints = false;

        // Auto-fuel target: with fuelPerLap 8, Soft tyres fill to 16 and other tyres to 24.
        float shortRaceFuel = CONT.ActiveTrackData.fuelPerLapByTier[CONT.WorldEvent.tier] * 2;
        float longRaceFuel = CONT.ActiveTrackData.fuelPerLapByTier[CONT.WorldEvent.tier] * 3;
        float autoFuelLimit = autoTyres == RepairChoice.Subcategory.Soft ? shortRaceFuel : longRaceFuel;

        while (carStopped)
        {
            float fuel = player.GetAxis("Fuel");
            if (fuelByMouse != 0)
                fuel = fuelByMouse;
            if (blockFuel)
                fuel = 0;

            // Auto-fuelling overrides manual input, including when blockFuel is set, until the
            // tank reaches the limit.
            if (Perks.PerkRegistry.autoFuel && vehicle.fuelTank.contents < autoFuelLimit)
            {
                fuel = 1;
                autofuelling = true;
            }
            else
            {
                autofuelling = false;
            }
            // No dead zone and no removal: any positive input fills at the full rate regardless of
            // magnitude, and negative input counts as none.
            if (fuel > 0)
            {
                if (!filling)
                {
                    Hullabaloo.AutoPlay("PitFuelOn");
                    fuelFillNoise.Ramp(0.5f).Play();
                }
                filling = true;
                racingContext.PitHintAddFuel = 0;
                // For example, rate 10 with modifier 1 adds 5 units over 0.5 s, capped at
                // capacity.
                vehicle.fuelTank.contents = Mathf.Min(vehicle.fuelTank.capacity, vehicle.fuelTank.contents + refuelRate * Perks.PerkRegistry.fuellingRateMod * Time.deltaTime);
            }
            else
            {
                racingContext.PitHintAddFuel = 1;
                if (filling)
                {
                    Hullabaloo.AutoPlay("PitFuelOff");
                    fuelFillNoise.Stop();
                }
                filling = false;
            }

            yield return null;

            // The in-race leave check also requires that the exit is not blocked and auto-fuelling
            // has finished.
            if (player.GetButton("LeavePit") && racingContext.activeRepairs.Count == 0 && !blockExit && !autofuelling)
            {
                carStopped = false;
                racingContext.PitHintAddFuel = 0;
                racingContext.PitHintStick = 1;
                fuelFillNoise.Stop();
            }

            if (autofuelling || autotyring)
            {
                autoPitMessage.SetActive(true);
            }
            else
            {
                autoPitMessage.SetActive(false);
            }
            // Cleared after each frame's message update, so autotyring has to be set again each
            // frame to keep the message up.
            autotyring = false;
        }
    }

    /// <summary>
    /// For each of the four wheels not already recorded as the desired type, picks a random tyre
    /// choice from the pit minigame's children, which can include the desired type, and fits its
    /// mesh and materials. Wheels already recorded as the desired type are left alone. With no tyre
    /// choices, indexing the empty list throws.
    /// </summary>
    public void FitRandomTyres(RepairChoice.Subcategory desiredType)
    {
        RepairChoice[] repairs = racingContext.pitMinigame.GetComponentsInChildren<RepairChoice>(true);
        List<RepairChoice> tyreChoices = new List<RepairChoice>();
        foreach (RepairChoice fix in repairs)
        {
            if (fix.category == RepairChoice.Category.Tyre)
            {
                tyreChoices.Add(fix);
            }
        }
        // Seeding from the frame count gives the same picks for calls made in the same frame.
        Random.InitState(Time.frameCount);
        for(int i = 0; i < 4; ++i)
        {
            if (randomTyresFitted[i] != desiredType)
            {
                var choice = tyreChoices[Random.Range(0, tyreChoices.Count)];
                randomTyresFitted[i] = choice.subcategory;
                Material[] mats = choice.repairedItems[0].GetComponent<MeshRenderer>().sharedMaterials;
                float wearMult = 1.0f;
                // Wet tyres get a wear multiplier lerped from 1 toward 0.5 by the perk modifier: 0
                // gives 1, 0.5 gives 0.75 and 1 gives 0.5.
                if (choice.subcategory == RepairChoice.Subcategory.Wet)
                    wearMult = Mathf.Lerp(1.0f, 0.5f, Perks.PerkRegistry.wetWearInDryMod);
                // Each wheel's mesh is found by its wheel name under the choice's first repaired
                // item.
                racingContext.vehicle.ReplaceWheel(i, choice.repairedItems[0].transform.Find(RepairChoice.wheelNames[i]), mats, wearMult);
                racingContext.vehicle.wheels[i].ApplyUpgrades(CONT.WorldEvent.tier, racingContext.tyreGrip, racingContext.speed, racingContext.gripHCAP, racingContext.wearHCAP);
            }
        }
    }

    /// <summary>
    /// Fits all four wheels with the given tyre type and reapplies tier and handicap upgrades to
    /// every wheel. The team record stores the enum's integer value minus one. If several tyre
    /// choices match, each one refits all four wheels, so the last one found wins.
    /// </summary>
    void FitSpecificTyres(RepairChoice.Subcategory desiredType)
    {
        racingContext.teamData.tyresFitted = ((int)desiredType - 1);
        if (randomTyres)
        {
            FitRandomTyres(desiredType);
            return;
        }
        RepairChoice[] repairs = racingContext.pitMinigame.GetComponentsInChildren<RepairChoice>(true);
        foreach (RepairChoice fix in repairs)
        {
            if(fix.category == RepairChoice.Category.Tyre && fix.subcategory == desiredType)
            {
                Material[] mats = fix.repairedItems[0].GetComponent<MeshRenderer>().sharedMaterials;
                float wearMult = 1.0f;
                if (fix.subcategory == RepairChoice.Subcategory.Wet)
                    wearMult = Mathf.Lerp(1.0f, 0.5f, Perks.PerkRegistry.wetWearInDryMod);

                for (int i = 0; i < 4; ++i)
                    racingContext.vehicle.ReplaceWheel(i, fix.repairedItems[0].transform.Find(RepairChoice.wheelNames[i]), mats, wearMult);
            }
        }
        foreach (Tyre t in racingContext.vehicle.wheels)
        {
            t.ApplyUpgrades(CONT.WorldEvent.tier, racingContext.tyreGrip, racingContext.speed, racingContext.gripHCAP, racingContext.wearHCAP);
        }
        // Reseeds Unity's global random generator from the frame count, which affects every later
        // Random call, not just tyre picks.
        Random.InitState(Time.frameCount);
    }

    IEnumerator Repair()
    {
        yield break;
    }
}
