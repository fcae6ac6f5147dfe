/*
 * Manages the list of race event cards held under content. SnapToNewCards collects the cards and
 * picks one to select. SelectCard collapses the other cards, expands the chosen one, shows its
 * track on the minimap, and scrolls it into view through the SnappingList when one is set or by
 * shifting content. It then updates the tab dots and calls selectCallback. The code treats entries
 * as pairs: dot counts and positions are halved, and the card search steps by two.
 * OnContinueButton checks two TWK flags before it makes the selected event current.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// RaceEventsList is the script behind the object containing Race Event Cards, and primerily
/// controls how the Race Event Cards are selected / de-selected.
/// </summary>
public class RaceEventsList : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at the most recently woken list.
    /// </summary>
    static public RaceEventsList Inst;

    /// <summary>
    /// When set, stepping past either end of the list jumps to the other end.
    /// </summary>
    public bool autoLoop;

    // Content contains RaceEventCards (as children), viewport provides clipping perimeter size
    public GameObject content;
    public GameObject viewport;

    // Origin cards are the expanded template versions, used for estimating
    // how many cards to place and as a reference to the originals for cloning.
    public GameObject[] origEntries;

    // Card currently expanded (if any)
    private RaceEventsListCard selectedCard;

    // List of actual entries in action
    private RaceEventsListCard[] currentEntries;

    // Refs
    public GameObject continueButton;
    public TMP_Text listTitle;
    public TMP_Text listTier;
    public TMP_Text listTally;
    public GameObject flagLoc;

    public GameObject tabDotsList;

    public delegate void SelectCardCallback(RaceEventsListCard card);
    /// <summary>
    /// SelectCard calls this after every non-null selection and passes the card that ends up
    /// selected.
    /// </summary>
    public SelectCardCallback selectCallback;

    public SnappingList snappingList;

    // Init
    void Awake()
    {
        Inst = this;
    }

    void Start()
    {
        RefreshAll();
    }

    public void RefreshAll()
    {
    }

    void OnEnable()
    {
        // Recomputes the dots from the current entries and the current selection.
        RefreshTabDots(-1, -1);
    }

    // Update is called once per frame
    void Update()
    {
        if (continueButton)
        {
            // The continue button is shown only while a card is selected.
            continueButton.SetActive(selectedCard != null);
        }
    }

    /// <summary>
    /// Searches by exact name in array order and returns null when nothing matches.
    /// </summary>
    public GameObject GetOrigByName(string name)
    {
        for (int n = 0; n < origEntries.Length; n++ )
        {
            if (origEntries[n].name.Equals(name))
            {
                return origEntries[n];
            }
        }
        return null;
    }

    public void UnselectAllCards(RaceEventsListCard exceptCard = null)
    {
        // Returns early when no entries have been collected yet.
        if (currentEntries == null)
        {
            // silently fail.
            return;
        }
        for (int n = 0; n < currentEntries.Length; n++)
        {
            RaceEventsListCard card = currentEntries[n];
            // The card being selected and any destroyed entries are skipped.
            if (exceptCard == card || card == null)
            {
                continue;
            }
            card.ShowNormal();
        }

        // Snapping fix
        LayoutRebuilder.ForceRebuildLayoutImmediate(content.GetComponent<RectTransform>());
    }


    public void SelectNextCard()
    {
        if (currentEntries == null)
            return;

        // Stops at Length-2 so that n+1 stays in range. If the selected card is last or not found,
        // only autoLoop can move the selection.
        for (int n = 0; n < currentEntries.Length - 1; n++)
        {
            RaceEventsListCard card = currentEntries[n];
            if (selectedCard == card)
            {
                // select next card
                SelectCard(currentEntries[n + 1]);
                return;
            }
        }
        // autoloop?
        if (autoLoop)
        {
            SelectCard(currentEntries[0]);
        }
    }

    public void SelectPrevCard()
    {
        if (currentEntries == null)
            return;

        // Searches from index 3 and selects the entry three places back, e.g. selected at 5
        // selects 2. If nothing is found, autoLoop picks the second-to-last entry.
        for (int n = 3; n < currentEntries.Length; n++)
        {
            RaceEventsListCard card = currentEntries[n];
            if (selectedCard == card)
            {
                SelectCard(currentEntries[n - 3]);
                return;
            }
        }
        // autoloop?
        if (autoLoop)
        {
            SelectCard(currentEntries[currentEntries.Length - 2]);
        }
    }

    public void SelectCardByIndex(int i)
    {
        SelectCard(currentEntries[i]);
    }

    public void SelectCard(RaceEventsListCard newSel)
    {
        // The other cards are collapsed first, and newSel is excluded so it is not collapsed.
        UnselectAllCards(newSel);

        selectedCard = newSel;
        if (selectedCard != null)
        {
            // ShowExpanded returns the expanded counterpart, or the card itself, so selectedCard
            // may differ from newSel.
            selectedCard = selectedCard.ShowExpanded(); // make sure everything is pretty and expanded
            LayoutRebuilder.ForceRebuildLayoutImmediate(content.GetComponent<RectTransform>());
            if (ScreenRaceEvents.Inst)
            {
                ScreenRaceEvents.Inst.minimapHelper.ShowMinimapTrack(selectedCard.worldEvent.trackName);
            }

            if (snappingList)
            {
                // Entries are gathered again before flagging, so the freshly activated expanded
                // card can be matched.
                snappingList.GrabChildren();
                foreach (SnappingListEntry entry in snappingList.entries)
                {
                    if (entry.gameObject == selectedCard.gameObject)
                    {
                        entry.mePlease = true;
                        entry.snapPlease = true;
                        Debug.Log("Snapping to " + entry.gameObject);
                    }
                }
            }
            else
            {
                // scroll up to see all of the card (if needed)
                RectTransform parentRect = content.GetComponent<RectTransform>();
                RectTransform parentView = viewport.GetComponent<RectTransform>();
                RectTransform cardRect = selectedCard.GetComponent<RectTransform>();
                float targetTopEdge, parentTopEdge, delta1;
                // The code takes anchoredPosition as the card centre and negates it to get a depth
                // below the content top. E.g. a card at y -300 with height 200 has its top at 200.
                // If content sits at 250, it moves up by 50 to 200.
                targetTopEdge = -(cardRect.anchoredPosition.y + 0.5f * cardRect.sizeDelta.y);
                parentTopEdge = parentRect.anchoredPosition.y;
                delta1 = parentTopEdge - targetTopEdge;
                if (targetTopEdge < parentTopEdge)
                {
                    parentRect.anchoredPosition = new Vector2(parentRect.anchoredPosition.x, parentRect.anchoredPosition.y - delta1);
                }

                float targetBottomEdge, parentBottomEdge, delta2, parentHeight;
                // Continuing that example, the bottom edge is 400. With the view 150 high and
                // content at 200, the visible bottom is 350, so content moves to 250. A card
                // taller than the view therefore ends with its bottom edge visible.
                targetBottomEdge = -(cardRect.anchoredPosition.y - 0.5f * cardRect.sizeDelta.y);
                parentBottomEdge = parentRect.anchoredPosition.y;
                parentHeight = parentView.rect.height;
                parentBottomEdge += parentHeight;

                delta2 = targetBottomEdge - parentBottomEdge;
                if (targetBottomEdge > parentBottomEdge)
                {
                    parentRect.anchoredPosition = new Vector2(parentRect.anchoredPosition.x, parentRect.anchoredPosition.y + delta2);
                }
            }

            RefreshTabDots(-1, -1);
            selectCallback(selectedCard);
        }	
    }

    public void ClearLocationCards()
    {
        // Clear out / Destroy any previous entries, AND unselect any selection
        if (currentEntries != null)
        {
            // Each card is detached before Destroy, because Unity destroys at the end of the
            // frame. Detaching keeps dying cards out of a GetComponentsInChildren call on content
            // in the same frame.
            for (int n = currentEntries.Length - 1; n >= 0; n--)
            {
                currentEntries[n].transform.SetParent(null, false);
                GameObject.Destroy(currentEntries[n].gameObject);
            }
            currentEntries = new RaceEventsListCard[0];
        }
        // Passing null clears the selection without invoking selectCallback.
        SelectCard(null);
    }


    public void SnapToNewCards()
    {
        // Prepare the list - get all the entries and clear them out of the list
        currentEntries = content.GetComponentsInChildren<RaceEventsListCard>();

        // With no cards, the previous selection is left as it is.
        if (currentEntries.Length == 0)
            return;

        // Find first card eligible for completion
        RaceEventsListCard next = null;
        // Checks even indices only. The result is the first unlocked incomplete card, or failing
        // that the first unlocked card. E.g. unlocked complete at 0 and unlocked incomplete at 2
        // selects 2.
        for (int n = 0; n < currentEntries.Length; n += 2)
        {
            if (!currentEntries[n].locked)
            {
                if (next == null || !currentEntries[n].complete)
                    next = currentEntries[n];

                if (!next.complete)
                    break;
            }
        }
        // No eligible, select first card
        if (next)
        {
            SelectCard(next);
        }
        else
        {
            // No even-indexed card is unlocked, so index 0 is selected.
            SelectCard(currentEntries[0]);
        }

    }
    /// <summary>
    /// Formats a vector as "[x,y,z]".
    /// </summary>
    string Text(Vector3 v)
    {
        // This is just to display on inspector
        return "[" + v.x.ToString() + "," + v.y.ToString() + "," + v.z.ToString() + "]";
    }

    public void OnContinueButton()
    {
        // Each gate uses up the press. The first press clears NewSeasonCard, and a negative
        // GlobeLocationEvents is set to 1 on the next press. Only after both does the card get
        // checked.
        if (TWK.NewSeasonCard == 1)
        {
            TWK.NewSeasonCard = 0;
            return;
        }

        if (TWK.GlobeLocationEvents < 0)
        {
            TWK.GlobeLocationEvents = 1;
            return;
        }

        // The press needs a selected, unlocked card whose PlayableState is exactly "[UNLOCKED]";
        // otherwise the "Error" sound plays.
        if (selectedCard == null || selectedCard.locked || selectedCard.worldEvent.PlayableState() != "[UNLOCKED]")
        {
            Hullabaloo.AutoPlay("Error");
            return;
        }
        selectedCard.worldEvent.MakeCurrent(true);
        // The event is made current before the flow is told to continue.
        FlowPump.Message(new Packet("Continue"));
    }

    /// <summary>
    /// -1 for dotsCount means half the entry count. A negative activePos means the selected card's
    /// index halved, e.g. index 5 gives dot 2. With no selection, -1/2 truncates to 0.
    /// </summary>
    public void RefreshTabDots(int dotsCount, int activePos)
    {
        if (currentEntries == null)
        {
            // A null array is replaced by an empty one, so the later reads stay valid.
            currentEntries = new RaceEventsListCard[0];
        }
        if (dotsCount == -1)
        {
            dotsCount = currentEntries.Length / 2;
        }
        if (activePos < 0)
        {
            for (int n = 0; n < currentEntries.Length; n++)
            {
                if (currentEntries[n] == selectedCard)
                {
                    activePos = n;
                    break;
                }
            }
            activePos /= 2;
        }
        TabDotDisplay.selectedDot = activePos;
        TabDotDisplay.numberOfDots = dotsCount;
    }

}
