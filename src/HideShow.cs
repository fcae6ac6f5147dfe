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

    void FixedUpdate()
    {
        // GetKeyDown is read in FixedUpdate, so a press can be missed or seen twice depending on
        // the physics step rate.
        if (Input.GetKeyDown(key))
        {
            var m = GetComponent<MeshRenderer>();
            if (m != null) m.enabled = !m.enabled;

            var c = GetComponent<Canvas>();
            if (c != null) c.enabled = !c.enabled;
        }
    }
}
