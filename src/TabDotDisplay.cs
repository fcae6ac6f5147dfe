/*
 * Keeps page dots in step with the static numberOfDots and selectedDot, rebuilding only when they
 * differ from what it last showed.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabDotDisplay : MonoBehaviour
{
    public static int numberOfDots;
    public static int selectedDot;
    public GameObject dotTemplate;

    int displayedNumberOfDots;
    int displayedSelectedDot;

    void Start()
    {
        // -1 makes the first LateUpdate build the dots and apply the selection.
        displayedNumberOfDots = -1;
        displayedSelectedDot = -1;
    }

    private void LateUpdate()
    {
        if (displayedNumberOfDots > numberOfDots)
        {
            transform.DestroyChildren(numberOfDots, int.MaxValue);
        }
        else if (displayedNumberOfDots < numberOfDots)
        {
            // Clamps the -1 start to 0 so the first build creates every dot.
            displayedNumberOfDots = Mathf.Max(displayedNumberOfDots, 0);
            for (int i = displayedNumberOfDots; i < numberOfDots; ++i)
            {
                Instantiate(dotTemplate, transform);
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)transform);
        }

        displayedNumberOfDots = numberOfDots;

        if (selectedDot != displayedSelectedDot)
        {
            // Child 1 of each dot is its selected marker; the old marker is cleared only if its
            // index is 0 or more and below the count.
            if (displayedSelectedDot < displayedNumberOfDots && displayedSelectedDot >= 0)
            {
                transform.GetChild(displayedSelectedDot).GetChild(1).gameObject.SetActive(false);
            }
            displayedSelectedDot = selectedDot;
            if (displayedSelectedDot < displayedNumberOfDots)
            {
                transform.GetChild(selectedDot).GetChild(1).gameObject.SetActive(true);
            }
        }
    }
}
