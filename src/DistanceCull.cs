using UnityEngine;

/// <summary>
/// Hides the object's renderers while the main camera is farther away than the distance, until
/// culling is turned off.
/// </summary>
public class DistanceCull : MonoBehaviour
{
	public float distance = 200f;

	bool culling = true;
	Renderer[] renderers;

	void Awake()
	{
		renderers = GetComponentsInChildren<Renderer>(true);
	}

	void Update()
	{
		Camera cam = Camera.main;
		if (!culling || cam == null)
			return;
		bool show = (cam.transform.position - transform.position).sqrMagnitude < distance * distance;
		foreach (Renderer r in renderers)
			r.enabled = show;
	}

	public void Disable()
	{
		culling = false;
		foreach (Renderer r in renderers)
			r.enabled = true;
	}
}
