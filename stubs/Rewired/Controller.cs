// Stand-in for Rewired's controllers (Controller, Joystick, Keyboard, Mouse, CustomController), their maps and templates: they exist, and no input comes from them
// (a custom controller keeps the axis values set on it).
using System;
using System.Collections.Generic;

namespace Rewired
{
	public enum ControllerType
	{
		Keyboard,
		Mouse,
		Joystick,
		Custom
	}

	public abstract class Controller
	{
		internal Controller(int id, string name, ControllerType type)
		{
			this.id = id;
			this.name = name;
			this.type = type;
		}

		public int id { get; private set; }
		public string name { get; private set; }
		public ControllerType type { get; private set; }
		public Guid hardwareTypeGuid { get { return Guid.Empty; } }
	}

	public class Joystick : Controller
	{
		internal Joystick(int id, string name) : base(id, name, ControllerType.Joystick) { }
	}

	public class Keyboard : Controller
	{
		internal Keyboard() : base(0, "Keyboard", ControllerType.Keyboard) { }
	}

	public class Mouse : Controller
	{
		internal Mouse() : base(0, "Mouse", ControllerType.Mouse) { }
	}

	public class CustomController : Controller
	{
		internal CustomController(int id, string name) : base(id, name, ControllerType.Custom) { }

		internal readonly Dictionary<string, float> axisValues = new Dictionary<string, float>();

		public void SetAxisValue(string axisName, float value) { axisValues[axisName] = value; }
	}

	public class ControllerMap
	{
		internal ControllerMap() { }

		// The Input Manager's data would fill a map; the stand-in's maps start empty and a test may add to them.
		public List<ActionElementMap> AllMaps { get; } = new List<ActionElementMap>();
	}

	public class ActionElementMap
	{
		public ActionElementMap(string actionDescriptiveName, KeyboardKeyCode keyboardKeyCode)
		{
			this.actionDescriptiveName = actionDescriptiveName;
			this.keyboardKeyCode = keyboardKeyCode;
		}

		public string actionDescriptiveName { get; private set; }
		public KeyboardKeyCode keyboardKeyCode { get; set; }
	}

	public class ControllerStatusChangedEventArgs : EventArgs
	{
		internal ControllerStatusChangedEventArgs(int controllerId, ControllerType controllerType)
		{
			this.controllerId = controllerId;
			this.controllerType = controllerType;
		}

		public int controllerId { get; private set; }
		public ControllerType controllerType { get; private set; }
	}

	public interface IControllerTemplate
	{
	}

	public interface IControllerTemplateAxis
	{
	}
}
