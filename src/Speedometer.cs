/*
 * Each frame drives the HUD from the race vehicle: slipstream and boost flags, a rev gauge of RPM
 * over change-up RPM, and speed in km/h or mph chosen by a tweak. It also times 0-60 and 0-100
 * from the last frame the shown speed was zero.
 */
using UnityEngine;
using TMPro;

public class Speedometer : MonoBehaviour {
	public RacingContext racingContext;
	public Animator readoutAnimator;
	public TMP_Text text;
	public Animator revCounter;
	public float time0_60, time0_100, timer;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		var vehicle = racingContext.vehicle;
		if (vehicle == null) return;
		readoutAnimator.SetBool("Slipstream", vehicle.slipstream.accumulating);
		readoutAnimator.SetBool("Boost", vehicle.slipstream.boosting);
		revCounter.SetFloat("Rev Gauge", vehicle.engine.RPM / vehicle.engine.changeUpRPM);
		var speed = vehicle.rigid.velocity.magnitude * 0.6923077f;
		int displayedSpeed;
		if (TWK.UseKPH == 1) {
			displayedSpeed = (int)(speed * 3.6f);
			text.text = displayedSpeed.ToString();
		} else {
			displayedSpeed = (int)(speed * 2.23694f);
			text.text = displayedSpeed.ToString();
		}
		if (displayedSpeed == 0) {
			time0_100 = 0;
			time0_60 = 0;
			timer = Time.time;
		}
		// Each time is captured once, on the first frame the shown speed reaches the mark.
		if (time0_60 == 0 && displayedSpeed >= 60) time0_60 = Time.time - timer;
		if (time0_100 == 0 && displayedSpeed >= 100) time0_100 = Time.time - timer;
	}
}
