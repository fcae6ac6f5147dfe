/*
 * Publishes its position statically each frame, fires the button's Event trigger when landed is
 * set, then clears landed.
 */
using UnityEngine;

public class CoinTarget : MonoBehaviour
{
    public static Vector3 location;
    public static bool landed;
    public Animator button;

    void Start()
    {

    }

    void Update()
    {
        location = transform.position;

        if(landed && button)
            button.SetTrigger("Event");

        landed = false;
    }
}
