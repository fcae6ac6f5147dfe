using System.Collections.Generic;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using Pad = ControllerButtonEvents.ControllerButtonAction.VirtualButton;

// Job: input through Rewired. Button listeners fire on the press frame only; a controller button
// sets a tweak after the frame's Update and cycles the mobile input mode; the button-event handlers
// stack by priority per player; a UI button pulses a custom axis that a slider mirrors; the right
// stick scrolls a list under the pointer; the touch joystick waits for a touch.
public class InputTests : GameFixture
{
	static Player P(int id) { return ReInput.players.GetPlayer(id); }

	public InputTests()
	{
		// The frame a press last fired is a static that outlives the engine's reset, and frames
		// count from 0 again in every test: clear it, as a fresh run would start.
		typeof(ControllerButtonEvents).GetField("frameTriggered", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, -1);
	}

	[Fact]
	public void AButtonPressReachesListenersOnceAndSetsItsTweakLate()
	{
		StartGame();
		TWK.CursorVisible = 0;
		TWK.MobileRaceInputMode = 2;
		GameObject hud = new GameObject("HUD");
		hud.SetActive(false);
		List<int> seen = new List<int>();
		RewiredButtonListener listener = hud.AddComponent<RewiredButtonListener>();
		listener.buttonName = "UISelect";
		listener.onButtonClick = new UnityEvent();
		listener.onButtonClick.AddListener(() => seen.Add(TWK.CursorVisible));
		CycleMobileInputMode cycle = hud.AddComponent<CycleMobileInputMode>();
		cycle.text = hud.AddComponent<TextMeshProUGUI>();
		ControllerButtonSetTweak set = hud.AddComponent<ControllerButtonSetTweak>();
		set.buttonName = "UISelect";
		set.tweakValue = "CursorVisible|1";
		set.triggerEvent = new UnityEvent();
		set.triggerEvent.AddListener(cycle.OnClick);
		hud.SetActive(true);
		StandInEngine.Steps(3);
		Assert.Empty(seen);

		P(0).SetButtonForTest("UISelect", true);
		StandInEngine.Steps(5);
		// Heard once, before the tweak changed; then the tweak is set and the mode wraps to 0.
		Assert.Equal(new[] { 0 }, seen);
		Assert.Equal(1, TWK.CursorVisible);
		Assert.Equal(0, TWK.MobileRaceInputMode);
		Assert.Equal("Assisted touch steering", cycle.text.text);

		P(0).SetButtonForTest("UISelect", false);
		StandInEngine.Step();
		P(0).SetButtonForTest("UISelect", true);
		set.doLate = false;
		StandInEngine.Step();
		Assert.Equal(2, seen.Count);
		Assert.Equal(1, TWK.MobileRaceInputMode);
	}

	[Fact]
	public void OnlyTheTopHandlerOfAPlayersStackActs()
	{
		List<string> fired = new List<string>();
		GameObject menu = new GameObject("Menu");
		menu.AddComponent<Canvas>();
		ControllerButtonEvents back = Handler(menu, 0, fired, Pad.UIBack, Pad.Options);
		GameObject dialog = new GameObject("Dialog");
		Canvas dialogCanvas = dialog.AddComponent<Canvas>();
		ControllerButtonEvents top = Handler(dialog, 1, fired, Pad.UIBack, Pad.UISelect);
		top.fallback = back;
		top.readAllControllers = true;
		top.buttonActions[1].autoRepeat = true;
		StandInEngine.Steps(2);

		Press(0, "UIBack");
		// The dialog has no Options: its fallback answers.
		Press(0, "Options");
		// A hidden canvas passes the press down the stack.
		dialogCanvas.enabled = false;
		Press(0, "UIBack");
		dialogCanvas.enabled = true;
		// Player 2 reaches the dialog through its copy.
		Press(2, "UISelect");
		Assert.Equal(new[] { "Dialog UIBack", "Menu Options", "Menu UIBack", "Dialog UISelect" }, fired);

		// Held, a repeating press fires again after 0.5 s, then every 0.2 s, until let go.
		fired.Clear();
		P(0).SetButtonForTest("UISelect", true);
		StandInEngine.Steps(60);
		P(0).SetButtonForTest("UISelect", false);
		StandInEngine.Steps(30);
		Assert.Equal(4, fired.Count);

		dialog.SetActive(false);
		Press(0, "UIBack");
		Assert.Equal("Menu UIBack", fired[fired.Count - 1]);
		Assert.Same(back, ControllerButtonEvents.stack[0][0]);
	}

	/// <summary>
	/// A handler on g with one action a button, each noting "g's name button" when it fires.
	/// </summary>
	static ControllerButtonEvents Handler(GameObject g, int priority, List<string> fired, params Pad[] buttons)
	{
		g.SetActive(false);
		ControllerButtonEvents h = g.AddComponent<ControllerButtonEvents>();
		h.priority = priority;
		h.buttonActions = new List<ControllerButtonEvents.ControllerButtonAction>();
		foreach (Pad b in buttons)
		{
			ControllerButtonEvents.ControllerButtonAction a = new ControllerButtonEvents.ControllerButtonAction { buttons = new[] { b }, actions = new UnityEvent() };
			a.actions.AddListener(() => fired.Add(g.name + " " + b));
			h.buttonActions.Add(a);
		}
		g.SetActive(true);
		return h;
	}

	static void Press(int player, string button)
	{
		P(player).SetButtonForTest(button, true);
		StandInEngine.Step();
		P(player).SetButtonForTest(button, false);
		StandInEngine.Step();
	}

	[Fact]
	public void AxesReachSlidersAndScrollLists()
	{
		// A UI button pulses the touch controls' throttle for 0.1 s; the slider mirrors it.
		GameObject touch = new GameObject("TouchUI");
		ButtonToRewired button = touch.AddComponent<ButtonToRewired>();
		button.controllerName = "TouchControls";
		button.axisName = "Throttle";
		AxisToSlider mirror = touch.AddComponent<AxisToSlider>();
		mirror.slider = touch.AddComponent<Slider>();
		mirror.rewiredAxisName = "Throttle";
		button.OnClick();
		StandInEngine.Step();
		Assert.Equal(0f, mirror.slider.value);
		P(0).AddCustomControllerForTest("TouchControls");
		button.OnClick();
		StandInEngine.Step();
		Assert.Equal(1f, mirror.slider.value);
		StandInEngine.Steps(7);
		Assert.Equal(0f, mirror.slider.value);

		// The right stick scrolls a 200-high list at 100 px/s while the pointer is over it.
		GameObject list = new GameObject("List");
		RightStickScroll scroll = list.AddComponent<RightStickScroll>();
		scroll.rt = list.AddComponent<RectTransform>();
		scroll.rt.sizeDelta = new Vector2(400f, 200f);
		scroll.scrollRect = list.AddComponent<ScrollRect>();
		scroll.scrollRect.horizontal = false;
		P(0).SetAxisForTest("RightStickY", 1f);
		StandInEngine.Steps(30);
		Assert.Equal(0f, scroll.scrollRect.verticalNormalizedPosition);
		scroll.OnPointerEnter(null);
		StandInEngine.Steps(30);
		Assert.Equal(0.25f, scroll.scrollRect.verticalNormalizedPosition, 3);
		// Any player's stick, with no pointer needed.
		scroll.OnPointerExit(null);
		scroll.cursorActivated = false;
		scroll.anyPlayerControl = true;
		P(3).SetAxisForTest("RightStickY", -2f);
		StandInEngine.Steps(15);
		Assert.Equal(0f, scroll.scrollRect.verticalNormalizedPosition, 3);

		// No touch screen: pressing the anchor area leaves the joystick where it is.
		new GameObject("Racing_UI_REV2").AddComponent<Camera>();
		GameObject area = new GameObject("JoystickArea");
		area.AddComponent<RectTransform>();
		GameObject stick = new GameObject("Joystick");
		stick.SetActive(false);
		stick.transform.SetParent(area.transform, false);
		JoystickSelfAnchor anchor = stick.AddComponent<JoystickSelfAnchor>();
		anchor.anchorArea = new GameObject("AnchorArea");
		anchor.anchorArea.AddComponent<RectTransform>();
		stick.SetActive(true);
		anchor.OnPressAnchorArea();
		Assert.True(anchor.anchorArea.activeSelf);
		anchor.anchorArea.SetActive(false);
		anchor.OnReleaseJoystick();
		Assert.True(anchor.anchorArea.activeSelf);
	}
}
