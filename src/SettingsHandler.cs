/*
 * Forwards float values from settings controls into TWK settings and saves the global tweaks when
 * the component is disabled.
 */
using UnityEngine;

public class SettingsHandler : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
        // Tweaks.inst may be gone during teardown, so the save is only attempted while the
        // instance exists.
        if (Tweaks.inst)
        {
            Tweaks.inst.SaveGlobals();
        }
    }

    public void CameraLean(float v)
    {
        TWK.CameraLean = v;
    }

    public void MasterVolume(float v)
    {
        TWK.MasterVolume = v;
    }

    public void MusicVolume(float v)
    {
        TWK.MusicVolume = v;
    }

    public void UIVolume(float v)
    {
        // The UI control writes the value under the name InterfaceVolume.
        TWK.InterfaceVolume = v;
    }

    public void RaceVolume(float v)
    {
        TWK.RaceVolume = v;
    }
}
