/*
 * Calls CameraSwapTidy on the shared FollowCam.inst instance.
 */
using UnityEngine;

public class CameraSwapTidy : MonoBehaviour
{
    public void Tidy()
    {
        FollowCam.inst.CameraSwapTidy();
    }
}
