/*
 * Each frame copies the vehicle's slipstream contents into a bar readout and fires the BoostFilled
 * trigger whenever the full fraction rises above last frame's value.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class SlipstreamGauge : MonoBehaviour {
	public RacingContext racingContext;
	float displayedFractFull = 100;
	public Animator monitor;
	public BarReadout readout;
	
	/// <summary>
	/// In the editor, fills unset references from this object's Animator and a child BarReadout.
	/// </summary>
	void OnValidate() {
		if (monitor == null) monitor = GetComponent<Animator>();
		if (readout == null) readout = GetComponentInChildren<BarReadout>();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		float fractFull = racingContext.vehicle.slipstream.contents / racingContext.vehicle.slipstream.capacity;
		if (displayedFractFull < fractFull && monitor) {
			monitor.SetTrigger("BoostFilled");
		}
		displayedFractFull = fractFull;
		if (readout != null) {
			
			readout.visibleScaleValue = racingContext.vehicle.slipstream.contents;
			readout.fillValue = racingContext.vehicle.slipstream.contents;
		} 
	}
}
