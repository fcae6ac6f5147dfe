/*
 * Registers itself with Hullabaloo.Listen every frame unless its assigned camera is disabled.
 */
using UnityEngine;

public class Hullabalistener : MonoBehaviour
{
	public Camera camera;
	public int priority;
	public Vector3 velocity;

	void Start ()
	{

	}

	void Update ()
	{
		if (!camera || camera.enabled)
			Hullabaloo.Listen(this);
	}
}
