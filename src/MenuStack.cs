using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stack of screens of the scene's menu canvas. Screens are the canvas's children, found by name
/// (inactive ones too); the top of the stack is shown. Each scene's MenuStack becomes inst as it wakes.
/// </summary>
public class MenuStack : MonoBehaviour
{
	public static MenuStack inst;

	public List<GameObject> stack = new List<GameObject>();

	void Awake()
	{
		inst = this;
	}

	GameObject Screen(string name)
	{
		GameObject screen = gameObject.FindEvenInactiveBreadthFirst(name);
		if (screen == null)
			Debug.LogError("MenuStack: no screen named " + name);
		return screen;
	}

	/// <summary>
	/// Shows the screen on top of the current one, which stays visible beneath it.
	/// </summary>
	public static GameObject Push(string name)
	{
		GameObject screen = inst.Screen(name);
		inst.stack.Add(screen);
		screen.SetActive(true);
		return screen;
	}

	public static GameObject SPush(string name)
	{
		return Push(name);
	}

	/// <summary>
	/// Hides the current screen and shows the named one in its place on the stack.
	/// </summary>
	public static GameObject SHideAndPush(string name)
	{
		if (inst.stack.Count > 0)
			inst.stack[inst.stack.Count - 1].SetActive(false);
		return Push(name);
	}

	/// <summary>
	/// As SHideAndPush(name), for a screen that the caller holds itself (a droplet's call screen).
	/// </summary>
	public static GameObject SHideAndPush(GameObject screen)
	{
		if (inst.stack.Count > 0)
			inst.stack[inst.stack.Count - 1].SetActive(false);
		inst.stack.Add(screen);
		screen.SetActive(true);
		return screen;
	}

	/// <summary>
	/// Hides the top screen and shows the one beneath it again.
	/// </summary>
	public static void SPop()
	{
		if (inst.stack.Count == 0)
			return;
		inst.stack[inst.stack.Count - 1].SetActive(false);
		inst.stack.RemoveAt(inst.stack.Count - 1);
		if (inst.stack.Count > 0)
			inst.stack[inst.stack.Count - 1].SetActive(true);
	}

	/// <summary>
	/// Hides every screen on the stack and starts it again with the named screen alone.
	/// </summary>
	public static void ResetStack(string name)
	{
		foreach (GameObject screen in inst.stack)
			screen.SetActive(false);
		inst.stack.Clear();
		Push(name);
	}
}
