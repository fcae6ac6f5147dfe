// Stand-in for the Rewired namespaces that src names in using lines but takes no type from (Rewired.Utils,
// Rewired.Integration.UnityUI, Rewired.ComponentControls): each holds one internal marker so that the namespace exists.
namespace Rewired.Utils
{
	internal static class NamespaceMarker { }
}

namespace Rewired.Integration.UnityUI
{
	internal static class NamespaceMarker { }
}

namespace Rewired.ComponentControls
{
	internal static class NamespaceMarker { }
}
