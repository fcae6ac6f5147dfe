/*
 * Drives the pre-race car setup screen. When enabled, it reads the starting rain rate and the
 * league, then shows the main panel. The main panel's refresh loads the track's one-stop, two-stop
 * and custom strategies for the current league and copies the selected one's fuel load and tyre
 * choice into the shared TWK race settings. Each dialog button hides the main panel and records
 * the open dialog in TWK.PRC_Dialog. Returning through ShowMainScreen hides every dialog and
 * refreshes again, so values edited in a dialog reach the summary, the weather icons and the tyre
 * preview meshes.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Video;

public class Screen_PreRaceCar : MonoBehaviour {
    public GameObject mainScreen;
    public GameObject tyreDialog;
    public GameObject fuelDialog;
    public GameObject aeroDialog;
    public GameObject strategyDialog;
    public GameObject trackInfoDialog;

    public RainMaker rainMesh;

    public UnityEngine.UI.Button fuelEdit;
    public UnityEngine.UI.Button tyresEdit;
    public UnityEngine.UI.Button aeroEdit;

    public StopStrategy custom;
    public StopStrategy oneStop;
    public StopStrategy twoStop;

    public GameObject lap12Weather;
    public GameObject lap34Weather;
    public GameObject lap56Weather;

    public Sprite wetSprite;
    public Sprite cloudSprite;
    public Sprite sunSprite;

    public Animator customStrategyButton;

    public NavScrollList strategyList;

    public bool forceWet;

    public Material softTyreMat;
    public Material hardTyreMat;
    public Material wetTyreMat;

    public MeshRenderer[] tyrePreviews;

    /// <summary>
    /// Last tyre compound shown. It is compared with TWK.RaceTyres on each refresh so the pit
    /// air-gun sound plays only when the compound changes.
    /// </summary>
    private string oldTyres;

    private void OnEnable() {
        // The rain mesh takes the squared rate, so a starting rate of 0.5 becomes 0.25.
        rainMesh.rainPropSqr = TWK.StartingRainRate * TWK.StartingRainRate;
        rainMesh.renderProportion = -1;

        // Taken before ShowMainScreen, so the first refresh plays the air-gun sound only if the
        // selected strategy sets a different compound from the one already stored.
        oldTyres = TWK.RaceTyres;
        // Wet mode is decided once per enable. A starting rain rate above 0.5 switches every
        // strategy to its wet tyre choice until the screen is enabled again.
        forceWet = TWK.StartingRainRate > 0.5f;
        // Per-league arrays are indexed by LeagueNumber - 1, so league 1 reads element 0.
        custom = CONT.ActiveTrackData.customStrategies[TWK.LeagueNumber - 1];

        ShowMainScreen();
        TWK.PRC_Dialog = "None";
    }

    private void RefreshMainScreen() {
        foreach (Transform t in trackInfoDialog.FindInChildren("Minimaps").transform) {
            t.gameObject.SetActive(t.name == TWK.ActiveTrack);
        }

        // LOADING ALL OF THE STRATS ===============
        custom = CONT.ActiveTrackData.customStrategies[TWK.LeagueNumber - 1];
        oneStop = CONT.ActiveTrackData.oneStopStrategies[TWK.LeagueNumber - 1];
        twoStop = CONT.ActiveTrackData.twoStopStrategies[TWK.LeagueNumber - 1];

        // IS IT WET MODE ============================================
        string custStrat = forceWet ? custom.wetTyreChoice : custom.tyreChoice;
        string stratA = forceWet ? oneStop.wetTyreChoice : oneStop.tyreChoice;
        string stratB = forceWet ? twoStop.wetTyreChoice : twoStop.tyreChoice;

        // WHICH STRAT WAS SELECTED ==================================
        int selStrategy = CONT.ActiveTrackData.selectedStrategies[TWK.LeagueNumber - 1];
        // Stored selection 1 is one stop, 2 is two stops and 3 is custom. Any other value matches
        // no case and leaves the previous TWK pit strategy, fuel and tyres untouched.
        switch (selStrategy) {
            case 1:
                TWK.PitStrategy = "1_Stop";
                TWK.PitStrategyDesc = Locale.Get("[SETUP_STOP1]");
                TWK.FuelTankStartingContents = oneStop.fuelLoad;
                TWK.RaceTyres = forceWet ? oneStop.wetTyreChoice : oneStop.tyreChoice;
                break;

            case 2:
                TWK.PitStrategy = "2_Stop";
                TWK.PitStrategyDesc = Locale.Get("[SETUP_STOP2]");
                TWK.FuelTankStartingContents = twoStop.fuelLoad;
                TWK.RaceTyres = forceWet ? twoStop.wetTyreChoice : twoStop.tyreChoice;
                break;

            case 3:
                TWK.PitStrategy = "Custom";
                TWK.PitStrategyDesc = Locale.Get("[SETUP_CUSTOM]");
                TWK.FuelTankStartingContents = custom.fuelLoad;
                TWK.RaceTyres = forceWet ? custom.wetTyreChoice : custom.tyreChoice;
                break;
        }

        // The percentage is truncated, not rounded: a starting load of 59.9 in a tank of capacity
        // 60 gives 99.83, shown as 99%.
        TWK.FuelTankPercentage = ((int)(TWK.FuelTankStartingContents * 100f / TWK.FuelTankCapacity)) + "%";

        UpgradeTree.inst.bodyshellSettings.UpdateAeroSummary();

        // WEATHER ===================================================
        int Laps = 0;

        // Race types not listed leave Laps at 0, which hides both later weather panels. Two-lap
        // types show only the laps 1–2 panel.
        switch (CONT.WorldEvent.RaceType) {
            case "NormalRace":
            case "Mirror":
            case "Elimination":
                Laps = 6;
                break;

            case "HeadToHead":
            case "TimeTrial":
            case "Checkpoint":
                Laps = 2;
                break;
        }

        lap34Weather.SetActive(Laps > 2);
        lap56Weather.SetActive(Laps > 4);

        // The starting rate is treated as a fraction and multiplied by 100 below, so 0.45 shows a
        // cloud and 45%. Exactly 0.7 still counts as cloud because the test is strictly greater.
        if (TWK.StartingRainRate > 0.7f) {
            lap12Weather.GetImage("Img_Icon").sprite = wetSprite;
        } else if (TWK.StartingRainRate > 0.3f) {
            lap12Weather.GetImage("Img_Icon").sprite = cloudSprite;
        } else {
            lap12Weather.GetImage("Img_Icon").sprite = sunSprite;
        }

        lap12Weather.SetChildText("Text_Percentage", ((int)(TWK.StartingRainRate * 100f)) + "%");

        // Mid and late chances are already percentages with 30 and 70 as boundaries. Because these
        // tests use strictly less, exactly 30 picks cloud and exactly 70 picks wet.
        if (TWK.RainChanceMid < 30f) {
            lap34Weather.GetImage("Img_Icon").sprite = sunSprite;
        } else if (TWK.RainChanceMid < 70f) {
            lap34Weather.GetImage("Img_Icon").sprite = cloudSprite;
        } else {
            lap34Weather.GetImage("Img_Icon").sprite = wetSprite;
        }

        lap34Weather.SetChildText("Text_Percentage", ((int)(TWK.RainChanceMid)) + "%");

        if (TWK.RainChanceLate < 30f) {
            lap56Weather.GetImage("Img_Icon").sprite = sunSprite;
        } else if (TWK.RainChanceLate < 70f) {
            lap56Weather.GetImage("Img_Icon").sprite = cloudSprite;
        } else {
            lap56Weather.GetImage("Img_Icon").sprite = wetSprite;
        }

        lap56Weather.SetChildText("Text_Percentage", ((int)(TWK.RainChanceLate)) + "%");

        // Runs after the strategy switch has set TWK.RaceTyres. Updating oldTyres keeps repeated
        // refreshes with the same compound silent.
        if (oldTyres != TWK.RaceTyres) {
            Hullabaloo.AutoPlay("PitAirgun");
            oldTyres = TWK.RaceTyres;
        }

        RefreshTyrePreviews();
    }

    /// <summary>
    /// Puts the material matching TWK.RaceTyres on every preview mesh. An unrecognised compound
    /// name leaves tyreMat null, and that null is what gets assigned.
    /// </summary>
    private void RefreshTyrePreviews() {
        Material tyreMat = null;

        switch (TWK.RaceTyres) {
            case "Soft_Wheels": tyreMat = softTyreMat; break;
            case "Hard_Wheels": tyreMat = hardTyreMat; break;
            case "Wet_Wheels": tyreMat = wetTyreMat; break;
        }

        foreach (var renderer in tyrePreviews) {
            // Material slot 1 of each preview renderer holds the tyre. The sharedMaterials getter
            // returns a copy, so the array is edited and assigned back whole for the change to
            // take effect.
            var sharedMaterials = renderer.sharedMaterials;
            sharedMaterials[1] = tyreMat;
            renderer.sharedMaterials = sharedMaterials;
        }
    }

    public void ShowFuelDialog() {
        mainScreen.SetActive(false);
        fuelDialog.SetActive(true);
        TWK.PRC_Dialog = "Fuel";
    }

    public void ShowTyreDialog() {
        mainScreen.SetActive(false);
        tyreDialog.SetActive(true);
        TWK.PRC_Dialog = "Tyre";
    }

    public void ShowAeroDialog() {
        mainScreen.SetActive(false);
        aeroDialog.SetActive(true);
        TWK.PRC_Dialog = "Aero";
    }

    /// <summary>
    /// Preselects the list row for the current strategy. Row indices are the stored selection
    /// numbers minus one, so 1_Stop is row 0 and Custom is row 2.
    /// </summary>
    public void ShowStrategyDialog() {
        switch (TWK.PitStrategy) {
            case "1_Stop": {
                    strategyList.selectedElement = 0;
                    break;
                }
            case "2_Stop": {
                    strategyList.selectedElement = 1;
                    break;
                }
            case "Custom": {
                    strategyList.selectedElement = 2;
                    break;
                }
        }

        mainScreen.SetActive(false);
        strategyDialog.SetActive(true);
        TWK.PRC_Dialog = "Strat";
    }

    public void ShowTrackInfoDialog() {
        mainScreen.SetActive(false);
        trackInfoDialog.SetActive(true);
        TWK.PRC_Dialog = "Info";
    }

    /// <summary>
    /// Every dialog is hidden first, so only the main panel shows whichever dialog was open.
    /// </summary>
    public void ShowMainScreen() {
        TWK.PRC_Dialog = "None";
        mainScreen.SetActive(true);
        tyreDialog.SetActive(false);
        fuelDialog.SetActive(false);
        aeroDialog.SetActive(false);
        trackInfoDialog.SetActive(false);
        strategyDialog.SetActive(false);
        // Recomputes fuel percentage, tyres and weather after a dialog may have changed them.
        RefreshMainScreen();
    }

    /// <summary>
    /// The fixed strategies lock the fuel and tyre edit buttons, and only ChooseCustom unlocks
    /// them. The refresh must come after the number is stored because it reads selectedStrategies.
    /// </summary>
    public void Choose1Stop() {
        CONT.ActiveTrackData.selectedStrategies[TWK.LeagueNumber - 1] = 1;
        fuelEdit.interactable = false;
        tyresEdit.interactable = false;
        RefreshMainScreen();
    }

    public void Choose2Stop() {
        CONT.ActiveTrackData.selectedStrategies[TWK.LeagueNumber - 1] = 2;
        fuelEdit.interactable = false;
        tyresEdit.interactable = false;
        RefreshMainScreen();
    }

    public void ChooseCustom() {
        CONT.ActiveTrackData.selectedStrategies[TWK.LeagueNumber - 1] = 3;
        fuelEdit.interactable = true;
        tyresEdit.interactable = true;
        RefreshMainScreen();
    }
}
