using UnityEngine;

/// <summary>
/// What the menu scene holds for game mode and the save slots, as the scene would: the menu
/// canvas with its screens, the three slot cards with their used and empty faces, and the
/// character camera.
/// </summary>
public static class SaveSlotsScene
{
	public static void Build()
	{
		GameObject canvas = new GameObject("MenuCanvas");
		canvas.SetActive(false);
		foreach (string screen in new[] { "Screen_Mode_Select", "Screen_Save_Slots", "Dialog_Warning", "Screen_Driver_Creation" })
			Child(canvas, screen).SetActive(false);
		canvas.AddComponent<MenuStack>();
		canvas.SetActive(true);
		for (int slot = 1; slot <= 3; slot++)
		{
			GameObject card = new GameObject("SAVE_SLOT" + slot);
			Child(card, "Active");
			Child(card, "Empty");
		}
		new GameObject("CHARACTER_CAMERA");
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent.transform, false);
		return g;
	}
}
