/*
 * Polls player 0's named Rewired button each frame and raises the UnityEvent on the frame the
 * button goes down.
 */
using UnityEngine;
using UnityEngine.Events;

public class RewiredButtonListener : MonoBehaviour
{
    public string buttonName;
    public UnityEvent onButtonClick;

    public void Update()
    {
        if (Rewired.ReInput.players.GetPlayer(0).GetButtonDown(buttonName)) {
            if (onButtonClick != null) {
                onButtonClick.Invoke();
            }
        }
    }
}
