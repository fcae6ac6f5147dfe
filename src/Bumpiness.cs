/// <summary>
/// What a tyre touches and is shaken by: a surface (SurfaceData), which holds the jiggle values.
/// </summary>
public class Bumpiness
{
}
