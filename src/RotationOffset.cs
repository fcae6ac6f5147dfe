/*
 * Each LateUpdate sets this object's local Euler angles to the target's plus a fixed offset.
 */
using UnityEngine;

public class RotationOffset : MonoBehaviour
{
	private void LateUpdate()
	{
		base.transform.localEulerAngles = this.target.localEulerAngles + this.offset;
	}

	public Transform target;

	public Vector3 offset;
}
