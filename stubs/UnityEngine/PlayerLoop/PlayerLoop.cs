// Stand-in for UnityEngine.PlayerLoop: the engine's update phases, as markers; src only imports the namespace.
namespace UnityEngine.PlayerLoop
{
	public struct Initialization { }
}
