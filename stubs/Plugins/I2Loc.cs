// Stand-in for I2 Localization (namespace I2.Loc): src only imports the namespace (LanguageDropdown).
namespace I2.Loc
{
	// An empty namespace is not emitted into the assembly, so `using I2.Loc;` needs one type here.
	internal static class NamespaceMarker { }
}
