/*
 * Applies targetFrameRate to the application once at Start, then disables itself.
 */
using UnityEngine;

public class QuietFan : MonoBehaviour
{
    public int targetFrameRate = 60;

    private void Start()
    {
        Application.targetFrameRate = targetFrameRate;
        enabled = false;
    }
}
