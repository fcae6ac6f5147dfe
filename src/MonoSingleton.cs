/*
 * First T to wake becomes the static Instance; later ones are ignored, and destroying the holder
 * clears it.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	private static T inst;

	public static T Instance => inst;

	protected virtual void Awake()
	{
		if ((Object)inst == (Object)null)
		{
			inst = (T)this;
		}
	}

	protected virtual void OnDestroy()
	{
		if ((Object)inst == (Object)this)
		{
			inst = null;
		}
	}
}
