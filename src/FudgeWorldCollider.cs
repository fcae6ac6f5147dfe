/*
 * Each physics step, slides the box collider's center along local forward by up to half a unit, in
 * proportion to upward tilt.
 */
using UnityEngine;

public class FudgeWorldCollider : MonoBehaviour {
	public BoxCollider collider;
	public float upness;

	void FixedUpdate () {
		upness = Mathf.Clamp(transform.forward.y * 4f, -1f, 1f);
		collider.center = Vector3.forward * 0.5f * upness;

	}
}
