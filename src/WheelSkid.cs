using UnityEngine;

/// <summary>
/// Skid marks behind a tyre: laid while turned on, as strong as the wheel spin.
/// </summary>
public class WheelSkid : MonoBehaviour
{
	public float wheelSpin;
	public bool skidding;

	public void TurnOn()
	{
		skidding = true;
	}

	public void TurnOff()
	{
		skidding = false;
	}
}
