/*
 * A trigger camera spot for spectating. When a car marked with Spectacle enters, or for all active
 * contexts once R_CanDrive fires if active is set, it hands its position, FoV curve and forward
 * value to that context's race camera.
 */
using UnityEngine;

public class SpectatorCam : MonoBehaviour
{
	public AnimationCurve fov;

	public float forward;

	public bool active = false;
	public float priority = 80;

	private int playerCamChoice;

	private void Start()
	{
		if (active)
		{{
			ReadySteady.WaitForIt("R_CanDrive", MakeCurrentForAll);
		}}
	}

	void MakeCurrentForAll(){
		foreach(RacingContext racingContext in RacingContextManager.inst.activeRacingContexts){
			MakeCurrent(racingContext);
		}
	}

	private void OnTriggerEnter(Collider col)
	{

		Spectacle componentInParent = col.GetComponentInParent<Spectacle>();
		if (componentInParent != null && (bool)componentInParent.racingContext)
		{

		
			componentInParent.racingContext.raceCamera.spectate = true;
			MakeCurrent(componentInParent.racingContext);
		}
	}

	void MakeCurrent(RacingContext rc){
		FollowCam racingContextCamera = rc.raceCamera;
			if (racingContextCamera.dashCam > 0)
			{
				rc.raceCamera.dashCam--;
			}
			if (racingContextCamera.shoulderCam > 0)
			{
				rc.raceCamera.shoulderCam--;
			}
			// Once both counters reach zero, a roll above priority (20% of the time at 80) turns
			// on dash or shoulder view for the next 2 or 3 spots.
			if (racingContextCamera.shoulderCam + racingContextCamera.dashCam == 0 && Random.Range(0f, 100f) > priority)
			{
				if (Random.Range(0, 2) == 0)
				{
					rc.raceCamera.dashCam = 2 + Random.Range(0, 2);
				}
				else
				{
					rc.raceCamera.shoulderCam = 2 + Random.Range(0, 2);
				}
			}
			rc.raceCamera.spectatorCamPos = base.transform.GetChild(0).position;
			rc.raceCamera.spectatorCamFoV = fov;
			rc.raceCamera.spectatorCamForward = forward;
	}
}
