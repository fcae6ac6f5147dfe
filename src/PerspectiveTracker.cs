/*
 * While the main camera is more than one unit ahead of target along target.forward, places this
 * object on the camera-to-target line at its Start-time depth offset from target; otherwise it
 * returns to its original local position.
 */
using UnityEngine;

public class PerspectiveTracker : MonoBehaviour
{
    public Transform target;
    public float zDiffFromCam;
    float zDiff;

    Vector3 originalScale;
    Vector3 originalLocalPos;
    // Start is called before the first frame update
    void Start()
    {
        zDiff = Vector3.Dot(transform.position - target.transform.position, target.forward);
        originalScale = transform.localScale;
        originalLocalPos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Activate(bool b)
    {
        enabled = b;
        if (!enabled)
        {
            transform.localPosition = originalLocalPos;
        }
    }

    void LateUpdate()
    {
        if (Camera.main == null)
        {
            return;
        }
        Vector3 camPos = Camera.main.transform.position;
        Vector3 camToObj = target.transform.position - camPos;

        zDiffFromCam = Vector3.Dot(camToObj, target.forward);

        // The -1 threshold keeps the divisor below well away from zero.
        if (zDiffFromCam < -1f)
        {
            // Scaling the camera-to-target vector moves its depth to zDiffFromCam + zDiff; e.g.
            // -10 and 2 give a factor of 0.8.
            transform.position = camPos + camToObj * ((zDiffFromCam + zDiff) / zDiffFromCam);
        }
        else
        {
            transform.localPosition = originalLocalPos;
        }
    }
}
