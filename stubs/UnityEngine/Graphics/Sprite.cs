// Stand-in for UnityEngine.Sprite: an image asset that scripts only hand around.
namespace UnityEngine
{
	public class Sprite : Object
	{
		Sprite() { }
	}
}
