using System.Collections;
using UnityEngine;

/// <summary>
/// Where flying items (coins, trophies) land: each launch flies a copy of the item from a point to
/// this object, then calls back.
/// </summary>
public class ItemFly : MonoBehaviour
{
	public delegate void OnLand();

	public GameObject item;
	public float flightTime = 0.5f;

	public void Launch(Vector3 from, OnLand onLand)
	{
		StartCoroutine(Fly(from, onLand));
	}

	IEnumerator Fly(Vector3 from, OnLand onLand)
	{
		GameObject flying = item != null ? Instantiate(item, transform) : null;
		for (float t = 0f; t < flightTime; t += Time.deltaTime)
		{
			if (flying != null)
				flying.transform.position = Vector3.Lerp(from, transform.position, t / flightTime);
			yield return null;
		}
		if (flying != null)
			Destroy(flying);
		onLand?.Invoke();
	}
}
