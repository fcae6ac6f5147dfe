// Stand-in for Rewired.Player: a player's actions and controllers; nothing is pressed unless a test presses it with
// SetButtonForTest or tilts it with SetAxisForTest, or a custom controller that a test assigns has its axis set.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public class Player
	{
		class ButtonState
		{
			public bool down;
			public bool wasDown;
			public int changeFrame;
		}

		readonly Dictionary<string, ButtonState> buttons = new Dictionary<string, ButtonState>();
		readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		internal Player(int id)
		{
			this.id = id;
			controllers = new ControllerHelper(this);
		}

		public int id { get; private set; }
		public ControllerHelper controllers { get; private set; }

		public bool GetButton(string actionName)
		{
			ButtonState s;
			if (!buttons.TryGetValue(actionName, out s)) return false;
			return Time.frameCount >= s.changeFrame ? s.down : s.wasDown;
		}

		public bool GetButtonDown(string actionName)
		{
			ButtonState s;
			return buttons.TryGetValue(actionName, out s) && s.down && !s.wasDown && Time.frameCount == s.changeFrame;
		}

		// A custom controller's axis feeds the action of the same name (the stand-in's only map).
		public float GetAxis(string actionName)
		{
			float v;
			if (axes.TryGetValue(actionName, out v) && v != 0f) return v;
			foreach (CustomController c in controllers.CustomControllers)
				if (c.axisValues.TryGetValue(actionName, out v) && v != 0f) return v;
			return 0f;
		}

		// Stand-in only: a test tilts an action's axis (0 lets it go); GetAxis answers it at once.
		public void SetAxisForTest(string actionName, float value) { axes[actionName] = value; }

		// Stand-in only: a test assigns this player a custom controller, as an on-screen control would be.
		public CustomController AddCustomControllerForTest(string name)
		{
			CustomController c = new CustomController(controllers.CustomControllers.Count, name);
			controllers.AddController(c, false);
			return c;
		}

		public void SetVibration(int motorIndex, float motorLevel, float duration) { }
		public void StopVibration() { }

		// Stand-in only: a test presses (down = true) or releases an action's button. The change is read at the
		// start of the next frame (Time.frameCount + 1): GetButton answers it from that frame on and
		// GetButtonDown is true in that frame only.
		public void SetButtonForTest(string actionName, bool down)
		{
			ButtonState s;
			if (!buttons.TryGetValue(actionName, out s))
			{
				s = new ButtonState();
				buttons[actionName] = s;
			}
			s.wasDown = GetButton(actionName);
			s.down = down;
			s.changeFrame = Time.frameCount + 1;
		}

		public sealed class ControllerHelper
		{
			readonly Player owner;
			readonly List<Controller> assigned = new List<Controller>();

			internal ControllerHelper(Player owner)
			{
				this.owner = owner;
				maps = new MapHelper();
			}

			public MapHelper maps { get; private set; }
			public IEnumerable<Controller> Controllers { get { return assigned.ToArray(); } }
			public Keyboard Keyboard { get { return ReInput.controllers.Keyboard; } }

			public IList<CustomController> CustomControllers
			{
				get
				{
					List<CustomController> list = new List<CustomController>();
					foreach (Controller c in assigned) if (c is CustomController) list.Add((CustomController)c);
					return list.AsReadOnly();
				}
			}

			public int joystickCount
			{
				get
				{
					int n = 0;
					foreach (Controller c in assigned) if (c is Joystick) n++;
					return n;
				}
			}

			public void AddController(Controller controller, bool removeFromOtherPlayers)
			{
				if (controller == null) return;
				if (removeFromOtherPlayers)
					foreach (Player p in ReInput.players.AllPlayers) if (p != owner) p.controllers.RemoveController(controller);
				if (!assigned.Contains(controller)) assigned.Add(controller);
			}

			public void RemoveController(Controller controller) { assigned.Remove(controller); }

			internal bool ContainsController(Controller controller) { return assigned.Contains(controller); }

			public sealed class MapHelper
			{
				readonly Dictionary<KeyValuePair<Controller, int>, ControllerMap> mapsByController = new Dictionary<KeyValuePair<Controller, int>, ControllerMap>();

				internal MapHelper() { }

				public ControllerMap GetMap(Controller controller, int mapId)
				{
					if (controller == null) return null;
					KeyValuePair<Controller, int> key = new KeyValuePair<Controller, int>(controller, mapId);
					ControllerMap map;
					if (!mapsByController.TryGetValue(key, out map))
					{
						map = new ControllerMap();
						mapsByController[key] = map;
					}
					return map;
				}
			}
		}
	}
}
