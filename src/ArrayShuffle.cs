using UnityEngine;

/// <summary>
/// Shuffles an array in place by swapping random pairs of entries.
/// </summary>
public static class ArrayShuffle
{
	public static void Do<T>(T[] array, int swaps)
	{
		if (array.Length < 2)
			return;
		for (int i = 0; i < swaps; i++)
		{
			int a = Random.Range(0, array.Length);
			int b = Random.Range(0, array.Length);
			T t = array[a];
			array[a] = array[b];
			array[b] = t;
		}
	}
}
