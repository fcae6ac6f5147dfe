/*
 * Runs a scripted single-player tutorial. AutoRace sets up the car, then steps through accelerate,
 * brake, boost, racing line, rewind, weather, pitting, tyres, fuel and camera lessons. Each lesson
 * calls ShowTutorialMessage, which freezes time until the hint canvas is closed and then queues a
 * pit hint. The lesson then polls a condition every frame while filling progressFill. Between
 * lessons the feedback lock is released and pit messages are dismissed, and the pit minigame
 * blocks are lifted one at a time. Update only mirrors the camera choice and handles quitting.
 */
using System.Collections;
using System.Collections.Generic;
using Rewired;
using Rewired.Integration.UnityUI;
using UnityEngine;
using UnityEngine.UI;

public class RaceType_Tutorial : RaceType_Base
{
    public static bool seenTutorialThisCareer = false;

    public Image progressFill;

    /// <summary>
    /// Stays disabled until the first hint in AutoRace is dismissed, so Update does not run during
    /// setup.
    /// </summary>
    void Awake()
    {
        enabled = false;
        StartCoroutine(AutoRace());
    }
    public void Update()
    {
        // The camera choice is copied into the tutorial's own slot every frame.
        TWK.TutorialCamChosen = TWK.ChosenCamera;
        if (TWK.QuitRace == 1)
        {
            this.QuitRace();
        }
    }

    void LateUpdate()
    {
    }

    public IEnumerator AutoRace()
    {
        yield return null;

        DefaultTWKSettings();
        Perks.PerkRegistry.inst.ApplyDefaultPerks(5);
        Perks.PerkRegistry.arcadePhysics = true;
        RacingContextManager.inst.ConfigureActiveRacingContexts();
        RacingContextManager.inst.SinglePlayer.ConfigureFromSingleSettingAndHandicap(5, 2);
        Debug.Log("STARTING TUTORIAL");
        UISettings.uiWantsMouse = false;

        RacingContext rc1 = RacingContextManager.inst.SinglePlayer;
        rc1.ConfigureFromSingleSettingAndHandicap(5, 0);
        SetupPlayer(RacingContextManager.inst.SinglePlayer, -1);
        SetupRivals(0, 0);
        // Rewind is enabled with zero charges; the rewind lesson grants three later.
        EnableRewind();
        Rewind.inst.charges = 0;
        // Boost stops refilling on its own until the boost lesson is over.
        rc1.vehicle.trackCounter.autoRefillBoost = false;
        rc1.vehicle.trackCounter.racePosition.y += Environment.inst.trackLength * 10f;
        rc1.GetComponentInChildren<PositionReadout>().gameObject.SetActive(false);

        TWK.CameraState = "Intro";
        BeginRacing();
        TWK.ChallengeEventOver = 0;
        rc1.raceCamera.CameraSwapTidy();


        yield return ShowTutorialMessage("[TUTORIAL_ACCELERATE_TITLE]", "[TUTORIAL_ACCELERATE_BODY]", "[TUTORIAL_ACCELERATE_PIT_MESSAGE]");

        enabled = true;

        // Progress is speed over target, so a speed of 32.3 fills about half; the loop ends once
        // the speed reaches the target.
        float targetSpeed = 64.57234f;
        while (rc1.vehicle.rigid.velocity.magnitude < targetSpeed)
        {
            progressFill.fillAmount = rc1.vehicle.rigid.velocity.magnitude / targetSpeed;
            yield return null;
        }

        rc1.feedback.locked = false;
        rc1.feedback.DismissAllPitMessages();
        yield return new WaitForSeconds(1f);

        yield return ShowTutorialMessage("[TUTORIAL_BRAKE_TITLE]", "[TUTORIAL_BRAKE_BODY]", "[TUTORIAL_BRAKE_PIT_MESSAGE]");

        // The fill runs from the speed at the moment the brake hint closed down to the target:
        // from 70 toward 51.66, a speed of 60.8 fills about 0.5. If the car is already below the
        // target, the loop is skipped.
        targetSpeed = 51.65787f;
        float currentSpeed = rc1.vehicle.rigid.velocity.magnitude;
        while (rc1.vehicle.rigid.velocity.magnitude > targetSpeed)
        {
            progressFill.fillAmount = Mathf.InverseLerp(currentSpeed, targetSpeed, rc1.vehicle.rigid.velocity.magnitude);
            yield return null;
        }

        rc1.feedback.locked = false;
        rc1.feedback.DismissAllPitMessages();
        yield return new WaitForSeconds(1f);

        // Slipstream is filled to capacity so boost can be used, and the fill tracks how much of
        // it has been spent.
        rc1.vehicle.slipstream.contents = rc1.vehicle.slipstream.capacity;
        yield return ShowTutorialMessage("[TUTORIAL_BOOST_TITLE]", "[TUTORIAL_BOOST_BODY]", "[TUTORIAL_BOOST_PIT_MESSAGE]");
        while (rc1.vehicle.slipstream.contents > 0)
        {
            progressFill.fillAmount = Mathf.InverseLerp(rc1.vehicle.slipstream.capacity, 0f, rc1.vehicle.slipstream.contents);
            yield return null;
        }

        rc1.feedback.locked = false;
        rc1.feedback.DismissAllPitMessages();
        yield return new WaitForSeconds(1f);

        rc1.vehicle.trackCounter.autoRefillBoost = true;

        yield return ShowTutorialMessage("[TUTORIAL_RACING_LINE_TITLE]", "[TUTORIAL_RACING_LINE_BODY]", "[TUTORIAL_RACING_LINE_PIT_MESSAGE]");
        float followedLineFor = 0f;

        // Time counts only while |racePosition.x| is under 2 and is added after each frame's
        // yield, so leaving the line pauses progress rather than resetting it.
        while (followedLineFor < 3f)
        {
            progressFill.fillAmount = followedLineFor / 3f;
            yield return null;
            if (Mathf.Abs(rc1.vehicle.trackCounter.racePosition.x) < 2f)
            {
                followedLineFor += Time.deltaTime;
            }
        }

        rc1.feedback.locked = false;
        rc1.feedback.DismissAllPitMessages();
        yield return new WaitForSeconds(1f);

        string message = "[TUTORIAL_REWIND_PIT_MESSAGE]";
        yield return ShowTutorialMessage("[TUTORIAL_REWIND_TITLE]", "[TUTORIAL_REWIND_BODY]", message, false);
        // Charges are granted only after the hint closes. The step then waits for rewinding to
        // start, for a charge to be used and for rewinding to end, swapping the pit hint at each
        // stage.
        Rewind.inst.charges = 3;

        TWK.ChallengeEventOver = 0;
        while (!Rewind.inst.backingUp)
        {
            yield return null;
        }

        rc1.feedback.locked = false;
        rc1.feedback.DismissAllPitMessages();
        rc1.feedback.QueuePitMessage("[TUTORIAL_REWIND_PIT_MESSAGE2]", "Pete", "PM_Appear", rc1.feedback.PitMessageInfo, null, 1000f);
        rc1.feedback.locked = true;

        while (!Rewind.inst.chargeUsed)
        {
            yield return null;
        }

        rc1.feedback.locked = false;
        rc1.feedback.DismissAllPitMessages();
        rc1.feedback.QueuePitMessage("[TUTORIAL_REWIND_PIT_MESSAGE3]", "Pete", "PM_Appear", rc1.feedback.PitMessageInfo, null, 1000f);
        rc1.feedback.locked = true;

        while (Rewind.inst.backingUp)
        {
            yield return null;
        }

        rc1.feedback.locked = false;
        rc1.feedback.DismissAllPitMessages();
        yield return new WaitForSeconds(1f);

        yield return ShowTutorialMessage("[TUTORIAL_WEATHER_TITLE]", "[TUTORIAL_WEATHER_BODY]", "[TUTORIAL_WEATHER_PIT_MESSAGE]", false);
        // Stops any running Environment coroutines, then waits for the overcast blend to finish
        // before the pit lessons.
        Environment.inst.StopAllCoroutines();
        yield return StartCoroutine(Environment.inst.WeatherBlend(TrackWeather.Weather.Overcast, TWK.LapFraction + 0.2f, 100f, 0.2f));

        // Pitting is turned on with exit, fuel and parts all blocked, so each pit action is
        // released in its own lesson.
        TWK.FuelConsumptionEnabled = 1;
        TWK.PittingEnabled = 1;
        PitMinigame.blockExit = true;
        PitMinigame.blockFuel = true;
        PitMinigame.blockParts = true;
        rc1.vehicle.fuelTank.contents = 40f;

        // The pit hint flags stay at 0 during the pit lessons and are set back to 1 once the
        // minigame ends.
        TWK.FirstTimeHintMPPits = TWK.FirstTimeHintPits = 0;

        rc1.feedback.locked = false;
        rc1.feedback.DismissAllPitMessages();
        yield return ShowTutorialMessage("[TUTORIAL_PITTING_TITLE]", "[TUTORIAL_PITTING_BODY]", "[TUTORIAL_PITTING_PIT_MESSAGE]", false);

        // shouldPit is set again every frame until the pit minigame starts; the step then waits
        // for the car to stop.
        while (!rc1.pitMinigame.playingMinigame)
        {
            yield return null;
            rc1.shouldPit = true;
        }

        while (!rc1.pitMinigame.carStopped)
        {
            yield return null;
        }

        rc1.feedback.locked = false;
        rc1.feedback.DismissAllPitMessages();
        yield return ShowTutorialMessage("[TUTORIAL_TYRES_TITLE]", "[TUTORIAL_TYRES_BODY]", "[TUTORIAL_TYRES_PIT_MESSAGE]");
        PitMinigame.blockParts = false;
        // With parts unblocked, this waits until the first wheel shows the F5_Wet_Wheels tyre
        // type, then animates the fill to full over half a second at 2 per second.
        while (rc1.vehicle.wheels[0].tyreTypeName != "F5_Wet_Wheels")
        {
            yield return null;
        }

        float showProgress = 0f;
        while (showProgress < 1f)
        {
            showProgress += Time.deltaTime * 2f;
            progressFill.fillAmount = showProgress;
            yield return null;
        }

        rc1.feedback.locked = false;
        rc1.feedback.DismissAllPitMessages();
        yield return ShowTutorialMessage("[TUTORIAL_FUEL_TITLE]", "[TUTORIAL_FUEL_BODY]", "[TUTORIAL_FUEL_PIT_MESSAGE]");
        PitMinigame.blockParts = true;
        PitMinigame.blockFuel = false;
        // The target is half the tank, measured from the level at this moment: with capacity 100
        // and 40 at the start, the target is 50 and a level of 45 fills 0.5.
        float startContents = rc1.vehicle.fuelTank.contents;
        while (rc1.vehicle.fuelTank.contents < rc1.vehicle.fuelTank.capacity * 0.5f)
        {
            progressFill.fillAmount = Mathf.InverseLerp(startContents, rc1.vehicle.fuelTank.capacity * 0.5f, rc1.vehicle.fuelTank.contents);
            yield return null;
        }

        // Exit is unblocked and fuel blocked again; the next hint is queued even in the pits, and
        // the step waits for the minigame to end.
        PitMinigame.blockExit = false;
        PitMinigame.blockFuel = true;
        rc1.feedback.locked = false;
        rc1.feedback.DismissAllPitMessages();
        rc1.feedback.QueuePitMessage("[TUTORIAL_PITTING_PIT_MESSAGE2]", "Pete", "PM_Appear", rc1.feedback.PitMessageInfo, null, 1000f, evenInPits: true);
        rc1.feedback.locked = true;
        while (rc1.pitMinigame.playingMinigame)
        {
            yield return null;
        }

        rc1.feedback.locked = false;
        rc1.feedback.DismissAllPitMessages();
        rc1.feedback.locked = true;
        TWK.FirstTimeHintMPPits = TWK.FirstTimeHintPits = 1;

        // A second blend, to heavy cloud, is waited on; the step then waits until the car is no
        // longer self-driving before lifting every pit block.
        yield return StartCoroutine(Environment.inst.WeatherBlend(TrackWeather.Weather.HeavyCloud, TWK.LapFraction + 0.2f, 100f, 0.2f));

        while (rc1.vehicle.control.selfDrive)
        {
            yield return null;
        }
        
        PitMinigame.blockExit = false;
        PitMinigame.blockFuel = false;
        PitMinigame.blockParts = false;

        yield return ShowTutorialMessage("[TUTORIAL_CAMERA_TITLE]", "[TUTORIAL_CAMERA_BODY]", "[TUTORIAL_CAMERA_PIT_MESSAGE]");
        // Marks each camera config index seen in chosenConfig and ends once three distinct configs
        // have been used; having seen configs 0 and 2 gives a fill of 2/3.
        int triedCamerasCount = rc1.raceCamera.configs.Length;
        bool[] triedCameras = new bool[triedCamerasCount];
        while (true)
        {
            triedCameras[rc1.raceCamera.chosenConfig.value] = true;
            float showSoFar = 0f;
            for (int i = 0; i < triedCameras.Length; i++)
            {
                if (triedCameras[i])
                {
                    showSoFar += 1f;
                }
            }

            progressFill.fillAmount = showSoFar / 3f;

            if (showSoFar >= 3f)
            {
                break;
            }

            yield return null;
        }

        rc1.feedback.locked = false;
        yield return new WaitForSeconds(1f);
        rc1.feedback.DismissAllPitMessages();
        yield return new WaitForSeconds(1f);
        // The final hint has no progress bar, and the coroutine ends once it is closed.
        yield return ShowTutorialMessage("[TUTORIAL_COMPLETE_TITLE]", "[TUTORIAL_COMPLETE_BODY]", "[TUTORIAL_COMPLETE_PIT_MESSAGE]", false);

    }

    /// <summary>
    /// Shows a hint and pauses the game until the hint canvas is deactivated elsewhere. With
    /// timeScale at 0, the yield-null loop still resumes every frame and sets
    /// blockBoostUntilRelease on each pass. Afterwards it restores time, the damping and the mouse
    /// setting, and it queues a non-empty pithint between unlocking and relocking feedback.
    /// </summary>
    IEnumerator ShowTutorialMessage(string title, string message, string pithint, bool showProgress = true)
    {
        bool cachedWantsMouse = UISettings.uiWantsMouse;
        UISettings.uiWantsMouse = true;
        // The progress bar's grandparent is toggled, so showProgress false hides the whole bar.
        progressFill.transform.parent.parent.gameObject.SetActive(showProgress);
        progressFill.fillAmount = 0f;
        // Needs an object tagged TutorialHint whose first child is the hint canvas.
        GameObject tutorialHintGO = GameObject.FindGameObjectWithTag("TutorialHint");
        tutorialHintGO.SetChildLocalisedText("Text_TUT_TITLE", title);
        tutorialHintGO.SetChildLocalisedText("Text_TUT_BODY", message);
        GameObject canvas = tutorialHintGO.transform.GetChild(0).gameObject;
        canvas.SetActive(true);
        Time.timeScale = 0f;
        Hullabaloo.DampGame(0f, 0.1f);
        while (canvas.activeSelf)
        {
            yield return null;
            RacingContext rc1 = RacingContextManager.inst.SinglePlayer;
            rc1.Control.blockBoostUntilRelease = true;
        }

        Hullabaloo.DampGame(1f, 0.1f);
        Time.timeScale = 1f;
        RacingContextManager.inst.SinglePlayer.feedback.locked = false;
        RacingContextManager.inst.SinglePlayer.feedback.Show();
        if (pithint != "")
        {
            RacingContextManager.inst.SinglePlayer.feedback.QueuePitMessage(pithint, "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageInfo, null, 1000f, evenInPits: true);
        }
        RacingContextManager.inst.SinglePlayer.feedback.locked = true;
        UISettings.uiWantsMouse = cachedWantsMouse;
    }

    /// <summary>
    /// Prepares the cameras, fires the begin-countdown and follow-camera events, and hides the
    /// driver info on each Vehicle found at the time of the call.
    /// </summary>
    void BeginRacing()
    {
        Vehicle[] grid = FindObjectsOfType<Vehicle>();
        RacingContextManager.inst.PrepCamerasForRaceStart();
        TWK.PressToContinue = 0;
        ReadySteady.Go("R_BeginCountdown");
        ReadySteady.Go("R_ActivateFollowCam");
        TWK.CameraState = "Race";
        Vehicle[] array = grid;
        for (int i = 0; i < array.Length; i++)
        {
            array[i].driverInfo.gameObject.SetActive(value: false);
        }
    }

    /// <summary>
    /// Rival traits use MP difficulty 1 for their grid slot, and both launch boosts are zero.
    /// </summary>
    public override void ConfigTraits(TeamTraits traits, int gridPos)
    {
        traits.Config_ByMPDifficulty(1, gridPos, 10000);
        traits.CalcLaunchBoosts(0f, 0f);
    }
}
