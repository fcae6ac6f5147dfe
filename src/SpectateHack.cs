/*
 * Number keys 0 to 9 switch to watching the car at that race position. The player's car drives
 * itself, every DistanceCull is disabled, the single Spectacle marker moves to the chosen car, and
 * the racing UI is hidden.
 */
using UnityEngine;

public class SpectateHack : MonoBehaviour
{
	private GameObject spectacle;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (PositionTracker.inst == null)
		{
			return;
		}
		for (KeyCode keyCode = KeyCode.Alpha0; keyCode <= KeyCode.Alpha9; keyCode++)
		{
			// Keys are ignored while the debug console is showing.
			if (!Input.GetKeyDown(keyCode) || DebugConsole.isOnScreen)
			{
				continue;
			}
			RacingContextManager.inst.SinglePlayer.vehicle.control.selfDrive = true;
			RacingContextManager.inst.SinglePlayer.vehicle.control.aiVersion = 2;
			DistanceCull[] array = FindObjectsOfType<DistanceCull>();
			foreach (DistanceCull distanceCull in array)
			{
				distanceCull.Disable();
			}
			if ((bool)spectacle)
			{
				Destroy(spectacle.GetComponent<Spectacle>());
			}
			// The key minus Alpha0 gives the index, so key 3 watches the fourth car.
			spectacle = PositionTracker.inst.carsInRaceOrder[keyCode - KeyCode.Alpha0].gameObject;
			spectacle.AddComponent<Spectacle>();
			RacingContextManager.inst.SinglePlayer.raceCamera.spectatorCamTarget = PositionTracker.inst.carsInRaceOrder[keyCode - KeyCode.Alpha0];
			GameObject gameObject = RacingContextManager.inst.SinglePlayer.gameObject.FindInChildren("Racing_UI_REV3");
			gameObject.SetActive(value: false);
		}
	}
}
