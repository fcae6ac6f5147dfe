using UnityEngine;

public class LeavePitLaneEarly : MonoBehaviour {
	// Start is called before the first frame update
	void Start() {
		
	}

	// Update is called once per frame
	void Update() {
	}

    /// <summary>
    /// Any vehicle entering the trigger loses its speed limit. The limit is never set again here.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        Vehicle v = other.GetComponentInParent<Vehicle>();
        if (!v) return;

        v.limitSpeed = false;
    }
}
