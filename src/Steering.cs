/*
 * Maps steering input through curves. Apply blends a low-speed curve with a sensitivity-boosted
 * high-speed curve according to speed. Direct steering skips the curves, and one mobile input mode
 * uses the low-speed curve alone. Update refreshes sensitivity and steeringRate from the racing
 * context each frame.
 */
using UnityEngine;

public class Steering : MonoBehaviour {

	public AnimationCurve mappingLowSpeed;
	public AnimationCurve mappingHighSpeed;
	public float highSpeed;

	public float dynamicDeadZone;

	public float curve;

	public bool directSteer;

	public Vehicle vehicle;

    public float steeringRate = 0.7f;
    public float sensitivity = 1f;
	// Use this for initialization
	private void Start () {
	}

	float Smoothing() {
        if (!vehicle.racingContext) return 1f;
        sensitivity = vehicle.racingContext.SteeringSensitivity * vehicle.racingContext.SteeringSensitivity;
        if (TWK.RunningOnMobile == 0) {
            return Mathf.Lerp(0.1f, 1f, sensitivity);
        }
        switch (TWK.MobileRaceInputMode) {
            case 0: return 1f;
            case 1: return 1f;
            case 2: return 0.2f;
        }
        return 1f;
    }

    void Update() {
        steeringRate = Smoothing();
    }

	// Applies a non-linear transform to the left-right input 
	public float Apply(float lr) {
		if (directSteer) return lr;
		// Mobile device influence
		if (TWK.RunningOnMobile > 0 && TWK.MobileRaceInputMode == 0) return mappingLowSpeed.Evaluate(lr);

		// 0 at tier 5 and 1 at tier 1, raising the speed that gives full high-speed mapping by up
		// to 70 percent.
		float tierFact = Mathf.InverseLerp(5, 1, CONT.WorldEvent.tier);

		float targetHighSpeed = Mathf.Lerp(highSpeed, highSpeed * 1.7f, tierFact);

		float hsMap = mappingHighSpeed.Evaluate(lr) * Mathf.Lerp(1f, 1.5f, sensitivity);

		// Square root of speed over that speed, clamped to 1, reduced as the curve value nears 1;
		// at a quarter of that speed with curve 0 the blend is halfway.
		var factor = Mathf.Clamp(Mathf.Sqrt(vehicle.rigid.velocity.magnitude / targetHighSpeed), 0, 1) * Mathf.Clamp01(1f - Mathf.Abs(curve));
		return Mathf.Lerp(mappingLowSpeed.Evaluate(lr), hsMap, factor);
	}

	public void ForceFixedUpdate() {}
}
