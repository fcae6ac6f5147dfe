using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Triggered while the pointer is over this object; screens read it to show the matching hint.
/// </summary>
public class HoverTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public bool triggered;

	public void OnPointerEnter(PointerEventData eventData)
	{
		triggered = true;
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		triggered = false;
	}

	void OnDisable()
	{
		triggered = false;
	}
}
