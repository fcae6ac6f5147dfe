/*
 * Shows exactly one child, chosen by content's integer value wrapped around the child count.
 */
using UnityEngine;

public class SelectChild : Feed
{
	public override void Refresh()
	{
		int num = content.AsInt() % base.transform.childCount;
		// C#'s % keeps the sign, so -1 % 3 is -1, and adding 3 gives 2, the last child.
		if(num < 0)
        {
			num += base.transform.childCount;
        }
		// The starting value of -1 forces the first refresh to apply. After that, children are
		// toggled only when the index changes.
		if (this.cachedValue != num)
		{
			this.cachedValue = num;
			for (int i = 0; i < base.transform.childCount; i++)
			{
				base.transform.GetChild(i).gameObject.SetActive(i == num);
			}
		}
	}

	private int cachedValue = -1;
}
