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
		foreach (string screen in new[] { "Screen_Mode_Select", "Screen_Save_Slots", "Dialog_Warning" })
			Child(canvas, screen).SetActive(false);
		// Driver creation: the name fields, set through the profile customiser, and the garage camera.
		GameObject creation = Child(canvas, "Screen_Driver_Creation");
		creation.SetActive(false);
		creation.AddComponent<Animator>();
		ProfileCustomiser customiser = Child(canvas, "ProfileCustomiser").AddComponent<ProfileCustomiser>();
		customiser.firstNameInputField = Child(creation, "FirstNameInput").AddComponent<TMPro.TMP_InputField>();
		customiser.lastNameInputField = Child(creation, "LastNameInput").AddComponent<TMPro.TMP_InputField>();
		customiser.firstNameInputField.onValueChanged.AddListener(customiser.SetFirstName);
		customiser.lastNameInputField.onValueChanged.AddListener(customiser.SetLastName);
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
