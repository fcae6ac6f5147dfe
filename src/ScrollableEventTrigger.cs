/*
 * Forwards drag, scroll and potential-drag events from this element to a ScrollRect. This lets an
 * element that takes pointer events still scroll its scroll view. Start adds one EventTrigger
 * entry per event type, and each entry casts the event data to PointerEventData and passes it on.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollableEventTrigger : EventTrigger
{
	public ScrollRect scrollView;

	private void Start()
	{
		// When no ScrollRect is set in the Inspector, the nearest one among the parents is used.
		if (this.scrollView == null)
		{
			this.scrollView = base.GetComponentInParent<ScrollRect>();
		}
		// The entries are added in Start, so they are in place only after this component has
		// started.
		EventTrigger.Entry entry = new EventTrigger.Entry();
		EventTrigger.Entry entry2 = new EventTrigger.Entry();
		EventTrigger.Entry entry3 = new EventTrigger.Entry();
		EventTrigger.Entry entry4 = new EventTrigger.Entry();
		EventTrigger.Entry entry5 = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.BeginDrag;
		entry.callback.AddListener(delegate (BaseEventData data)
		{
			this.scrollView.OnBeginDrag((PointerEventData)data);
		});
		base.triggers.Add(entry);
		entry2.eventID = EventTriggerType.Drag;
		entry2.callback.AddListener(delegate (BaseEventData data)
		{
			this.scrollView.OnDrag((PointerEventData)data);
		});
		base.triggers.Add(entry2);
		entry3.eventID = EventTriggerType.EndDrag;
		entry3.callback.AddListener(delegate (BaseEventData data)
		{
			this.scrollView.OnEndDrag((PointerEventData)data);
		});
		base.triggers.Add(entry3);
		entry4.eventID = EventTriggerType.InitializePotentialDrag;
		entry4.callback.AddListener(delegate (BaseEventData data)
		{
			this.scrollView.OnInitializePotentialDrag((PointerEventData)data);
		});
		base.triggers.Add(entry4);
		entry5.eventID = EventTriggerType.Scroll;
		entry5.callback.AddListener(delegate (BaseEventData data)
		{
			this.scrollView.OnScroll((PointerEventData)data);
		});
		base.triggers.Add(entry5);
	}
}
