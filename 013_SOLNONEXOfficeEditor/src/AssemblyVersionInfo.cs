using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Text;
using global::System.Diagnostics.CodeAnalysis;

/// <summary>
///  This file defines the overall package version number for the jBT assembly files
/// </summary>
[SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "Generated code")]
internal static class AssemblyVersionInfo
{
    /// <summary>
    /// Holds the major version number. Increment this number when there is 
    /// substantial feature additions  or redesign.
    /// </summary>
    public const int MAJOR_VERSION = 16;

    /// <summary>
    /// Holds the minor version number. Increment this number when there are 
    /// Large number of features changed or major functionality added.
    /// </summary>
    public const int MINOR_VERSION = 1;

    /// <summary>
    /// Holds the patch version number. Increment this number when there are 
    /// few feature changes or minor fixes.
    /// </summary>
    public const int PATCH_LEVEL = 1;

    /// <summary>
    /// Holds the build version number. This should increment with each build. 
    /// This should not be manually set. The TFS build definition should handle this.
    /// </summary>
    public const int BUGFIX_LEVEL = 30731;

    /// <summary>
    /// Build name that is the base part of the build name
    /// </summary>
    public const string BUILD_NAME = "16.1";

    /// <summary>
    /// The AssemblyVersion string
    /// </summary>
    public static readonly string ShortInfo = String.Format("{0}.{1}", MAJOR_VERSION, MINOR_VERSION);

    /// <summary>
    /// The AssemblyVersion string
    /// </summary>
    public static readonly string Info = String.Format("{0}.{1}.{2}", MAJOR_VERSION, MINOR_VERSION, PATCH_LEVEL);

    /// <summary>
    /// The Product Name for the jBT assemblies
    /// </summary>
    public static readonly string ProductName = "Innovator 16.1";
}
