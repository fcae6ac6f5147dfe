/*
 * Sets up a test car and learns how fast it can take curves of each tightness. At startup it
 * copies public field values from a configuration car's components onto the vehicle. The gearbox
 * is taken from other car settings and upgraded. It then fits and upgrades a wheel set and starts
 * LearnToCorner. The coroutine sets motor, steer and brakes values that FixedUpdate applies each
 * physics step. While recording, FixedUpdate measures curvature from the last three positions and
 * keeps the top speed per curvature bucket. After each of seven fuel loads, the buckets are turned
 * into a grip curve stored in the wheel set's CorneringCurve.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class CorneringTrainer : MonoBehaviour {

	public int upgradeLevel = 3;
	public int tier = 4;
	public CorneringCurve profile;
	public Vehicle vehicle;
	public GameObject carConfig;
	public Transform wheelSet;
	float motor, brakes, maxmotor;
	float steer, refspeed;

	Vehicle active;
	SortedDictionary<int, float> corneringProfile = new SortedDictionary<int, float>();
	SortedDictionary<int, float> smoothedCorneringProfile = new SortedDictionary<int, float>();
	public bool recordCurve;

	Vector3 pprev;
	Vector3 pcurr;
	Vector3 pnext;

	float curve;

	// Use this for initialization
	void Start () {
		// Simulated time runs twenty times faster than real time while training.
		Time.timeScale = 20;
		Application.targetFrameRate = 60;
		maxmotor = 1500;

		var aux = vehicle.transform;
		// Field names skipped by every CopyComponent call here, so the target keeps its own values
		// for them.
		var ignoreGFX = new List<string>(new [] { "audioProfile","wheels","boostParticles","ratios" });

		// Copy Tier 4 Car, using specified upgrade    
		this.CopyComponent<Brakes>(carConfig.GetComponent<Brakes>(), aux.GetComponent<Brakes>(), ignoreGFX);
		this.CopyComponent<FuelTank>(carConfig.GetComponent<FuelTank>(), aux.GetComponent<FuelTank>(), ignoreGFX);
		// Copy Tier 0 GEARBOX, update to specified level
		this.CopyComponent<Gearbox>(UpgradeTree.inst.carSettings[1].GetComponent<Gearbox>(), vehicle.gearbox, ignoreGFX);
		// Cloned so the vehicle gets its own ratio array; ratios is in the ignore list, so the
		// field copy above leaves it alone.
		vehicle.gearbox.ratios = (float[]) UpgradeTree.inst.carSettings[1].GetComponent<Gearbox>().ratios.Clone();
		vehicle.gearbox.Upgrade(UpgradeTree.inst.carSettings[5].GetComponent<Gearbox>(), upgradeLevel, upgradeLevel);
		// Copy Tier 4 Car, using specified upgrade      
		this.CopyComponent<Engine>(carConfig.GetComponent<Engine>(), aux.GetComponent<Engine>(), ignoreGFX);
		this.CopyComponent<Chassis>(carConfig.GetComponent<Chassis>(), aux.GetComponent<Chassis>(), ignoreGFX);
		foreach (var wing in carConfig.GetComponents<Wing>()) {
			if (wing.isFront) this.CopyComponent<Wing>(wing, aux.Find("FrontWing").GetComponent<Wing>(), ignoreGFX);
			else this.CopyComponent<Wing>(wing, aux.Find("RearWing").GetComponent<Wing>(), ignoreGFX);
		}

		// Both wings end with ten percent more downforce than the copied values, e.g. 100 becomes
		// 110.
		aux.Find("FrontWing").GetComponent<Wing>().downforce *= 1.1f;
		aux.Find("RearWing").GetComponent<Wing>().downforce *= 1.1f;

		vehicle.engine.consumption = 0;

		profile = wheelSet.GetComponent<CorneringCurve>();
		var sm = wheelSet.GetComponent<MeshRenderer>().sharedMaterials;
		vehicle.control.selfDrive = true;
		// Slots 0 to 3 receive rear right, front right, rear left and front left from the wheel
		// set.
		vehicle.ReplaceWheel(3, wheelSet.Find("frontleft"), sm);
		vehicle.ReplaceWheel(2, wheelSet.Find("rearleft"), sm);
		vehicle.ReplaceWheel(1, wheelSet.Find("frontright"), sm);
		vehicle.ReplaceWheel(0, wheelSet.Find("rearright"), sm);
		vehicle.wheels[0].ApplyUpgrades(tier, upgradeLevel, upgradeLevel);
		vehicle.wheels[1].ApplyUpgrades(tier, upgradeLevel, upgradeLevel);
		vehicle.wheels[2].ApplyUpgrades(tier, upgradeLevel, upgradeLevel);
		vehicle.wheels[3].ApplyUpgrades(tier, upgradeLevel, upgradeLevel);
		vehicle.control.selfDrive = false;
		vehicle.ReadyForTrack();
		StartCoroutine(LearnToCorner(vehicle));
	}

	/// <summary>
	/// Does nothing until LearnToCorner sets active. Each step it applies the coroutine's inputs,
	/// shifts a three-point position history and, while recording, stores the fastest speed seen
	/// for the measured curvature bucket.
	/// </summary>
	void FixedUpdate() {
		if (active == null) return;
		// This local hides the refspeed field, so the value stored below is this step's measured
		// speed.
		var refspeed = active.rigid.velocity.magnitude;
		active.control.UpdateAxles(motor, steer);
		active.brakes.Apply(brakes, 0, 0);

		pprev = pcurr;
		pcurr = pnext;
		pnext = active.rigid.position;
		// Height is zeroed so curvature is measured in the ground plane.
		pnext.y = 0;

		var dir = active.rigid.rotation * Vector3.forward;

		if (recordCurve) {
			// Turning angle in degrees between the last two movement steps.
			curve = Mathf.Abs(Vector3.SignedAngle(pcurr - pprev, pnext - pcurr, Vector3.up));
			// Weighted by the square of how closely the nose points along the motion, clamped at
			// zero, so sliding sideways shrinks the measured curve.
			var facing = Mathf.Clamp01(Vector3.Dot(dir, (pnext - pcurr).normalized));
			curve *= facing * facing;
			// Dividing by the distance over two steps gives degrees per unit of distance.
			curve /= (pnext - pprev).magnitude;
			// The key is minus a hundred times the curvature, capped at 300, so keys run from -300
			// to 0. For example, curve 0.457 gives key -45. Ascending sort order therefore visits
			// the tightest curves first.
			int ccurve = -Mathf.Min((int)(curve * 100), 300);
			if (corneringProfile.ContainsKey(ccurve)) {
				refspeed = Mathf.Max(refspeed, corneringProfile[ccurve]);
			}
			corneringProfile[ccurve] = refspeed;
		}
	}

	void OnGUI() {
	}

	/// <summary>
	/// Uses reflection to copy every public field value from original to copy. It skips ignored
	/// names, constants and fields typed as Component, GameObject or Transform, so the copy keeps
	/// its own scene references. Reference values such as arrays are assigned, not duplicated.
	/// </summary>
	void CopyComponent<T>(T original, T copy, List<string> ignore) where T : Component {
		foreach (var f in original.GetType().GetFields()) {
			if (ignore.Contains(f.Name)) continue;
			if (typeof(Component).IsAssignableFrom(f.FieldType)) continue;
			if (typeof(GameObject).IsAssignableFrom(f.FieldType)) continue;
			if (typeof(Transform).IsAssignableFrom(f.FieldType)) continue;
			if (f.IsLiteral) continue;
			f.SetValue(copy, f.GetValue(original));
		}
	}

	IEnumerator LearnToCorner(Vehicle v) {
		yield return new WaitForSeconds(0.1f);
		vehicle.control.enabled = false;
		active = v;
		steer = 0;
		// Seven slots, one per fuel pass; integer division fuel / 20 maps 1, 21 … 121 to 0 … 6.
		profile.corneringData = new HandlingProfile[7];

		for (int fuel = 1; fuel <= 121; fuel += 20) {
			corneringProfile = new SortedDictionary<int, float>();
			smoothedCorneringProfile = new SortedDictionary<int, float>();
			vehicle.fuelTank.contents = fuel;
			recordCurve = true;
			brakes = 0;
			bool reset = true;
			for (int frames = 7000; frames > 0; frames--) {
				// Steering amplitude grows from 0.03 to 0.5 as frames counts down from 7000 to 0.
				var amt = Mathf.Lerp(0.03f, 0.5f, Mathf.InverseLerp(7000, 0, frames));
				// Sine pulses clipped at zero, so the car turns one way only and runs straight for
				// about half of each period of roughly 785 steps.
				steer = Mathf.Max(0, Mathf.Sin(frames * 0.008f) * amt);
				if (steer == 0) {
					refspeed = vehicle.rigid.velocity.magnitude;
					// On the first straight step after a turn, recording stops and the car
					// restarts at the origin facing 270 degrees. Its velocity along x is
					// -frames/50, e.g. 100 units per second at frame 5000.
					if (reset) {
						recordCurve = false;
						vehicle.transform.position = vehicle.rigid.position = new Vector3(0, 0.64f, 0);
						vehicle.rigid.rotation = vehicle.transform.rotation = Quaternion.Euler(0, 270, 0);
						var vv = vehicle.rigid.velocity;
						vv.y = 0; 
						vehicle.rigid.velocity = new Vector3(-frames / 50f, 0, 0);
						vehicle.rigid.angularVelocity = Vector3.zero;
						reset = false;
					}
				} else if (!reset) reset = true; else recordCurve = true;
				
				// Full motor of 1500 while frames is 6000 or more, then falling linearly, e.g. 750
				// at frame 3000.
				motor = maxmotor * Mathf.Min(1, frames / 6000f);
				yield return new WaitForFixedUpdate();
			}
			// Returning to the pits
			recordCurve = false;
			motor = 0;
			brakes = 1;
			while (vehicle.rigid.velocity.magnitude > 2) yield return null;
			// Process Speed/Curve dataset for profile
			var lastspeed = 0f;
			var firstcurve = 0;
			// Keys run tightest first, so lastspeed is a running maximum and a gentler curve never
			// gets a lower speed than a tighter one; firstcurve ends as the largest bucket number.
			foreach (var k in corneringProfile.Keys) {
				lastspeed = Mathf.Max(lastspeed, corneringProfile[k]);
				smoothedCorneringProfile[k] = lastspeed;
				firstcurve = Mathf.Max(-k, firstcurve);
			}
			profile.corneringData[fuel / 20] = new HandlingProfile();
			profile.corneringData[fuel / 20].gripCurve = new float[firstcurve + 1];
			// Unrecorded buckets inherit the speed of the nearest gentler recorded bucket, or 120
			// if none is gentler; gripCurve index is a hundred times the curvature.
			lastspeed = 120;
			for (int i = 0; i <= firstcurve; i++) {
				if (smoothedCorneringProfile.ContainsKey(-i)) lastspeed = smoothedCorneringProfile[-i];
				corneringProfile[-i] = lastspeed;
				profile.corneringData[fuel / 20].gripCurve[i] = lastspeed; 
			}
		}
		Debug.Log("DONE!");
	}

	IEnumerator GetToTopSpeed() {
		yield return new WaitForSeconds(15);	
	}

	/// <summary>
	/// Raises steer by 0.001 per frame until it reaches 1, about 1000 frames, then waits two
	/// seconds.
	/// </summary>
	IEnumerator FindMaxCurve() {
		steer = 0;
		while (steer < 1) {
			steer += 0.001f;
			yield return null;
		}
		yield return new WaitForSeconds(2);
	}
}
