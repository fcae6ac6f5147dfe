using UnityEngine;

/// <summary>
/// The screen point a click lands on, shown by the software cursor this sits on (in the overlay
/// CursorCanvas). Controller navigation forces it onto the selected element.
/// </summary>
public class MouseClickPosition : MonoBehaviour
{
	public static MouseClickPosition inst;
	public static Vector3 position;

	void Awake()
	{
		inst = this;
	}

	/// <summary>
	/// For an element of a camera or world canvas, projected through the main camera (taken as
	/// screen space when there is none).
	/// </summary>
	public static void ForceTo(Transform target)
	{
		Camera cam = Camera.main;
		Place(cam ? cam.WorldToScreenPoint(target.position) : target.position);
	}

	/// <summary>
	/// For an element of an overlay canvas, whose world position is already in screen pixels.
	/// </summary>
	public static void ForceToOverlay(Transform target)
	{
		Place(target.position);
	}

	static void Place(Vector3 p)
	{
		p.z = 0f;
		position = p;
		if (inst)
		{
			inst.transform.position = p;
		}
	}
}
