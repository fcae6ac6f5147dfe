/*
 * Sparks appear only above minSpeedForSparks; with the defaults at speed 50, a 0–1050 roll beats
 * 1030 on about 2% of frames.
 */
using UnityEngine;

public class TraySparks : MonoBehaviour
{
	public ParticleSystem particles;

	public Vehicle vehicle;

	public float minSpeedForSparks = 30f;

	public float randomBase = 1000f;

	private void Start()
	{
	}

	private void Update()
	{
		if (Random.Range(0f, vehicle.rigid.velocity.magnitude+randomBase) > randomBase+minSpeedForSparks)
		{
			particles.Play();
			Hullabaloo.AutoPlay("TrayScrape", base.transform.position);
		}
	}
}
