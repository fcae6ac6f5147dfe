using UnityEngine;

/// <summary>
/// A spot in the UI that shows what a named scene camera sees, cut to clipRegion (the scroll area
/// it sits in). The camera is looked up by its object's name when set; nothing is drawn here.
/// </summary>
public class UICamera : MonoBehaviour
{
	public RectTransform clipRegion;
	public string sourceCameraName;
	public Camera sourceCamera;

	public void SetSourceCamera(string cameraName)
	{
		sourceCameraName = cameraName;
		GameObject go = GameObject.Find(cameraName);
		sourceCamera = go ? go.GetComponent<Camera>() : null;
	}
}
