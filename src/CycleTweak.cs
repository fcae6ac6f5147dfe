/*
 * Steps an integer context value within an inclusive range, wrapping at both ends.
 */
using UnityEngine;

public class CycleTweak : MonoBehaviour
{
	public string tweakName;
	public Vector2Int range;
	ContextQuery target;

	void Awake()
	{
		target = new ContextQuery(tweakName);
	}

	public void Cycle(int dir)
	{
		int val = target.AsInt();
		int range = this.range.y + 1 - this.range.x;

		// With range (3,5), value 5 and dir 1: (2+1+3)%3 = 0, so the value becomes 3.
		val = ((val - this.range.x) + dir + range) % range;
		val = val + this.range.x;
		target.Set(val);
	}
}
