/*
 * In-game console. The backquote key toggles its canvas and input blocking, and typed lines are
 * split on ':' and dispatched to DebugCommand objects by their lowercased first part. Output
 * accumulates in a TMP text that is scrolled to the bottom after each command. The static inst is
 * how command classes reach LogString, batches and the output. Submitted lines are kept in a
 * de-duplicated history that the arrow keys walk through.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class DebugConsole : MonoBehaviour
{
    public static DebugConsole inst;

    public List<string> history = new List<string>();
    int historyIndex;

    public List<BatchedCommands> batches = new List<BatchedCommands>();

    public Dictionary<string, DebugCommand> commands = new Dictionary<string, DebugCommand>();

    public TMP_Text output;
    public TMP_InputField inputField;
    public ScrollRect scrollRect;

    GameObject canvas;
    public static bool isOnScreen;
    void Awake()
    {
        // Because the component is disabled here, Start and Update run only once something else
        // enables it; inst and isOnScreen are set regardless.
        enabled = false;
        canvas = transform.GetChild(0).gameObject;
        inst = this;
        isOnScreen = canvas.activeSelf;
    }

    void Start()
    {
        // Keys must be lowercase because OnCommand lowercases the typed name before lookup; a
        // repeated key would replace the earlier command.
        commands["timescale"] = new DC_Timescale();
        commands["twk"] = new DC_Tweak();
        commands["cont"] = new DC_Context();
        commands["help"] = new DC_Help();
        commands["listproviders"] = new DC_ListProviders();
        commands["prop"] = new DC_Property();
        commands["type"] = new DC_Type();
        commands["cls"] = new DC_CLS();
        commands["batch"] = new DC_Batch();
        commands["savecareer"] = new DC_SaveCareer();
        commands["loc"] = new DC_Localise();
        commands["randomgoals"] = new DC_RandomGoals();
        commands["swapdrivers"] = new DC_SwapDrivers();
        commands["startleague"] = new DC_StartLeague();
        commands["award"] = new DC_AwardTrophy();
        commands["logtracks"] = new DC_LogUsedTracks();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.BackQuote))
        {
            canvas.SetActive(!canvas.activeSelf);
            isOnScreen = canvas.activeSelf;

            if (canvas.activeSelf)
            {
                TWK.BlockInput = 1;
                inputField.ActivateInputField();
            }
            else
            {
                TWK.BlockInput = 0;
            }
        }

        if (canvas.activeSelf)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                // The index is clamped at 0, so repeated Up presses stop at the oldest entry.
                historyIndex = Mathf.Max(historyIndex - 1, 0);
                if (historyIndex < history.Count)
                {
                    inputField.SetTextWithoutNotify(history[historyIndex]);
                    inputField.caretPosition = inputField.text.Length;
                }
            }

            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                // With an empty history, Count-1 is -1, and the guard below leaves the text
                // unchanged.
                historyIndex = Mathf.Min(historyIndex + 1, history.Count - 1);
                if (historyIndex >= 0 && historyIndex < history.Count)
                {
                    inputField.SetTextWithoutNotify(history[historyIndex]);
                    inputField.caretPosition = inputField.text.Length;
                }
            }
        }
    }

    public void OnCommand(string s)
    {
        // Any call made without Return pressed this frame, or after a cancelled edit, is ignored.
        // Batched lines pass because they run inside the frame that submitted the batch command.
        if (inputField.wasCanceled || !Input.GetKeyDown(KeyCode.Return))
            return;

        if (!gameObject.activeInHierarchy)
            return;

        

        var parms = s.Split(':');

        if (commands.TryGetValue(parms[0].ToLower(), out var cmd))
        {
            cmd.Execute(parms);
        }
        else
        {
            LogString(MyExtensions.RTRed($"Unknown command '{parms[0]}'"));
        }

        inputField.ActivateInputField();

        StartCoroutine(ScrollToBottom());

        while (history.Remove(s));
        // The removal loop above drops every earlier copy of the line before appending, so history
        // holds each line once, with the newest last.
        history.Add(s);
        historyIndex = history.Count - 1;
    }

    public void LogString(string s)
    {
        output.text += s + "\n";
    }

    IEnumerator ScrollToBottom()
    {
        // Waiting two frames lets the grown text be laid out before scrolling; a normalized
        // position of 0 is the bottom.
        yield return null;
        yield return null;
        scrollRect.verticalNormalizedPosition = 0;
    }
}
