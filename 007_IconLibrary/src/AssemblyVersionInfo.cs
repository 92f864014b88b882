/// <summary>
/// Holds version constants and derives display strings from them; for example ShortInfo is "16.1",
/// Info is "16.1.1", and ProductName prefixes the build name.
/// </summary>
internal static class AssemblyVersionInfo {
	public const int MAJOR_VERSION = 16;
	public const int MINOR_VERSION = 1;
	public const int PATCH_LEVEL = 1;
	public const int BUGFIX_LEVEL = 0;
	public const string BUILD_NAME = "16.1";

	public static readonly string ShortInfo = $"{MAJOR_VERSION}.{MINOR_VERSION}";
	public static readonly string Info = $"{MAJOR_VERSION}.{MINOR_VERSION}.{PATCH_LEVEL}";

	public static readonly string ProductName = $"Innovator {BUILD_NAME}";
}
