/// <summary>
/// Holds the assembly's version numbers as constants and builds its display strings from them once,
/// when the type initializes. ShortInfo is major.minor, Info adds the patch level, and ProductName
/// appends BUILD_NAME.
/// </summary>
internal static class AssemblyVersionInfo
{
    public const int MAJOR_VERSION = 16;
    public const int MINOR_VERSION = 1;
    public const int PATCH_LEVEL = 1;
    public const int BUGFIX_LEVEL = 30731;

    public const string BUILD_NAME = "16.1";

    public static readonly string ShortInfo = string.Format("{0}.{1}",
        AssemblyVersionInfo.MAJOR_VERSION, AssemblyVersionInfo.MINOR_VERSION);

    /// <summary>
    /// With these constants, Info is "16.1.1"; BUGFIX_LEVEL appears in neither string.
    /// </summary>
    public static readonly string Info = string.Format("{0}.{1}.{2}",
        AssemblyVersionInfo.MAJOR_VERSION, AssemblyVersionInfo.MINOR_VERSION,
        AssemblyVersionInfo.PATCH_LEVEL);
    
    public static readonly string ProductName = "Innovator" + " " + AssemblyVersionInfo.BUILD_NAME;
}
