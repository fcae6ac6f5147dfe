using UnityEngine;
using Rewired;

/// <summary>
/// The loading screen on its Persistent spawn: shown over scene changes, with an optional prompt
/// to continue once the new scene is ready.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
	static LoadingScreen inst;

	public bool multiplayer;
	public bool controls;
	public bool continueShown;

	void Awake()
	{
		inst = this;
		gameObject.SetActive(false);
	}

	public static void Show(bool forceMP = false, bool showControls = false)
	{
		inst.gameObject.SetActive(true);
		inst.multiplayer = forceMP;
		inst.controls = showControls;
		inst.continueShown = false;
	}

	public static void Hide()
	{
		inst.gameObject.SetActive(false);
	}

	public static void ShowContinueMessage()
	{
		inst.continueShown = true;
	}

	public static bool ContinuePressed()
	{
		return ReInput.players.GetPlayer(0).GetButtonDown("UIContinue");
	}

	public static bool Visible()
	{
		return inst != null && inst.gameObject.activeSelf;
	}
}
