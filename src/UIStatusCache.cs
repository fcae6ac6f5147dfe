/*
 * Lets a screen force a set of buttons and objects all off or all on and later put them back.
 * Disable and Enable first snapshot each button's interactable and each object's activeSelf, and
 * Restore applies the latest snapshot.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStatusCache : MonoBehaviour
{
    public Button[] buttons;
    public GameObject[] gameObjects;

    bool[] cachedButtonStates;
    bool[] cachedGameObjectStates;

    void Awake()
    {
        // The snapshot arrays are sized once here, so buttons and gameObjects must keep their
        // lengths after Awake.
        cachedButtonStates = new bool[buttons.Length];
        cachedGameObjectStates = new bool[gameObjects.Length];
    }

    public void Disable()
    {
        Cache();

        for (int i = 0; i < buttons.Length; ++i)
        {
            buttons[i].interactable = false;
        }

        for (int i = 0; i < gameObjects.Length; ++i)
        {
            gameObjects[i].SetActive(false);
        }
    }

    public void Enable()
    {
        Cache();

        for (int i = 0; i < buttons.Length; ++i)
        {
            buttons[i].interactable = true;
        }

        for (int i = 0; i < gameObjects.Length; ++i)
        {
            gameObjects[i].SetActive(true);
        }
    }

    void Cache()
    {
        for (int i = 0; i < buttons.Length; ++i)
        {
            cachedButtonStates[i] = buttons[i].interactable;
        }

        for (int i = 0; i < gameObjects.Length; ++i)
        {
            cachedGameObjectStates[i] = gameObjects[i].activeSelf;
        }
    }

    /// <summary>
    /// Returns to the state before the most recent Disable or Enable: calling Disable, then Enable,
    /// then Restore leaves everything disabled.
    /// </summary>
    public void Restore()
    {
        for (int i = 0; i < buttons.Length; ++i)
        {
            buttons[i].interactable = cachedButtonStates[i];
        }

        for (int i = 0; i < gameObjects.Length; ++i)
        {
            gameObjects[i].SetActive(cachedGameObjectStates[i]);
        }
    }
}
