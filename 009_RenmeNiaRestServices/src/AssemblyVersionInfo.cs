/// <summary>
/// Exposes version numbers as compile-time constants plus readonly strings; ShortInfo formats as
/// "16.1" and Info as "16.1.1", both from literal numbers rather than the constants.
/// </summary>
internal static class AssemblyVersionInfo
{
	public const int MAJOR_VERSION = 16;
	public const int MINOR_VERSION = 1;
	public const int PATCH_LEVEL = 1;
	public const int BUGFIX_LEVEL = 0;
	public const string BUILD_NAME = "16.1";

	public static readonly string ShortInfo = string.Format("{0}.{1}", 16, 1);
	public static readonly string Info = string.Format("{0}.{1}.{2}", 16, 1, 1);
	public static readonly string ProductName = "Innovator 16.1";
}
