/*
 * Keeps a slipstream meter up to capacity. On each ForceFixedUpdate call, the largest amount
 * passed to Accumulate since the last call is added, scaled by a perk modifier, unless boosting.
 * While boosting, contents drain instead, and boosting ends at zero. The same amount drives a
 * smoothed drag modifier. Store and Retrieve move two floats through a snapshot buffer.
 */
using UnityEngine;

public class Slipstream : MonoBehaviour, ISnapshot {
	public float capacity;
	public float contents;
	public float accumulationRate;
	public float decayRate;
	public float consumptionRate;
	public float boost;
	public bool boosting;
	public bool accumulating;

	public float accumulationAmt;
	public Vehicle accumulatingFrom;
	public float dragModifier = 1f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Refill(float amt) {
		contents = Mathf.Min(contents + amt, capacity);
	} 

	public void ForceFixedUpdate() {
		if (boosting) {
			contents = Mathf.Max(0, contents - consumptionRate * Perks.PerkRegistry.turboComsumpionMod);
			TWK.UsedBoost = 1;
			if (contents == 0) boosting = false;
		} else Refill(accumulationAmt * Perks.PerkRegistry.slipstreamGatherMod);
		float target = 1 - accumulationAmt * 0.4f;
		// The target drops 0.4 per unit of accumulation, e.g. 0.5 gives 0.8. The modifier closes
		// half the gap per step toward a lower target, but only one percent per step back up.
		dragModifier = Mathf.Lerp(dragModifier, target, target > dragModifier ? 0.01f : 0.5f);
		accumulating = accumulationAmt > 0;
		accumulationAmt = 0;
	}

	public void Accumulate(float amt, Vehicle v) {
		if (accumulationAmt > amt) return;
		accumulationAmt = amt;
		accumulatingFrom = v;
	}

	public bool Include() {
		return capacity > 0;
	}

	public void Store(float[] buffer, ref int offset) {
		buffer[offset++] = contents;
		buffer[offset++] = TWK.UsedBoost;
	}

	public void Retrieve(float[] buffer, ref int offset) {
		contents = buffer[offset++];
		TWK.UsedBoost = (int) buffer[offset++];
	}
}
