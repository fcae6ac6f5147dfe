using UnityEngine;

/// <summary>
/// Toggles this object's MeshRenderer and Canvas when a key is pressed.
/// </summary>
public class HideShow : MonoBehaviour
{
    public KeyCode key;
    // Start is called before the first frame update
    void Start()
    {

    }

    void Update()
    {
        // GetKeyDown is read in Update, so each press is seen exactly once.
        if (Input.GetKeyDown(key))
        {
            var m = GetComponent<MeshRenderer>();
            if (m != null) m.enabled = !m.enabled;

            var c = GetComponent<Canvas>();
            if (c != null) c.enabled = !c.enabled;
        }
    }
}
