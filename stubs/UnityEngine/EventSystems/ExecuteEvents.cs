// Stand-in for UnityEngine.EventSystems.ExecuteEvents: sends an event to the handlers on a GameObject.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static EventFunction<IBeginDragHandler> beginDragHandler { get { return (h, e) => h.OnBeginDrag((PointerEventData)e); } }
		public static EventFunction<IDragHandler> dragHandler { get { return (h, e) => h.OnDrag((PointerEventData)e); } }
		public static EventFunction<IEndDragHandler> endDragHandler { get { return (h, e) => h.OnEndDrag((PointerEventData)e); } }

		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (target == null || !target.activeInHierarchy) return false;
			List<T> handlers = new List<T>();
			foreach (T h in target.GetComponents<T>())
			{
				Behaviour b = h as Behaviour;
				if (b == null || b.isActiveAndEnabled) handlers.Add(h);
			}
			// Here a handler that throws stops the remaining ones, while Unity's Execute logs each
			// exception and goes on.
			foreach (T h in handlers) functor(h, eventData);
			return handlers.Count > 0;
		}
	}
}
