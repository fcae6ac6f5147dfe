/*
 * Snapshots a transform's world position and rotation into the rewind buffer and restores them in
 * the same order.
 */
using UnityEngine;

public class RecordTransform : MonoBehaviour, ISnapshot {
	public void Store(float[] buffer, ref int offset) {
		buffer.Push(ref offset, transform.position);
		buffer.Push(ref offset, transform.rotation);
	}
	public void Retrieve(float[] buffer, ref int offset) {
		transform.position = buffer.PullVector3(ref offset);
		transform.rotation = buffer.PullQuat(ref offset);
	}
	public bool Include() { return true; }
}
