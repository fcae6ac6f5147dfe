using System;
using UnityEngine;

/// <summary>
/// One axle of a car: its two wheel colliders, whether it steers and is driven, and how far the
/// wheel meshes sit above the colliders (mirrored for the right wheel).
/// </summary>
[Serializable]
public class AxleInfo
{
	public WheelCollider leftWheel;
	public WheelCollider rightWheel;
	public bool motor;
	public bool steering;
	public float visualOffset;
}
