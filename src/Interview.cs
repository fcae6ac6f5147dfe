/*
 * Shows a two-choice interview on its own camera and waits as a coroutine until the player
 * answers. The answer is left in TWK.InterviewAnswer for the caller. DoInterview fills the title,
 * body and option texts and boxes the rival drivers into Context. It also sets the TWK flags that
 * pick which logos or effects show. WaitForAnswer then polls until AnswerDilemma writes an answer.
 * CheckInterviewWaterfall is a separate flow: it clears those flags, runs the Droplet check
 * between a career load and a save, and then posts InterviewOver.
 */
using Rewired.ComponentControls;
using Rewired.Integration.UnityUI;
using Rewired.Utils;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Interview : MonoBehaviour
{
    public static Interview inst;
    public TMPro.TMP_Text interviewText;
    public TMPro.TMP_Text interviewTitle;
    public GameObject opt1Text;
    public GameObject opt2Text;
    public GameObject cameraObject;

    public Droplet interviewWaterfall;

    void Awake()
    {
        // Single instance reached through inst; any later Awake replaces it.
        inst = this;
    }

    void Start()
    {
        // Registers the child camera under the Interview key. The camera is found even when
        // inactive, so the environment can switch to it later.
        Environment.inst.cameras["Interview"] = GetComponentInChildren<Camera>(true).gameObject;
    }

    RaceData raceData;
    void ShowButtons(int mask)
    {
        opt1Text.SetActive((mask & 1) != 0);
        opt2Text.SetActive((mask & 2) != 0);
    }

    public static void ResetInterview()
    {
        TWK.ShowInterviewFX =0;
        TWK.ShowInterviewOppLogo = 0;
        TWK.ShowInterviewOpp1Logo = 0;
        TWK.ShowInterviewOpp2Logo = 0;
        TWK.InterviewFallout = "";
    }

    public IEnumerator CheckInterviewWaterfall()
    {
        // Clears the logo, effect and fallout flags that a previous DoInterview may have left set.
        ResetInterview();

        // Seeds Unity's random generator from the frame count, so random draws during the check
        // differ from run to run.
        Random.InitState(Time.frameCount);

        // The career is loaded before the check, and it is saved only after the nested coroutine
        // has fully finished.
        interviewWaterfall.LoadCareer();
        yield return StartCoroutine(interviewWaterfall.Check());
        interviewWaterfall.SaveCareer();
        FlowPump.Message("InterviewOver");
    }

    public IEnumerator DoInterview(string title, string body, TeamData oppTeam1, TeamData oppTeam2, string opt1, string opt2)
    {
        if(oppTeam1 != null)
        {
            Context.Box("InterviewOpp", oppTeam1.driver);
            Context.Box("InterviewOpp1", oppTeam1.driver);
        }
        if(oppTeam2 != null)
        {
            Context.Box("InterviewOpp2", oppTeam2.driver);
        }

        interviewTitle.SetUnlocalisedText(title);
        interviewText.SetUnlocalisedText(body);


        opt1Text.SetLocalisedText(opt1);
        opt2Text.SetLocalisedText(opt2);

        // An empty second option marks a single-button item and sets the flag to 1. When a real
        // choice is offered and the hint state is 2, the hint state moves to 1.
        TWK.InterviewNewsButton = (opt2 == "" ? 1 : 0);
        if (TWK.InterviewNewsButton == 0 && TWK.FirstTimeHintInterview == 2)
        {
            TWK.FirstTimeHintInterview = 1;
        }
        // With one rival, OppLogo is 1, Opp1/Opp2 are 0 and FX is 0. With two rivals, OppLogo is
        // 0, Opp1 and Opp2 are 1 and FX is 0. With no rival, every logo is 0 and FX is 1.
        TWK.ShowInterviewOppLogo = ( oppTeam1 != null && oppTeam2 == null ? 1 : 0);
        TWK.ShowInterviewOpp2Logo= ( oppTeam1 != null && oppTeam2 != null ? 1 : 0);
        TWK.ShowInterviewOpp1Logo = TWK.ShowInterviewOpp2Logo;
        TWK.ShowInterviewFX = 1 - (TWK.ShowInterviewOppLogo + TWK.ShowInterviewOpp1Logo);

        RacingContextManager.inst.DisableRaceCameras();
        cameraObject.SetActive(true);

        // Both buttons are re-enabled here, because the end of the last interview disabled the
        // option that was not chosen.
        opt1Text.GetComponent<Button>().interactable = true;
        opt2Text.GetComponent<Button>().interactable = true;
        yield return WaitForAnswer();

        // An answer of 1 disables the second button; any other answer disables the first.
        if (TWK.InterviewAnswer == 1)
            opt2Text.GetComponent<Button>().interactable = false;
        else
            opt1Text.GetComponent<Button>().interactable = false;

        // Blocks input for one second after the choice before the coroutine returns to its caller.
        TWK.BlockInput = 1;
        yield return new WaitForSeconds(1);
        TWK.BlockInput = 0;
    }

    int dilemmaAnswer = -1;

    bool canAnswer;
    IEnumerator WaitForAnswer()
    {
        // canAnswer lets AnswerDilemma accept input only during this wait. An answer of -1 means
        // none has been given yet.
        canAnswer = true;
        TWK.InterviewAnswer = -1;

        while (TWK.InterviewAnswer == -1)
            yield return null;

        canAnswer = false;
    }

    /// <summary>
    /// Stores the given option index only while WaitForAnswer is running; calls at other times are
    /// dropped.
    /// </summary>
    public void AnswerDilemma(int i)
    {
        if (canAnswer)
        {
            TWK.InterviewAnswer = i;
        }
    }
}
