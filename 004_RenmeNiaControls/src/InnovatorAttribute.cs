using System;

/// <summary>
/// Product information of an assembly: module, build and help file.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly)]
internal sealed class InnovatorAttribute : Attribute
{
    public string CopyrightDescription { get; set; }
    public string DocumentationFileName { get; set; }
    public string Module { get; set; }
    public string BuildName { get; set; }
    public int ReleaseBuild { get; set; }
    public int BugfixBuild { get; set; }
}
