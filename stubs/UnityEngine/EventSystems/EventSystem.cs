// Stand-in for UnityEngine.EventSystems.EventSystem: the current event system and its selected object; no input is processed.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		static List<EventSystem> systems = new List<EventSystem>();
		[System.NonSerialized] GameObject selected;

		public static EventSystem current
		{
			get { return systems.Count > 0 ? systems[0] : null; }
			set
			{
				systems.Remove(value);
				if (value != null) systems.Insert(0, value);
			}
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			this.selected = selected;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			systems.Add(this);
		}

		protected override void OnDisable()
		{
			systems.Remove(this);
			base.OnDisable();
		}
	}
}
