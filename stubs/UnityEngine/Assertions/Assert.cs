// Stand-in for UnityEngine.Assertions: src only imports the namespace (SlipstreamGauge), so it holds the Assert class and nothing it offers.
namespace UnityEngine.Assertions
{
	public static class Assert
	{
	}
}
