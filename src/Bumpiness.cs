using System;

/// <summary>
/// How much a surface shakes a car: the jiggle values of a SurfaceData, which converts to it
/// (no surface gives none).
/// </summary>
[Serializable]
public class Bumpiness
{
	public float jiggleOdds;
	public float jiggleAmount;

	public static implicit operator Bumpiness(SurfaceData surface)
	{
		if (surface == null)
		{
			return null;
		}
		return new Bumpiness { jiggleOdds = surface.jiggleOdds, jiggleAmount = surface.jiggleAmount };
	}
}
