using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lets code press or highlight a Button as the pointer would: a press reaches the button's
/// listeners only while the button is active, enabled and interactable.
/// </summary>
public class ForceButton : MonoBehaviour
{
	public void Press()
	{
		RemotePress(GetComponent<Button>());
	}

	public void Highlight()
	{
		GetComponent<Button>().Select();
	}

	public static void RemotePress(Button b)
	{
		if (b.isActiveAndEnabled && b.interactable)
		{
			b.onClick.Invoke();
		}
	}
}
