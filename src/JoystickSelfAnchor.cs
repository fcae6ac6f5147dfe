/*
 * Moves an on-screen joystick to where a touch lands inside an anchor area, then hides that area
 * until the joystick is released. Awake must find the UI camera first because both rect tests use
 * it.
 */
using UnityEngine;

public class JoystickSelfAnchor : MonoBehaviour
{
    public GameObject anchorArea;
    Camera uiCam;

    public void Awake()
    {
        uiCam = GameObject.Find("Racing_UI_REV2").GetComponent<Camera>();
    }

    public void OnPressAnchorArea()
    {
        RectTransform anchorTransform = anchorArea.transform as RectTransform;
        RectTransform joystickArea = transform.parent as RectTransform;

        // Each touch inside the area moves the joystick, so with several such touches the last one
        // wins.
        for (int i = 0; i < Input.touchCount; i++) {
            var touch = Input.GetTouch(i);

            if (RectTransformUtility.RectangleContainsScreenPoint(anchorTransform, touch.position, uiCam)) {
                Vector2 pos;
                // The touch is converted into the parent's local space because localPosition is
                // relative to the parent.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(joystickArea, touch.position, uiCam, out pos);

                gameObject.transform.localPosition = pos;
                anchorArea.SetActive(false);
            }
        }
    }

    public void OnReleaseJoystick()
    {
        anchorArea.SetActive(true);
    }
}
