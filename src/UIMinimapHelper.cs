/*
 * Switches parts of an event map found at fixed child paths: which minimap track and which flag
 * are shown, and whether the ALT or FULL label is visible. OnEnable looks the objects up, and each
 * Show method hides all siblings first so that at most one track and one flag stay active.
 */
using UnityEngine;

public class UIMinimapHelper : MonoBehaviour
{
    [Header("Event Map")]
    GameObject minimaps;
    GameObject mapFlagsList;
    GameObject mapFull;
    GameObject mapAlt;

    private void OnEnable()
    {
        // Each path has to exist under this object; Find returns null otherwise, and reading
        // gameObject from null throws.
        minimaps = transform.Find("Map_Content/Img_Map/Minimaps").gameObject;
        mapFlagsList = transform.Find("Map_Content/Img_Mask").gameObject;
        mapFull = transform.Find("Map_Content/Img_Map_Type/Text_Map_FULL_MRR").gameObject;
        mapAlt = transform.Find("Map_Content/Img_Map_Type/Text_Map_ALT").gameObject;
    }

    public void SetAltVisible(bool vis)
    {
        mapAlt.SetActive(vis);
        mapFull.SetActive(!vis);
    }
    public void HideAllMinimapTracks() //Activation
    {
        // Null until OnEnable has run, so calls before then do nothing.
        if (minimaps == null) // eh
            return;

        foreach(Transform i in minimaps.transform)
        {
            i.gameObject.SetActive(false);
        }
    }
    public void HideAllMinimapFlags() //Flag
    {
        if (mapFlagsList == null) // eh
            return;

        foreach (Transform i in mapFlagsList.transform)
        {
            i.gameObject.SetActive(false);
        }
    }
    public void ShowMinimapTrack(string name) //Activation
    {
        if (minimaps == null) // eh
            return;

        HideAllMinimapTracks();

        // An unknown name leaves every track hidden.
        Transform obj = minimaps.transform.Find(name);
        if (obj != null)
        {
            obj.gameObject.SetActive(true);
        }
    }
    public void ShowMinimapFlag(string loc) //Flag
    {
        if (mapFlagsList == null) // eh
            return;

        HideAllMinimapFlags();

        Transform obj = mapFlagsList.transform.Find(loc);
        if (obj != null)
        {
            obj.gameObject.SetActive(true);
        }
    }
}
