/*
 * When player 0 presses buttonName, applies tweakValue through Tweaks.Set unless it is empty, then
 * invokes triggerEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using UnityEngine.EventSystems;
using Rewired;

public class ControllerButtonSetTweak : MonoBehaviour {
    Player player;
    public string buttonName;
    public string tweakValue;
    public UnityEvent triggerEvent;
    public bool doLate = true;
    bool triggered = false;

    void Start() {
        player = ReInput.players.GetPlayer(0);
    }

    void Update() {
        if(player.GetButtonDown(buttonName)) {
            // With doLate set, the work waits for LateUpdate, so it runs after every Update of
            // that frame.
            if(doLate) {
                triggered = true;
            } else {
                if(tweakValue != "")
                    Tweaks.Set(tweakValue);
                if(triggerEvent != null)
                    triggerEvent.Invoke();
            }
        }
    }

    void LateUpdate() {
        if(triggered) {
            if(tweakValue != "")
                Tweaks.Set(tweakValue);
            if(triggerEvent != null)
                triggerEvent.Invoke();
            // Cleared after the work so that one press acts once.
            triggered = false;
        }
    }
}
