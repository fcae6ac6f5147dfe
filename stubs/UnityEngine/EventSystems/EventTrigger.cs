// Stand-in for UnityEngine.EventSystems.EventTrigger: a list of (event type, callback) entries, called when that event reaches it.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType
	{
		Drag = 5,
		Scroll = 7,
		InitializePotentialDrag = 12,
		BeginDrag = 13,
		EndDrag = 14
	}

	/// <summary>
	/// Only the three drag interfaces are implemented, so Scroll and InitializePotentialDrag
	/// entries never fire here, while Unity's EventTrigger handles every event type it lists.
	/// </summary>
	public class EventTrigger : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData>
		{
		}

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent();
		}

		[SerializeField] List<Entry> m_Delegates;

		public List<Entry> triggers
		{
			get
			{
				if (m_Delegates == null) m_Delegates = new List<Entry>();
				return m_Delegates;
			}
			set { m_Delegates = value; }
		}

		void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (Entry e in triggers.ToArray())
				if (e.eventID == id && e.callback != null) e.callback.Invoke(eventData);
		}

		public virtual void OnBeginDrag(PointerEventData eventData) { Execute(EventTriggerType.BeginDrag, eventData); }
		public virtual void OnDrag(PointerEventData eventData) { Execute(EventTriggerType.Drag, eventData); }
		public virtual void OnEndDrag(PointerEventData eventData) { Execute(EventTriggerType.EndDrag, eventData); }
	}
}
