/*
 * Holds one globe marker's data, which GlobeControl reads and writes: canSelect, allComplete and
 * isSelected. Each frame it copies isSelected and isHovered into its Animator. In the editor it
 * fills in locName and the animator from its own GameObject.
 */
using UnityEngine;

public class GlobeLocation : BaseMonoContext
{
    public override string UID()
    {
        // The UID is the GameObject name prefixed with "GL_".
        return "GL_" + base.name;
    }

    [ReadOnly]
    public bool canSelect = true;

    [ReadOnly]
    public string locName;
    public int locAnimIndex;

    public string locationTitle;
    public string locationGPTitle;
    public string locationTrackPrefix;

    public GameObject flag;
    public Sprite flagSprite;

    public bool isSelected;
    public bool isHovered;
    public bool allComplete;

    public Animator animator;

    private void OnValidate()
    {
        animator = this.gameObject.GetComponent<Animator>();
        // Strips the "Marker_" prefix from the object name, e.g. "Marker_X" gives locName "X",
        // which GlobeControl uses for event lookups.
        locName = this.gameObject.name.Replace("Marker_", "");
    }

    private void Update()
    {
        if (animator != null)
        {
            animator.SetBool("IsSelected", isSelected);
            animator.SetBool("IsHovered", isHovered);
        }
    }

    public override object Contextualise (string key)
    {
        if (key == "Name")
        {
            // Only the "Name" key is handled here, returning the localised locationTitle; every
            // other key goes to the base class.
            return Locale.Get(locationTitle);
        }
        return base.Contextualise(key);
    }
}
