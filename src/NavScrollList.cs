/*
 * Keeps one selected index over a list of UI elements, skipping inactive ones, and turns
 * directional input into selection changes. Navigate steps through the elements, and SelectIndex
 * settles on the nearest active one. SelectIndex then fires deselection and selection events,
 * selects the element's Button, scrolls it into view, and lets RefreshSelected move the pointer
 * marker and toggle highlights. ActivateSelected and the left/right handlers dispatch per-index
 * UnityEvents. Update can publish the selection's rank among active elements to TabDotDisplay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class NavScrollList : MonoBehaviour
{
    /// <summary>
    /// -1 means nothing is selected; it can also hold any out-of-range index passed to SelectIndex.
    /// </summary>
    public int selectedElement = -1;
    public string selectedElementHighlight = "Img_Outline_SELECTED";
    public bool autoSelectButtons = true;

    public ScrollRect scrollRect;
    public List<Transform> elements = new List<Transform>();
    public List<Button> buttons = new List<Button>();
    public Vector4 padding;

    public bool useAnimTrigger;
    public bool feedTabDotDisplay;
    public bool autoLoop;
    public bool isOverlay;

    public UnityEvent<int>[] selectionEvents;
    public UnityEvent<int>[] deselectionEvents;
    public UnityEvent<int>[] activationEvents;
    public UnityEvent<int>[] leftPressEvents;
    public UnityEvent<int>[] rightPressEvents;

    public UnityEvent upFromTopEvent, downFromBottomEvent;

    Vector3[] corners = new Vector3[4];

    void Awake()
    {
        // Elements assigned in the Inspector are kept; otherwise the direct children, in hierarchy
        // order, become the list.
        if (elements.Count == 0)
        {
            foreach (Transform t in transform)
            {
                elements.Add(t);
            }
        }
    }

    void Start()
    {
    }

    void Update()
    {
        if (feedTabDotDisplay)
        {
            // Counts activeSelf elements and the selected one's rank among them, e.g. with four
            // elements, element 1 inactive and element 2 selected, the display gets dot 1 of 3.
            int count = 0;
            int currentDotIndex = 0;
            for (int i = 0; i < elements.Count; i++)
            {
                Transform e = elements[i];
                if (e.gameObject.activeSelf)
                {
                    if (i == selectedElement)
                    {
                        currentDotIndex = count;
                    }
                    count++;
                }
            }

            TabDotDisplay.selectedDot = currentDotIndex;
            TabDotDisplay.numberOfDots = count;
        }
    }

    public void Navigate(int dir)
    {
        if (!enabled)
        {
            return;
        }

        if (dir == 0)
        {
            return;
        }

        // Walks from the current index in steps of dir, so a dir of 2 skips every other element;
        // the first element active in the hierarchy wins.
        int inactiveBumpCount = selectedElement;

        while (true)
        {
            inactiveBumpCount += dir;
            if (inactiveBumpCount < 0)
            {
                break;
            }

            if (inactiveBumpCount < elements.Count)
            {
                if (elements[inactiveBumpCount].gameObject.activeInHierarchy)
                {
                    SelectIndex(inactiveBumpCount);
                    return;
                }
            }
            else
            {
                break;
            }
        }

        // Running off either end with autoLoop selects the far end, and SelectIndex then searches
        // from there for an active element; the edge event fires whether or not it looped.
        if (inactiveBumpCount < 0)
        {
            if (autoLoop)
            {
                SelectIndex(elements.Count - 1);
            }
            upFromTopEvent?.Invoke();
        }

        if (inactiveBumpCount >= elements.Count)
        {
            if (autoLoop)
            {
                SelectIndex(0);
            }
            downFromBottomEvent?.Invoke();
        }
    }

    void OnEnable()
    {
        // Resetting to -1 first makes the from and to indices differ, so the selection events fire
        // again for the restored index each time the list is enabled.
        int i = Mathf.Clamp(selectedElement, 0, elements.Count - 1);
        selectedElement = -1;
        SelectIndex(i);
    }

    public void RefreshSelected()
    {
        if (selectedElement >= 0 && selectedElement < elements.Count)
        {
            if (isOverlay)
            {
                MouseClickPosition.ForceToOverlay(elements[selectedElement]);
            }
            else
            {
                MouseClickPosition.ForceTo(elements[selectedElement]);
            }
        }

        // An empty highlight name turns off highlight handling, though the pointer marker above is
        // still moved.
        if (selectedElementHighlight == "")
        {
            return;
        }
        else
        {

            if (useAnimTrigger)
            {
                for (int i = 0; i < elements.Count; i++)
                {
                    // Every element needs an Animator in its children here; the highlight name is
                    // used as a bool parameter, true only on the selected element.
                    elements[i].GetComponentInChildren<Animator>().SetBool(selectedElementHighlight, i == selectedElement);
                }
            }
            else
            {

                for (int i = 0; i < elements.Count; i++)
                {
                    elements[i].FindInChildren(selectedElementHighlight).gameObject.SetActive(i == selectedElement);
                }

            }
        }
    }

    public void ActivateSelected()
    {
        // The Button at the same index in buttons is pressed only when present, enabled and active
        // in the hierarchy; the activation events below run either way.
        if (buttons != null && buttons.Count > selectedElement)
        {
            var b = buttons[selectedElement];
            if (b != null && b.enabled && b.gameObject.activeInHierarchy)
            {
                ForceButton.RemotePress(b);
            }
        }


        if (activationEvents == null || activationEvents.Length == 0)
        {
            return;
        }

        // When activationEvents is shorter than the index, entry 0 handles it and still receives
        // the real index.
        if (activationEvents.Length > selectedElement)
        {
            activationEvents[selectedElement].Invoke(selectedElement);
        }
        else
        {
            activationEvents[0].Invoke(selectedElement);
        }
    }

    public void SelectIndex(int i)
    {
        SelectIndex(i, true);
    }

    public void SelectIndex_NoScroll(int i)
    {
        SelectIndex(i, false);
    }

    void InvokeDeselectionAndSelection(int from, int to)
    {
        if (from != to)
        {
            InvokeFromActions(deselectionEvents, from);
            InvokeFromActions(selectionEvents, to);
        }
    }

    public void SelectIndex(int i, bool bringIntoView)
    {
        if (!enabled)
        {
            return;
        }

        if (elements.Count == 0)
        {
            return;
        }

        Debug.Log($"Selecting element {i} on frame {Time.frameCount}");

        int deselecting = selectedElement;

        selectedElement = i;

        // Out-of-range indices, such as -1 from SelectTransform with an unknown transform, fire
        // the events but skip the button, scroll and highlight updates.
        if (selectedElement < 0 || selectedElement >= elements.Count)
        {
            InvokeDeselectionAndSelection(deselecting, selectedElement);
            return;
        }

        // Searches outward, checking forward before backward at each distance; e.g. asking for 2
        // when 2 and 3 are inactive and 1 is active checks 2, 2, 3, 1 and picks 1. Each side stops
        // at the list end, and if nothing is active the requested index stays.
        int forwards = selectedElement;
        int backwards = selectedElement;
        for (int bumpCount = 0; bumpCount < elements.Count; bumpCount++)
        {
            if (elements[forwards].gameObject.activeInHierarchy)
            {
                selectedElement = forwards;
                break;
            }

            if (elements[backwards].gameObject.activeInHierarchy)
            {
                selectedElement = backwards;
                break;
            }

            backwards = Mathf.Max(0, backwards - 1);
            forwards = Mathf.Min(elements.Count - 1, forwards + 1);
        }

        InvokeDeselectionAndSelection(deselecting, selectedElement);

        Button button = elements[selectedElement].GetComponentInChildren<Button>();
        if (button && autoSelectButtons)
        {
            button.Select();
        }

        // The cast requires every element to be a RectTransform; any other Transform throws here.
        RectTransform subjectTransform = (RectTransform)elements[selectedElement];

        if (scrollRect && bringIntoView)
        {
            scrollRect.BringChildIntoView(subjectTransform);
        }

        RefreshSelected();
    }
    public void SelectTransform_NoScroll(Transform t)
    {
        SelectIndex(elements.IndexOf(t), false);
    }
    public void SelectTransform(Transform t)
    {
        SelectIndex(elements.IndexOf(t), true);
    }
    public void NavLeftSelected()
    {
        if (!enabled)
        {
            return;
        }

        InvokeFromActions(leftPressEvents, selectedElement);
    }

    public void NavRightSelected()
    {
        if (!enabled)
        {
            return;
        }

        InvokeFromActions(rightPressEvents, selectedElement);
    }


    /// <summary>
    /// A one-entry array handles every index; longer arrays fire only the entry matching an
    /// in-range index.
    /// </summary>
    void InvokeFromActions(UnityEvent<int>[] array, int i)
    {
        if (array == null)
        {
            return;
        }

        if (array.Length == 0)
        {
            return;
        }

        if (array.Length == 1)
        {
            array[0].Invoke(i);
            return;
        }

        if (i >= 0 && i < array.Length)
        {
            array[i].Invoke(i);
        }
    }
}
