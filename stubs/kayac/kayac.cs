// Stand-in for the kayac namespace: the scripts only name it in a using line and call nothing in it,
// so it holds one internal marker type to make the namespace exist.
namespace kayac
{
	internal static class NamespaceMarker
	{
	}
}
