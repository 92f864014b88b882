/*
 * Declares the assembly's metadata: title, description, product attribute with build numbers,
 * version, CLS compliance, and internals access for one strong-named assembly. It also holds a
 * static class that repeats the version numbers as constants and formatted strings for use at run
 * time. Nothing links the constants to the AssemblyVersion attribute, so both must be edited
 * together.
 */
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyCompany("SOLNONEX GmbH")]
[assembly: AssemblyConfiguration("")]
[assembly: InternalsVisibleTo("RenmeNia.Preferences.Code, PublicKey=0024000004800000940000000602000000240000525341310004000001000100a5c7b448b5e25462c635e680edbb521d60a172c6ab658ff3e2ec1eb7cfdc8469c01870e3e062bfc58e503ebbde0c71a9449a95bc724ce78a6081507d1c92d5bac4776b520056357db2a24ce5fdf26219daec86dec75e56784d039b485f7a59ea800bdfbcaf7c814ec9bf898344fa8cdd39326e56f4529bd178c83cedf0426c")]
[assembly: AssemblyCopyright("SOLNONEX GmbH")]
[assembly: AssemblyDescription("This assembly implements a variety of controls and windows that can be used to form an Innovator application.\r\n            Common for those components is the provision of user interface capabilities specifically for Innovator.\r\n            This assembly provides the host main window, as well as a number of table oriented windows.\r\n            It also provides a number of shared controls, such as property sheet and a history modification control.")]
[assembly: Innovator(
    CopyrightDescription = "SOLNONEX Innovator Applications",
    DocumentationFileName = "Innovator.Controls.chm",
    Module = "Innovator.Controls",
    BuildName = "16.1",
    ReleaseBuild = 1,
    BugfixBuild = 0
)]
[assembly: AssemblyProduct("SOLNONEX Innovator")]
[assembly: AssemblyTitle("RenmeNia.Controls.dll")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]


[assembly: AssemblyVersion("16.1.1.0")]
[assembly: System.CLSCompliant(false)]

/// <summary>
/// Version constants and strings built from them; BUGFIX_LEVEL and BUILD_NAME do not feed into the
/// formatted strings.
/// </summary>
internal static class AssemblyVersionInfo
{
    public const int MAJOR_VERSION = 16; 
    public const int MINOR_VERSION = 1;
    public const int PATCH_LEVEL = 1;
    public const int BUGFIX_LEVEL = 0;
    public const string BUILD_NAME = "16.1";

    /// <summary>
    /// Major and minor only; with the constants above this yields "16.1".
    /// </summary>
    public static readonly string ShortInfo = string.Format("{0}.{1}", MAJOR_VERSION, MINOR_VERSION);
    /// <summary>
    /// Adds the patch level; with the constants above this yields "16.1.1".
    /// </summary>
    public static readonly string Info = string.Format("{0}.{1}.{2}", MAJOR_VERSION, MINOR_VERSION, PATCH_LEVEL);
    public static readonly string ProductName = "Innovator 16.1";
}
