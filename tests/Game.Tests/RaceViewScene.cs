using UnityEngine;

/// <summary>
/// The race scene's view parts, as the scene would hold them (over RaceScene): trackside cameras,
/// pinned viewports under a UI canvas.
/// </summary>
public static class RaceViewScene
{
	/// <summary>
	/// A trackside camera whose view point (its first child) is at the given place; its field of
	/// view falls from 60 to 20 over 100 units.
	/// </summary>
	public static SpectatorCam Spectator(string name, Vector3 at, float priority, bool active = false)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		g.AddComponent<BoxCollider>();
		GameObject view = new GameObject("View");
		view.transform.SetParent(g.transform, false);
		view.transform.position = at;
		SpectatorCam cam = g.AddComponent<SpectatorCam>();
		cam.fov = new AnimationCurve(new Keyframe(0f, 60f), new Keyframe(100f, 20f));
		cam.forward = 5f;
		cam.priority = priority;
		cam.active = active;
		g.SetActive(true);
		return cam;
	}
}
