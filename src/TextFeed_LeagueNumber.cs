/*
 * Shows TWK.LeagueNumber as text, checked every frame and assigned only when it differs;
 * OnValidate takes the TMP text from this object.
 */
using UnityEngine;
using TMPro;

public class TextFeed_LeagueNumber : MonoBehaviour
{
    public TMP_Text text;

    void OnValidate()
    {
        if (text == null)
            text = GetComponent<TMP_Text>();
    }

    private void Update()
    {
        string displayedLeagueNumber = TWK.LeagueNumber.ToString();

        if (displayedLeagueNumber != text.text)
            text.text = displayedLeagueNumber;
    }
}
