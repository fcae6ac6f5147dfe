/*
 * Keeps `target` pointing at this GameObject's own NoiseGroup, reassigned whenever the inspector
 * validates.
 */
using UnityEngine;

public class NoiseGroupController : MonoBehaviour {

	public NoiseGroup target;

	void OnValidate() {
		target = GetComponent<NoiseGroup>();
	}
}
