/*
 * While the screen is enabled, TWK.ShowHeaderButtons is set to 0, and disabling sets it back to 1.
 * Each frame one hint is shown: multiplayer takes priority over career, and the default hint
 * appears when neither hover trigger is active.
 */
using UnityEngine;
using TMPro;

public class ScreenModeSelect : MonoBehaviour
{
    static public ScreenModeSelect Inst;

    [Header("Hint Management")]
    public HoverTrigger multiplayerHT;
    public HoverTrigger careerHT;
    public GameObject hintDef;
    public GameObject hintMultiplayer;
    public GameObject hintCareer;

    private void Awake()
    {
        Inst = this;
    }

    private void OnEnable()
    {
        TWK.ShowHeaderButtons = 0;
    }

    private void OnDisable()
    {
        TWK.ShowHeaderButtons = 1;
    }

    void Update()
    {
        if (multiplayerHT.triggered)
        {
            hintMultiplayer.SetActive(true);
            hintCareer.SetActive(false);
            hintDef.SetActive(false);
        }
        else if (careerHT.triggered)
        {
            hintMultiplayer.SetActive(false);
            hintCareer.SetActive(true);
            hintDef.SetActive(false);
        }
        else
        {
            hintMultiplayer.SetActive(false);
            hintCareer.SetActive(false);
            // Only the default hint is null-checked, so the multiplayer and career hints must be
            // assigned.
            if (hintDef)
            {
                hintDef.SetActive(true);
            }
        }
    }
}
