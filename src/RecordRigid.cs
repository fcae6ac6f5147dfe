/*
 * Snapshots a Rigidbody for rewinding: Store writes the kinematic flag, physics position,
 * rotation, angular and linear velocity, then the local transform. Retrieve reads them back in the
 * same order. OnValidate fills rigid from the same GameObject.
 */
using UnityEngine;

public class RecordRigid : MonoBehaviour, ISnapshot {
	public Rigidbody rigid;
	void OnValidate() {
		rigid = GetComponent<Rigidbody>();
	}
	public void Store(float[] buffer, ref int offset) {
		buffer.Push(ref offset, rigid.isKinematic);
		buffer.Push(ref offset, rigid.position);
		buffer.Push(ref offset, rigid.rotation);
		buffer.Push(ref offset, rigid.angularVelocity);
		buffer.Push(ref offset, rigid.velocity);
		buffer.Push(ref offset, transform.localPosition);
		buffer.Push(ref offset, transform.localRotation);
	}
	public void Retrieve(float[] buffer, ref int offset) {
		rigid.isKinematic = buffer.PullBool(ref offset);
		if (rigid.isKinematic) {
			// Kinematic bodies skip their stored physics state; 13 is 3 + 4 + 3 + 3, the floats in
			// a Vector3, a quaternion and two more Vector3s.
			offset += 13;
		} else {
			rigid.position = buffer.PullVector3(ref offset);
			rigid.rotation = buffer.PullQuat(ref offset);
			rigid.angularVelocity = buffer.PullVector3(ref offset);
			rigid.velocity = buffer.PullVector3(ref offset);
		}
		transform.localPosition = buffer.PullVector3(ref offset);
		transform.localRotation = buffer.PullQuat(ref offset);
	}
	public bool Include() { return true;	}
}
