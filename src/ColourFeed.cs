/*
 * Copies a Color from the feed content onto whichever of a text, a sprite renderer or a UI image
 * sits on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ColourFeed : Feed {
    public TMP_Text text;
    public SpriteRenderer sprend;
    public Image image;

    /// <summary>
    /// Overwrites all three fields, leaving null where a component is absent.
    /// </summary>
    void OnValidate() {
        text = GetComponent<TMP_Text>();
        sprend = GetComponent<SpriteRenderer>();
        image = GetComponent<Image>();
    }

    public override void Refresh() {
        Color c = content.As<Color>();

        if(text)
            text.color = c;

        if(sprend)
            sprend.color = c;

        if(image)
            image.color = c;
    }
}
