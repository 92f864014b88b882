internal static class AssemblyVersionInfo
{
    public const int MAJOR_VERSION   = 16;
    public const int MINOR_VERSION   = 1;
    public const int PATCH_LEVEL     =  1;
    public const int BUGFIX_LEVEL    = 0;
    public const string BUILD_NAME   = "16.1";
    public static readonly string ShortInfo = $"{MAJOR_VERSION}.{MINOR_VERSION}";
    public static readonly string Info      = $"{MAJOR_VERSION}.{MINOR_VERSION}.{PATCH_LEVEL}";
}
