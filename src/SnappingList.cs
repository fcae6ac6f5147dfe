/*
 * Makes a ScrollRect settle on the child entry nearest a reference point. Each frame Update
 * rebuilds the entry list when it is stale and picks the nearest entry, or the first entry asking
 * to be scrolled to. It can clamp the content between the first and last entries, then either
 * jumps the content or sets the ScrollRect velocity toward the chosen entry. The drag handlers
 * keep a dragging state so snapping waits for the user and for fast flings. When the list sits
 * inside another ScrollRect, drags along the other axis are passed up to it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SnappingList : ScrollRect
{
    public enum Direction
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// Axis this list scrolls along, recomputed at each drag start: Vertical only when the list is
    /// vertical-only, otherwise Horizontal.
    /// </summary>
    Direction m_Direction;
    /// <summary>
    /// Dominant axis of the first drag delta; when it differs from m_Direction the whole gesture is
    /// forwarded to parent.
    /// </summary>
    Direction m_BeginDragDirection;

    public float snapStrength = 30.0f;
    public float flingThreshold = 30.0f;
    public float reachedThreshold = 0.1f; // The dist under which we declare ourselves at destination and open interaction

    public static bool showGizmos;
    public Transform referencePoint;
    /// <summary>
    /// A component of -1 leaves that axis alone on enable; 0 or above is a normalized position to
    /// jump to, x for horizontal and y for vertical.
    /// </summary>
    public Vector2 resetOnEnable = Vector2.one * -1.0f;
    public List<SnappingListEntry> entries;

    /// <summary>
    /// 0 means free to snap, 2 means the pointer is dragging, and 1 means released and possibly
    /// still flinging.
    /// </summary>
    int dragging;

    public ScrollRect parent;
    public SnappingListEntry closestEntry;

    /// <summary>
    /// 0 turns clamping off; above 0 it is the fraction of the overshoot removed each frame.
    /// </summary>
    public float limitToSnapExtents = 0.0f;

    protected override void Awake()
    {
        base.Awake();
        // The search starts at the parent transform because GetComponentInParent also checks the
        // object itself and would find this list.
        if (transform.parent)
            parent = transform.parent.GetComponentInParent<ScrollRect>();
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        if (resetOnEnable.x >= 0.0f)
            SetNormalizedPosition(resetOnEnable.x, 0);
        if (resetOnEnable.y >= 0.0f)
            SetNormalizedPosition(resetOnEnable.y, 1);
    }
    public void ResetY(float y)
    {
        SetNormalizedPosition(y, 1);
    }
    public void ResetX(float x)
    {
        SetNormalizedPosition(x, 0);
    }
    protected override void Start()
    {
        base.Start();
        GrabChildren();
    }
    public void GrabChildren()
    {
        // Searches inactive objects too, then keeps entries whose own activeSelf is true and whose
        // nearest SnappingList above their parent is this one, so a nested list keeps its own
        // entries.
        SnappingListEntry[] ogEntries = GetComponentsInChildren<SnappingListEntry>(true);
        entries = new List<SnappingListEntry>();
        foreach (SnappingListEntry entry in ogEntries)
        {
            if (!entry.gameObject.activeSelf) continue;
            if (entry.transform.parent.GetComponentInParent<SnappingList>(true) != this) continue;
                entries.Add(entry);
        }
    }
    private void Update()
    {
        int entryCount = entries.Count;

        if (!referencePoint) return;
        Vector3 pos = referencePoint.position;

        float closestDist = 10000000.0f;
        bool mePlease = false;
        bool snapPlease = false;
        Vector3 closestDiff = Vector2.zero;

        if (entryCount == 0)
        {
            GrabChildren();
        }
        else
        {
            for (int i = 0; i < entryCount; ++i)
            {
                // A destroyed or hidden entry makes the cached list stale, so it is rebuilt once
                // and the scan stops.
                if (entries[i] == null || !entries[i].gameObject.activeInHierarchy)
                {
                    GrabChildren();
                    break;
                }
            }
        }

        entryCount = entries.Count;
        if (entryCount == 0) return;

        for (int i = 0; i < entryCount; ++i)
        {
            Vector3 pos2 = entries[i].transform.position;
            // This is the squared distance, so reachedThreshold is also compared against a square:
            // 0.1 means about 0.32 units.
            float dist = (pos2 - pos).sqrMagnitude;
            mePlease = entries[i].mePlease;

            // An entry with mePlease wins even when it is farther away, and the loop breaks there;
            // closestDiff points from the entry to the reference point, so adding it to the
            // content lines the two up.
            if (dist < closestDist || mePlease)
            {
                closestEntry = entries[i];
                closestDiff = pos - pos2;
                closestDist = dist;

                if (mePlease)
                {
                    snapPlease = entries[i].snapPlease;
                    // On arrival the entry's request flags are cleared, but the local mePlease
                    // stays true for the rest of this frame.
                    if (dist < reachedThreshold)
                    {
                        entries[i].mePlease = false;
                        entries[i].snapPlease = false;
                        break;
                    }
                    else
                        break;
                }
            }
        }

        // Only y is checked: if the first entry is below the reference point or the last is above
        // it, the content is pulled back by limitToSnapExtents of the gap and inertia stops; with
        // 0.5, a gap of 4 becomes 2 in one frame.
        if (limitToSnapExtents > 0.0f && entryCount > 0)
        {
            // Lower bound check
            Vector3 firstPos = entries[0].transform.position;

            if (firstPos.y < pos.y)
            {
                content.position = content.position + (pos - firstPos) * limitToSnapExtents;
                velocity = Vector2.zero;
            }

            // Upper bound check
            Vector3 lastPos = entries[entryCount - 1].transform.position;

            if (lastPos.y > pos.y)
            {
                content.position = content.position + (pos - lastPos) * limitToSnapExtents;
                velocity = Vector2.zero;
            }

        }

        // A pending scroll request overrides the user; otherwise snapping waits during a drag, and
        // after release until velocity is at or below flingThreshold.
        if (!mePlease)
        {
            if (dragging == 2) return; /// Actively being dragged, not much we can do
            else if (dragging == 1)
            {
                if (velocity.magnitude > flingThreshold) return;
                else dragging = 0; // too slow to be a fling, free to do as we please
            }
        }

        // Offsets on axes the ScrollRect cannot scroll are dropped, so snapping does not move
        // content along them.
        if (!horizontal)
            closestDiff.x = 0.0f;
        if (!vertical)
            closestDiff.y = 0.0f;
        // snapPlease jumps in a single frame; otherwise velocity is proportional to the remaining
        // offset, so an offset of 2 with snapStrength 30 gives 60, and it shrinks as the entry
        // closes in.
        if (snapPlease)
        {
            content.position = content.position + closestDiff; // snapping
            velocity = Vector2.zero;
            return;
        }
        else
            velocity = closestDiff * snapStrength;
    }
    public override void OnBeginDrag(PointerEventData eventData)
    {
        if (parent)
        {
            m_Direction = (vertical && !horizontal) ? Direction.Vertical : Direction.Horizontal;
            m_BeginDragDirection = (Mathf.Abs(eventData.delta.x) > Mathf.Abs(eventData.delta.y)) ? Direction.Horizontal : Direction.Vertical;
            // Cross-axis drags go to the parent ScrollRect and leave dragging unchanged, so this
            // list keeps snapping meanwhile.
            if (m_BeginDragDirection != m_Direction)
            {
                ExecuteEvents.Execute<IBeginDragHandler>(parent.gameObject, eventData, ExecuteEvents.beginDragHandler);
                return;
            }
        }

        dragging = 2;
        base.OnBeginDrag(eventData);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        // Reuses the direction decided at drag start, so the whole gesture goes to a single
        // target.
        if (parent && m_BeginDragDirection != m_Direction)
        {
            ExecuteEvents.Execute<IDragHandler>(parent.gameObject, eventData, ExecuteEvents.dragHandler);
            return;
        }
        base.OnDrag(eventData);


    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        if (parent && m_BeginDragDirection != m_Direction)
        {
            ExecuteEvents.Execute<IEndDragHandler>(parent.gameObject, eventData, ExecuteEvents.endDragHandler);
            return;
        }

        // Release switches to the fling state; Update returns to snapping once velocity falls to
        // flingThreshold or below.
        dragging = 1;
        base.OnEndDrag(eventData);
    }

    private void OnDrawGizmos()
    {
        // showGizmos is static, so one flag switches the markers for every list and entry.
        if (!showGizmos) return;
        if(referencePoint)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireCube(referencePoint.position, Vector3.one * 2.0f);
        }
    }
}
