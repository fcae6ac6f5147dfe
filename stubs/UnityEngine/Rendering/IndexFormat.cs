// Stand-in for UnityEngine.Rendering: the enums that scripts set on meshes and renderers.
namespace UnityEngine.Rendering
{
	public enum IndexFormat { UInt16 = 0, UInt32 = 1 }
}
