// The language namespaces are named by using lines (AssetRegion) but hold nothing yet. A using
// line needs its namespace to exist, and a namespace exists only with a type in it, so each has
// one empty internal marker.
namespace soltaLix.xLanguage
{
	internal static class LanguageMarker
	{
	}
}

namespace soltaLix.xLanguage.x5pify
{
	internal static class X5pifyMarker
	{
	}
}

namespace soltaLix.xLanguage.x5pify.Mini
{
	internal static class MiniMarker
	{
	}
}
