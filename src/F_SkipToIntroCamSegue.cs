/*
 * After the reload, restores game and music levels and normal speed, then restarts at the
 * auto-race intro.
 */
using UnityEngine;

public class F_SkipToIntroCamSegue : F_Segue
{
	protected override Flow MoveOn()
	{
		Hullabaloo.DampGame (1f, 0.01f);
		Hullabaloo.DampMusic (1f, 0.1f);
		Time.timeScale = 1f;
		return new F_SkipToIntroCam ();
	}
}
