/*
 * Publishes its world position in the static location each frame and turns the static landed flag
 * into one "Event" trigger on the button, then clears the flag.
 */
using UnityEngine;

public class TrophyTarget : MonoBehaviour
{
    public static Vector3 location;

    public static bool landed;
    public Animator button;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        location = transform.position;
        if (landed && button)
        {
            button.SetTrigger("Event");
        }
        landed = false;
    }
}
