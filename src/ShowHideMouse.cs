/*
 * Each frame, shows the first child when TWK.CursorVisible is non-zero and hides it otherwise.
 */
using UnityEngine;

public class ShowHideMouse : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		base.transform.GetChild(0).gameObject.SetActive(TWK.CursorVisible != 0);
	}
}
