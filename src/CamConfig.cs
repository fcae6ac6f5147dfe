using System;
using UnityEngine;

/// <summary>
/// One chase-camera setup of FollowCam. occludedCam names the config to blend to inside occluded
/// track sections longer than occlusionDist (-1 for none); the w of each slope offset scales the
/// gradient before it is clamped to 1.
/// </summary>
[Serializable]
public class CamConfig
{
	public string name;
	public float fov = 60f;
	public int slipstreamType;

	[Header("Occlusion")]
	public int occludedCam = -1;
	public float occlusionDist;

	[Header("Framing")]
	public Vector3 referencePoint;
	public bool fixedYaw;
	public Vector3 lookAt;
	public bool trailLookAt;
	public bool scaleLookAtWithSpeed;
	public float targetOrientationTrack;
	public float trailDistance;
	public float throttleDistanceMod;
	public float anticipateCorner;
	public float cornerSlosh;
	public Vector4 downslopeOffset;
	public Vector4 upslopeOffset;
	public Vector3 listenerOffset;
	public bool hideDriver;

	[Header("Motion")]
	public float accelerationPitch;
	public Vector2 accelerationPitchLimits;
	public float tiltWithCar;
	public float tiltWithSteer;
	public AnimationCurve tiltLookAhead;
	public float jiggleScale;
	public float posJiggleScale;

	/// <summary>
	/// Makes this config the blend of a and b at t (0 gives a). Numbers and vectors are
	/// interpolated; names, switches and the curve come from whichever side t is nearer.
	/// </summary>
	public void Lerp(CamConfig a, CamConfig b, float t)
	{
		CamConfig near = t < 0.5f ? a : b;
		name = near.name;
		slipstreamType = near.slipstreamType;
		occludedCam = near.occludedCam;
		fixedYaw = near.fixedYaw;
		trailLookAt = near.trailLookAt;
		scaleLookAtWithSpeed = near.scaleLookAtWithSpeed;
		hideDriver = near.hideDriver;
		tiltLookAhead = near.tiltLookAhead;

		fov = Mathf.Lerp(a.fov, b.fov, t);
		occlusionDist = Mathf.Lerp(a.occlusionDist, b.occlusionDist, t);
		referencePoint = Vector3.Lerp(a.referencePoint, b.referencePoint, t);
		lookAt = Vector3.Lerp(a.lookAt, b.lookAt, t);
		targetOrientationTrack = Mathf.Lerp(a.targetOrientationTrack, b.targetOrientationTrack, t);
		trailDistance = Mathf.Lerp(a.trailDistance, b.trailDistance, t);
		throttleDistanceMod = Mathf.Lerp(a.throttleDistanceMod, b.throttleDistanceMod, t);
		anticipateCorner = Mathf.Lerp(a.anticipateCorner, b.anticipateCorner, t);
		cornerSlosh = Mathf.Lerp(a.cornerSlosh, b.cornerSlosh, t);
		downslopeOffset = Lerp4(a.downslopeOffset, b.downslopeOffset, t);
		upslopeOffset = Lerp4(a.upslopeOffset, b.upslopeOffset, t);
		listenerOffset = Vector3.Lerp(a.listenerOffset, b.listenerOffset, t);
		accelerationPitch = Mathf.Lerp(a.accelerationPitch, b.accelerationPitch, t);
		accelerationPitchLimits = Vector3.Lerp(a.accelerationPitchLimits, b.accelerationPitchLimits, t);
		tiltWithCar = Mathf.Lerp(a.tiltWithCar, b.tiltWithCar, t);
		tiltWithSteer = Mathf.Lerp(a.tiltWithSteer, b.tiltWithSteer, t);
		jiggleScale = Mathf.Lerp(a.jiggleScale, b.jiggleScale, t);
		posJiggleScale = Mathf.Lerp(a.posJiggleScale, b.posJiggleScale, t);
	}

	static Vector4 Lerp4(Vector4 a, Vector4 b, float t)
	{
		return new Vector4(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t), Mathf.Lerp(a.w, b.w, t));
	}
}
