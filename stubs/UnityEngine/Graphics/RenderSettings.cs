// Stand-in for UnityEngine.RenderSettings, ReflectionProbe and Gizmos: scene render settings are kept; nothing is drawn.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static bool fog;
	}

	public class ReflectionProbe : Behaviour
	{
		public static Texture defaultTexture { get { return null; } }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
