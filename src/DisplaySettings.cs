/*
 * Runs a display settings menu. OnEnable snapshots the screen's resolution and mode plus the saved
 * monitor choice, and the public Cycle methods change these pending values and refresh every
 * readout. Mode and resolution changes take effect through AcceptSettings, which reverts them
 * unless they are accepted before a 15-second countdown ends. A monitor change is saved only
 * through a restart. Both confirmation coroutines poll acceptReject, which is set through
 * AcceptReject, while vsync changes write Application.targetFrameRate directly with no
 * confirmation.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Collections;
using System.Diagnostics;

public class DisplaySettings : MonoBehaviour
{
    /// <summary>
    /// Pending resolution, shown in the readout and applied by AcceptSettings; resIndex locates it
    /// in allResolutions.
    /// </summary>
    Resolution currentRes;
    bool currentFullScreen;
    FullScreenMode currentMode;

    int displayIndex;
    /// <summary>
    /// Saved monitor at enable. While displayIndex differs from it, the mode, resolution and vsync
    /// rows are hidden and only a restart can apply the change.
    /// </summary>
    int originalDisplayIndex;

    Resolution[] allResolutions;
    int resIndex;

    /// <summary>
    /// Last accepted resolution index and mode; UpdateApplyButton compares the pending values
    /// against them.
    /// </summary>
    int appliedResIndex;
    FullScreenMode appliedMode;

    public GameObject displayIndexObject;
    public GameObject fullScreenObject;
    public GameObject resolutionObject;
    public GameObject vSyncObject;
    public Button applyButton;
    public GameObject restartButton;

    public TMP_Text displayIndexReadout;
    public TMP_Text fullScreenReadout;
    public TMP_Text resolutionReadout;
    public TMP_Text vSyncReadout;

    public NavScrollList displaySettingsNavigation;

    public GameObject dialogSettingsAccept;
    public TMP_Text confirmationText;

    void OnEnable()
    {
        currentRes = Screen.currentResolution;
        currentFullScreen = Screen.fullScreen;
        currentMode = Screen.fullScreenMode;

        displayIndex = 0;
        // With no saved monitor choice, monitor 0 is assumed.
        if (PlayerPrefs.HasKey("UnitySelectMonitor"))
            displayIndex = PlayerPrefs.GetInt("UnitySelectMonitor");
        originalDisplayIndex = displayIndex;

        // Must run before appliedResIndex copies resIndex.
        FindResIndex();

        appliedMode = currentMode;
        appliedResIndex = resIndex;

        UpdateReadouts();
    }

    void FindResIndex()
    {
        allResolutions = Screen.resolutions;
        float currentDelta = 100000f;
        for (int r = 0; r < allResolutions.Length; ++r)
        {
            var res = allResolutions[r];
            float delta = Mathf.Abs(res.width - currentRes.width) + Mathf.Abs(res.height - currentRes.height) + Mathf.Abs(res.refreshRate - currentRes.refreshRate);
            if (delta < currentDelta)
            {
                currentDelta = delta;
                resIndex = r;
            }
        }
    }

    void UpdateReadouts()
    {
        UpdateDisplayIndexReadout();
        UpdateModeReadout();
        UpdateResolutionReadout();
        UpdateVSyncReadout();

        UpdateApplyButton();

        // Re-selects the current navigation element after rows may have been shown or hidden.
        displaySettingsNavigation.SelectIndex(displaySettingsNavigation.selectedElement);
    }

    void UpdateDisplayIndexReadout()
    {
        displayIndexObject.SetActive(Display.displays.Length > 1);
        displayIndexReadout.text = (displayIndex + 1).ToString();
    }

    void UpdateModeReadout()
    {
        fullScreenObject.SetActive(displayIndex == originalDisplayIndex);
        switch (currentMode)
        {
            case FullScreenMode.Windowed: fullScreenReadout.text = "[SETTINGS_WINDOW_WIN]".Loc(); break;
            case FullScreenMode.FullScreenWindow:
            case FullScreenMode.MaximizedWindow: fullScreenReadout.text = "[SETTINGS_WINDOW_FULL]".Loc(); break;
            case FullScreenMode.ExclusiveFullScreen: fullScreenReadout.text = "[SETTINGS_WINDOW_EXC]".Loc(); break;
        }
    }

    void UpdateResolutionReadout()
    {
        resolutionObject.SetActive(currentMode == FullScreenMode.ExclusiveFullScreen && displayIndex == originalDisplayIndex);
        allResolutions = Screen.resolutions;
        resolutionReadout.text = currentRes.width + " x " + currentRes.height + "(" + currentRes.refreshRate + "HZ)";
    }

    void UpdateVSyncReadout()
    {
        vSyncObject.SetActive(displayIndex == originalDisplayIndex);
        // A non-negative frame cap reads as On, and -1 reads as system default.
        if (Application.targetFrameRate >= 0)
            vSyncReadout.text = "[SETTINGS_ON]".Loc();
        else
            vSyncReadout.text = "[SETTINGS_SYSTEM_DEFAULT]".Loc();
    }

    void UpdateApplyButton()
    {
        bool displayRestat = displayIndex != originalDisplayIndex;

        var dirty = false;
        dirty |= appliedMode != currentMode;
        dirty |= appliedResIndex != resIndex;

        // A pending monitor change swaps the apply button for the restart button.
        applyButton.gameObject.SetActive(!displayRestat);
        applyButton.interactable = dirty;

        restartButton.SetActive(displayRestat);
    }

    public void CycleDisplay(int dir)
    {
        // Adding the display count keeps dir -1 from going negative at index 0.
        displayIndex = (displayIndex + dir + Display.displays.Length) % Display.displays.Length;
        UpdateReadouts();
    }

    /// <summary>
    /// A dir above 0 steps Windowed, FullScreenWindow, ExclusiveFullScreen and back to Windowed,
    /// and any other dir steps backward. MaximizedWindow is handled like FullScreenWindow and is
    /// never entered.
    /// </summary>
    public void CycleMode(int dir)
    {
        if (dir > 0)
        {
            switch (currentMode)
            {
                case FullScreenMode.Windowed: currentMode = FullScreenMode.FullScreenWindow; break;
                case FullScreenMode.FullScreenWindow:
                case FullScreenMode.MaximizedWindow: currentMode = FullScreenMode.ExclusiveFullScreen; break;
                case FullScreenMode.ExclusiveFullScreen: currentMode = FullScreenMode.Windowed; break;
            }
        }
        else
        {
            switch (currentMode)
            {
                case FullScreenMode.Windowed: currentMode = FullScreenMode.ExclusiveFullScreen; break;
                case FullScreenMode.FullScreenWindow:
                case FullScreenMode.MaximizedWindow: currentMode = FullScreenMode.Windowed; break;
                case FullScreenMode.ExclusiveFullScreen: currentMode = FullScreenMode.FullScreenWindow; break;
            }
        }
        UpdateReadouts();
    }

    public void CycleResolution(int dir)
    {
        resIndex = (resIndex + dir + allResolutions.Length) % allResolutions.Length;
        currentRes = allResolutions[resIndex];

        // While a frame cap is on, it follows the new refresh rate.
        if (Application.targetFrameRate >= 0)
            Application.targetFrameRate = currentRes.refreshRate;

        UpdateReadouts();
    }

    public void CycleVSync(int dir)
    {
        // Toggles between a cap at the pending refresh rate and -1.
        if (Application.targetFrameRate <= 0)
            Application.targetFrameRate = currentRes.refreshRate;
        else
            Application.targetFrameRate = -1;
        UpdateReadouts();
    }

    public void ApplyScreenSettings()
    {
        StartCoroutine(AcceptSettings());
    }

    public void RestartApp()
    {
        StartCoroutine(AcceptRestartApp());
    }

    /// <summary>
    /// Waits for the dialog answer. On accept it saves the monitor choice and career data, launches
    /// the executable beside the data folder (…/Game_Data becomes …/Game.exe) and quits. Any other
    /// answer just closes the dialog.
    /// </summary>
    IEnumerator AcceptRestartApp()
    {
        dialogSettingsAccept.SetActive(true);
        confirmationText.text = "[SETTINGS_RESTART_CONFIRM]".Loc();

        acceptReject = 0;
        while (acceptReject == 0)
            yield return new WaitForEndOfFrame();

        if (acceptReject == 1)
        {
            PlayerPrefs.SetInt("UnitySelectMonitor", displayIndex);
            PlayerPrefs.Save();

            CareerData.Save("");
            Process.Start(Application.dataPath.Replace("_Data", ".exe"));
            Application.Quit();
        }

        dialogSettingsAccept.SetActive(false);
    }

    /// <summary>
    /// Dialog answer shared by both coroutines: 0 while waiting, 1 for accept, and any other value
    /// rejects.
    /// </summary>
    int acceptReject;
    public void AcceptReject(int i)
    {
        acceptReject = i;
    }

    /// <summary>
    /// Applies the pending mode and resolution at once, then counts down 15 seconds. Only an
    /// explicit accept keeps them; a timeout or rejection restores the values captured first.
    /// </summary>
    IEnumerator AcceptSettings()
    {
        dialogSettingsAccept.SetActive(true);

        var originalRes = Screen.currentResolution;
        var originalFullScreen = Screen.fullScreen;
        var originalMode = Screen.fullScreenMode;
        // Any mode except Windowed is passed as fullscreen.
        currentFullScreen = currentMode != FullScreenMode.Windowed;

        Screen.SetResolution(currentRes.width, currentRes.height, currentFullScreen, currentRes.refreshRate);
        Screen.fullScreenMode = currentMode;

        acceptReject = 0;

        float expireDelay = 15f;
        while (expireDelay > 0f && acceptReject == 0)
        {
            expireDelay -= Time.deltaTime;
            // The cast truncates, so 14.7 seconds left shows as 14.
            confirmationText.text = ("[SETTINGS_ACCEPT_COUNTDOWN]").WithParams((int)expireDelay).Loc();
            yield return new WaitForEndOfFrame();
        }

        if (acceptReject == 1)
        {
            appliedMode = currentMode;
            appliedResIndex = resIndex;
        }
        else
        {
            Screen.SetResolution(originalRes.width, originalRes.height, originalFullScreen, originalRes.refreshRate);
            Screen.fullScreenMode = originalMode;
            currentFullScreen = originalFullScreen;
            currentMode = originalMode;
            currentRes = originalRes;
            // Also drops any pending monitor change back to the saved one, and recomputes resIndex
            // for the restored resolution.
            displayIndex = 0;
            if (PlayerPrefs.HasKey("UnitySelectMonitor"))
                displayIndex = PlayerPrefs.GetInt("UnitySelectMonitor");
            FindResIndex();
        }

        dialogSettingsAccept.SetActive(false);

        // After an accept the pending and applied values match, so the apply button is disabled
        // again.
        UpdateReadouts();
    }
}
