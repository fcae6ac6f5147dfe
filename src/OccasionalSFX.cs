/*
 * Runs a countdown that restarts at a random length within frequency whenever it reaches zero;
 * OnValidate and Start fill an empty clips array from the single clip.
 */
using System;
using UnityEngine;

public class OccasionalSFX : MonoBehaviour
{
	public Vector2 frequency;

	[HideInInspector]
	public AudioClip clip;

	public AudioClip[] clips;

	public Vector2 volume;

	public float range;

	private float delay;

	private void OnValidate()
	{
		bool flag = this.clips == null || this.clips.Length == 0;
		if (flag)
		{
			bool flag2 = this.clip != null;
			if (flag2)
			{
				this.clips = new AudioClip[]
				{
					this.clip
				};
			}
		}
	}

	private void Start()
	{
		// Unlike OnValidate, this wraps clip even when it is null, so clips always ends up with an
		// entry.
		bool flag = this.clips == null || this.clips.Length == 0;
		if (flag)
		{
			this.clips = new AudioClip[]
			{
				this.clip
			};
		}
		this.delay = UnityEngine.Random.Range(this.frequency.x, this.frequency.y);
	}

	private void Update()
	{
		this.delay -= Time.deltaTime;
		bool flag = this.delay <= 0f;
		if (flag)
		{
			this.delay = UnityEngine.Random.Range(this.frequency.x, this.frequency.y);
		}
	}
}
