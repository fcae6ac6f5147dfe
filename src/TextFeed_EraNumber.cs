/*
 * Shows a decade label for the current TWK.LeagueNumber and rewrites the TMP text only when it
 * changes.
 */
using UnityEngine;
using TMPro;

public class TextFeed_EraNumber : MonoBehaviour
{
    public TMP_Text text;

    void OnValidate()
    {
        if (text == null)
            text = GetComponent<TMP_Text>();
    }

    private void Update()
    {
        string displayedEraNumber = "";
        // League 1 is the 2020s and each higher league steps back a decade, reaching the 1980s at
        // 5; any other number shows an empty string.
        switch (TWK.LeagueNumber)
        {
            default:
                break;

            case 1:
				displayedEraNumber = "2020s";
				break;

			case 2:
                displayedEraNumber = "2010s";
                break;

            case 3:
                displayedEraNumber = "2000s";
                break;

            case 4:
                displayedEraNumber = "1990s";
                break;

            case 5:
                displayedEraNumber = "1980s";
                break;
		}

		if (displayedEraNumber != text.text)
			text.text = displayedEraNumber;
    }
}
