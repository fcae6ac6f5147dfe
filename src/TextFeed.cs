/*
 * Feed that writes its content as a string into a TMP text and can tint it from a colour tweak.
 */
using UnityEngine;
using TMPro;

public class TextFeed : Feed
{
    public TMP_Text text;
	public string colourKey;

    void OnValidate()
    {
        if (text == null)
            text = GetComponent<TMP_Text>();
    }

    public override void Refresh()
    {
        if (colourKey != "")
            text.color = Tweaks.AsColor(colourKey, text.color);

        // An empty query still gets the colour but leaves the text unchanged.
        if (content.query == "")
            return;

        string extractedText = content.AsString();
        if (extractedText != text.text)
            text.text = extractedText;
    }
}
