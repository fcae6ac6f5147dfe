/*
 * Scales the target's volume and pitch by a cheer level that rises 0.1 per physics tick toward
 * TWK.CheeringFactor, then decays by 1% per tick once the factor is zeroed.
 */
using UnityEngine;

public class CheeringController : NoiseGroupController
{
	private float baseline;

	private float cheerLevel;

	private float cheerDelay;

	void Awake () {
		baseline = target.volume;
	}
	
	void Start () {

	}

	void Update () {
		target.volume = baseline * Mathf.Lerp (0.4f, 1.5f, Mathf.Clamp01 (cheerLevel));
		target.pitch = Mathf.Lerp (0.9f, 1.15f, Mathf.Clamp01 (cheerLevel));
	}

	void FixedUpdate () {
		if(cheerLevel < TWK.CheeringFactor && Time.time > cheerDelay){
			cheerLevel += 0.1f;
			// For 2 s after a cheer above 1 peaks, any new factor is zeroed by the else branch
			// instead of raising the level.
			if(cheerLevel >= TWK.CheeringFactor && TWK.CheeringFactor > 1f){
				cheerDelay = Time.time + 2f;
			}
		}
		else {
			TWK.CheeringFactor = 0f;
			cheerLevel *= 0.99f;
		}
	}
}
