/*
 * Blends the Engine torque curve scale, consumption and mass on this object between the Engines on
 * two bound objects by the tween fraction, in edit mode as well as play mode, each time the
 * calculate box is ticked.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CarTweener : MonoBehaviour {

	public GameObject lowerBound;
	public GameObject upperBound;
	public float tween;
	public bool calculate;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (calculate) {
			// The box clears itself first, so one tick gives exactly one blend. Mathf.Lerp clamps
			// tween to 0..1, so 0.25 lands a quarter of the way from lower to upper.
			calculate = false;
			Tween();
		}
	}

	void Tween() {
		TweenEngine();
	}

	void TweenEngine() {
		var lower = lowerBound.GetComponent<Engine>();
		var upper = upperBound.GetComponent<Engine>();
		var target = GetComponent<Engine>();
		target.torqueCurveScale = Mathf.Lerp(lower.torqueCurveScale, upper.torqueCurveScale, tween);
		target.consumption = Mathf.Lerp(lower.consumption, upper.consumption, tween);
		target.mass = Mathf.Lerp(lower.mass, upper.mass, tween);
	}
}

public class Blah : AnimationCurve {
}
