using UnityEngine;

/// <summary>
/// Pins this UI element over a world target: the target is projected through trackFrom and placed
/// in window, a rectangle on the canvas drawn by trackTo. A target off the window (or behind the
/// camera) is held on the window's edge in its direction and offScreen is set.
/// </summary>
public class LocationTracker : MonoBehaviour
{
	public Transform target;
	public Vector3 offset;
	public RectTransform window;
	public Camera trackFrom;
	public Camera trackTo;

	/// <summary>
	/// Turns this element so its up points from the window's centre toward the target.
	/// </summary>
	public bool pointAt;

	public bool offScreen;

	void LateUpdate()
	{
		if (target == null || window == null || trackFrom == null)
		{
			return;
		}

		Vector3 screen = trackFrom.WorldToScreenPoint(target.position + offset);
		Vector2 local;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(window, screen, trackTo, out local);

		Rect r = window.rect;
		float cx = r.x + r.width * 0.5f;
		float cy = r.y + r.height * 0.5f;
		float dx = local.x - cx;
		float dy = local.y - cy;
		bool behind = screen.z < 0f;
		// Behind the camera the projection comes out mirrored through the centre.
		if (behind)
		{
			dx = -dx;
			dy = -dy;
		}

		// How far out the point is, as a multiple of the half-size: above 1 is outside.
		float over = Mathf.Max(Mathf.Abs(dx) / (r.width * 0.5f), Mathf.Abs(dy) / (r.height * 0.5f));
		offScreen = behind || over > 1f;
		if (offScreen && over > 0f)
		{
			dx /= over;
			dy /= over;
		}

		transform.position = window.TransformPoint(new Vector3(cx + dx, cy + dy, 0f));

		if (pointAt)
		{
			transform.localEulerAngles = new Vector3(0f, 0f, Mathf.Atan2(dy, dx) * Mathf.Rad2Deg - 90f);
		}
	}
}
