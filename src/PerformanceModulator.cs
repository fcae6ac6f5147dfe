/*
 * Maps a speed to a power modifier by blending linearly between the low-speed and high-speed
 * modifiers across a speed band.
 */
using UnityEngine;

public class PerformanceModulator : MonoBehaviour
{
	public float lowSpeedModifier;
	
	public float lowSpeedPoint;
	
	public float highSpeedModifier;
	
	public float highSpeedPoint;
	
	public float unityHighSpeedPoint;
	
	public float unityLowSpeedPoint;
	
	void Update ()
	{
		this.unityHighSpeedPoint = this.highSpeedPoint / 0.6923077f / 2.23694f;
		this.unityLowSpeedPoint = this.lowSpeedPoint / 0.6923077f / 2.23694f;
	}
	
	public float GetPowerFraction (float speed)
	{
		// InverseLerp clamps, so speeds outside the band return the nearest end modifier.
		return Mathf.Lerp(this.lowSpeedModifier, this.highSpeedModifier, Mathf.InverseLerp(this.unityLowSpeedPoint, this.unityHighSpeedPoint, speed));
	}
}
