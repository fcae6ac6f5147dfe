using System;

/// <summary>
/// A camera config that replaces configs[replace] of a FollowCam when the race has playerCount
/// players.
/// </summary>
[Serializable]
public class BespokeCamConfig
{
	public int playerCount;
	public int replace;
	public CamConfig config;
}
