/*
 * Fires enterEvents whenever this object is enabled, and logs then fires exitEvents whenever it is
 * disabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnEnterExitScreen : MonoBehaviour
{
    public UnityEvent enterEvents;
    public UnityEvent exitEvents;

    void OnEnable()
    {
        enterEvents.Invoke();
    }
    void OnDisable()
    {
        Debug.Log("EXITING SCREEN " + gameObject.name);
        exitEvents.Invoke();
    }
}
