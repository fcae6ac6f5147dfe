/*
 * Routes controller button presses to UnityEvents, with one handler stack for each of four
 * players. Enabled handlers with priority 0 or above join their player's stack in priority order.
 * Only the top entry polls, and it hands down the stack when it is hidden or disabled. Handlers
 * with negative priority poll on their own every frame. A static frame stamp stops a second
 * exclusive handler from acting in a frame where a press already fired, and fallback passes
 * unmapped presses to another component.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Rewired;
using UnityEngine.Events;
using UnityEngine.UI;

public class ControllerButtonEvents : MonoBehaviour {
    [System.Serializable]
    public class ControllerButtonAction {
        public enum VirtualButton {
            DPadLeft, DPadRight, DPadUp, DPadDown,
            LeftShoulder, RightShoulder, UISelect,
            Upgrades, Trophies,
            RightStickUp, RightStickDown,
            UIBack, UIContinue, LineToggle, Options,
            LeftStickLeft, LeftStickRight, LeftStickUp, LeftStickDown,
            Pause,
            Count
        };
        /// <summary>
        /// Names are cached once so that polling avoids calling ToString every frame; each name
        /// must match a Rewired action name.
        /// </summary>
        public static string[] cachedButtonNames;
        static ControllerButtonAction() {
            cachedButtonNames = new string[(int)VirtualButton.Count];
            for(int i = 0; i < (int)VirtualButton.Count; i++) {
                cachedButtonNames[i] = ((VirtualButton)i).ToString();
            }
        }
        public VirtualButton[] buttons;
        public UnityEvent actions;
        public bool autoRepeat;
        public float autoRepeatDelay = 0.5f;
        public float autoRepeatRate = 0.2f;
    }
    public bool readAllControllers = false;
    public bool DebugThisIsActive;
    public bool debugStop;
    [Header("Set to -1 to make this controller non-exclusive")]
    public int priority;

    public int playerNumber;
    /// <summary>
    /// Maps a player number to the component serving that player when this one is used as another
    /// handler's fallback.
    /// </summary>
    ControllerButtonEvents[] handoffByPlayer = new ControllerButtonEvents[4];
    public static List<ControllerButtonEvents>[] stack;
    static int frameTriggered;
    static bool spawningAtRuntime;
    static int spawnedPlayerNumber;
    static int spawnedPriority;

    static ControllerButtonEvents() {
        stack = new List<ControllerButtonEvents>[4];
        for(int i = 0; i != 4; ++i) {
            stack[i] = new List<ControllerButtonEvents>();
        }
    }

    List<ControllerButtonEvents> MyStack {
        get {
            return stack[playerNumber];
        }
    }

    public ControllerButtonEvents fallback;
    public List<ControllerButtonAction> buttonActions;
    Player player;

    Canvas containingCanvas;

    public void Start() {
        // Components added by a readAllControllers spawner take the player number and priority it
        // set.
        if(spawningAtRuntime) {
            playerNumber = spawnedPlayerNumber;
            priority = spawnedPriority;
        }
        player = ReInput.players.GetPlayer(playerNumber);

        handoffByPlayer[0] = this;
        if(readAllControllers) {

            readAllControllers = false;

            // AddComponent on an active object runs the new component's OnEnable at once, so the
            // static spawn fields must be set before the loop and cleared after it.
            spawningAtRuntime = true;
            spawnedPriority = priority;
            for(spawnedPlayerNumber = 1; spawnedPlayerNumber != 4; ++spawnedPlayerNumber) {
                ControllerButtonEvents cbe = gameObject.AddComponent<ControllerButtonEvents>();
                handoffByPlayer[spawnedPlayerNumber] = cbe;

                cbe.buttonActions = buttonActions;
                cbe.fallback = fallback;
            }
            spawningAtRuntime = false;
        } else {
            handoffByPlayer[1] = handoffByPlayer[2] = handoffByPlayer[3] = this;
        }

        containingCanvas = GetComponentInParent<Canvas>();
    }

    void OnEnable() {
        if(spawningAtRuntime) {
            playerNumber = spawnedPlayerNumber;
            priority = spawnedPriority;
        }
        player = ReInput.players.GetPlayer(playerNumber);

        if(priority < 0) return;

        int j;
        // Scans back past entries of higher priority, so the list stays ascending and a newcomer
        // goes above equal priorities; inserting 2 into [0,2,5] gives [0,2,new,5].
        for(j = MyStack.Count; j > 0; --j) {
            if(MyStack[j - 1].priority <= priority)
                break;
        }
        MyStack.Insert(j, this);
    }

    void ChangePlayerNumber(int pNum) {
        MyStack.Remove(this);
        playerNumber = pNum;

        int j;
        for(j = MyStack.Count; j > 0; --j) {
            if(MyStack[j - 1].priority <= priority)
                break;
        }
        MyStack.Insert(j, this);
    }

    void OnDisable() {
        MyStack.Remove(this);
        DebugThisIsActive = false;
    }

    void Update() {

        if(debugStop)
            Debug.Log("Stopping");
        // Non-exclusive handlers bypass the stack and the frame stamp, and check only themselves.
        if(priority < 0) {
            ProcessStack(0);
            return;
        }

        DebugThisIsActive = false;

        // Another handler already fired this frame.
        if(frameTriggered == Time.frameCount)
            return;

        if(DebugConsole.isOnScreen)
            return;

        // Only the top of the stack starts the walk down.
        if(MyStack[MyStack.Count-1] == this)
            ProcessStack(MyStack.Count - 1);

    }

    void ProcessStack(int stackIndex) {
        if(ShouldCheckForButtons()) {
            DebugThisIsActive = true;
            CheckForButtonPresses();
            return;
        }
        // When this entry is hidden, disabled or on a disabled canvas, the entry below gets the
        // chance.
        if(stackIndex > 0) {
            MyStack[stackIndex - 1].ProcessStack(stackIndex - 1);
        }
    }

    bool ShouldCheckForButtons() {
        return enabled && gameObject.activeInHierarchy && (!containingCanvas || containingCanvas.enabled);
    }

    void CheckForButtonPresses() {

        if(buttonActions != null) {
            foreach(var ba in buttonActions) {
                foreach(var b in ba.buttons) {
                    // The first action with any button pressed this frame wins; running repeats
                    // are stopped before it fires.
                    if(player.GetButtonDown(ControllerButtonAction.cachedButtonNames[(int)b])) {
                        StopAllCoroutines();
                        frameTriggered = Time.frameCount;
                        ba.actions.Invoke();
                        if(ba.autoRepeat)
                            StartCoroutine(AutoRepeat(ba));
                        return;
                    }
                }
            }
        }

        // Unmapped presses go to the fallback's handler for the same player, if that handler is
        // active.
        ControllerButtonEvents ha = fallback != null ? fallback.handoffByPlayer[playerNumber] : null;
        if(ha && ha.ShouldCheckForButtons()) {
            ha.CheckForButtonPresses();
        }
    }

    IEnumerator AutoRepeat(ControllerButtonAction cba) {
        // With a delay of 0.5 and a rate of 0.2, a one-second hold fires at 0, then at about 0.5,
        // 0.7 and 0.9 seconds.
        yield return WaitWhileHolding(cba, cba.autoRepeatDelay);
        bool cont = true;
        while(cont && ShouldCheckForButtons()) {
            frameTriggered = Time.frameCount;
            cba.actions.Invoke();
            yield return WaitWhileHolding(cba, cba.autoRepeatRate);
        }
    }

    IEnumerator WaitWhileHolding(ControllerButtonAction cba, float duration) {
        float e = Time.realtimeSinceStartup + duration;
        // Real time keeps repeats going when timeScale is zero; a release or deactivation stops
        // every coroutine here, which ends the AutoRepeat loop too.
        while(Time.realtimeSinceStartup < e) {
            yield return null;

            bool contin = false;
            foreach(var b in cba.buttons) {
                if(player.GetButton(ControllerButtonAction.cachedButtonNames[(int)b])) {
                    contin = true;
                    break;
                }
            }

            if(!contin || !ShouldCheckForButtons()) {
                StopAllCoroutines();
                yield return null;
            }
        }
    }
}
