using UnityEngine;

public class QuitToDesktop : MonoBehaviour
{
	/// <summary>
	/// Has no effect in the editor.
	/// </summary>
	public void Quit()
	{
		Application.Quit();
	}
}
