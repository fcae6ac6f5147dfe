using UnityEngine;

/// <summary>
/// On a UI canvas: the camera through which the canvas is seen, for the viewports pinned to it.
/// </summary>
public class UICameraDirector : MonoBehaviour
{
	public Camera visibleVia;
}
