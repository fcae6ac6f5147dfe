// Stand-in for UnityEngine.Input, Touch and TouchPhase: no keyboard, mouse, joystick or touch screen is attached, so nothing is pressed.
using System;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
		public static string[] GetJoystickNames() { return new string[0]; }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
	}
}
