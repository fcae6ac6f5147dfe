/*
 * Holds shared UI sprites through the static inst and shows a software mouse while uiWantsMouse is
 * set or TWK.FtueWantsMouse is above 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISettings : MonoBehaviour
{
    public static bool uiWantsMouse;
    public static UISettings inst;

    public Sprite buttonSquareActive;
    public Sprite buttonSquareInactive;
    public Sprite buttonSquareDenied;

    public Sprite deleteSaveSlot;
    public Sprite inactiveDeleteSaveSlot;

    public GameObject softwareMouse;
    bool mouseVisible;
    bool forceRefresh;

    void Awake()
    {
        inst = this;
        softwareMouse = gameObject.FindInChildren("SoftwareMouse");
    }

    void LateUpdate()
    {
        bool shouldBeVisible = uiWantsMouse | TWK.FtueWantsMouse > 0;
        // mouseVisible starts false, so the object keeps its scene state until the mouse is first
        // wanted.
        if (shouldBeVisible != mouseVisible || forceRefresh)
        {
            softwareMouse.SetActive(shouldBeVisible);
            mouseVisible = shouldBeVisible;
            forceRefresh = false;
        }
    }
}
