/*
 * Marker on the spectated car; SpectatorCam reads its racingContext field.
 */
using UnityEngine;

public class Spectacle : MonoBehaviour
{
	public RacingContext racingContext;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
